// Stand-in for the phone or desktop that the app runs on: it starts the app as the platform does,
// shows its page as text and passes taps and typing from standard input to it. It knows nothing
// of the quiz.
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
namespace Lotuk.Device
{
    static class Program
    {
        static void Main()
        {
            var app = MauiProgram.CreateMauiApp();
            var window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(null);
            var page = (ContentPage)window.Page;
            Show(page);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', 3);
                var control = words.Length > 1 ? page.FindByName<Element>(words[1]) : null;
                if (words[0] == "tap" && control is Button button)
                {
                    button.SendClicked();
                }
                else if (words[0] == "type" && control is Entry entry)
                {
                    if (entry.IsEnabled)
                    {
                        entry.Text = words.Length > 2 ? words[2] : "";
                    }
                    else
                    {
                        Console.WriteLine($"{words[1]} is disabled and takes no typing");
                    }
                }
                else
                {
                    Console.WriteLine($"Unknown command or name: {line}");
                }
                Show(page);
            }
        }

        /// <summary>
        /// Prints the page title, then its controls in grid order, one grid row to a line.
        /// </summary>
        static void Show(ContentPage page)
        {
            Console.WriteLine($"=== {page.Title} ===");
            var grid = page.GetVisualTreeDescendants().OfType<Grid>().First();
            var rows = grid.Children.OfType<View>()
                .OrderBy(Grid.GetRow).ThenBy(Grid.GetColumn)
                .GroupBy(Grid.GetRow);
            foreach (var row in rows)
            {
                Console.WriteLine(string.Join("   ", row.Select(Describe)));
            }
        }

        static string Describe(View view)
        {
            string text = view switch
            {
                Entry entry => $"{entry.StyleId}[{entry.Text}]",
                Button button => $"{button.StyleId}<{button.Text}>",
                Label label => label.Text,
                _ => view.GetType().Name,
            };
            return view.IsEnabled ? text : text + " (disabled)";
        }
    }
}
