/*
 * Drives the quiz page through its buttons and entries the way the device stub does, then asserts
 * on control texts, enabled states and label colours. Helpers start a fresh app, tap buttons by
 * name, read texts, and use reflection to read the page's private current element so the right
 * answers can be typed in. Entries, feedback labels and fact columns are matched by index, so a
 * round is simulated as draw, fill the hidden fields, then check. Each test builds its own page,
 * so no state carries between tests.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;
namespace Lotuk.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// Parallel arrays: index i names the answer entry and the feedback label for fact column
        /// i, as returned by Facts.
        /// </summary>
        static readonly string[] Entries = { "BaseEntry", "PastEntry", "PartEntry", "AtommEntry" };
        static readonly string[] Feedback = { "BaseFeedback", "PastFeedback", "PartFeedback", "AtommFeedback" };

        /// <summary>
        /// Starts the app as the platform does and takes the page from its window.
        /// </summary>
        static MainPage Start()
        {
            // Follows the same startup path as the device stub; App.CreateWindow ignores its
            // activation state, so null is passed.
            var app = MauiProgram.CreateMauiApp();
            var window = (Window)app.Services.GetRequiredService<IApplication>().CreateWindow(null);
            return (MainPage)window.Page;
        }

        static void Tap(MainPage page, string name)
        {
            page.FindByName<Button>(name).SendClicked();
        }

        static string Text(MainPage page, string name)
        {
            // An entry reports its typed text; any other name is looked up as a Label.
            return page.FindByName<Element>(name) is Entry entry ? entry.Text : page.FindByName<Label>(name).Text;
        }

        /// <summary>
        /// The drawn element's four facts, in column order.
        /// </summary>
        static string[] Facts(MainPage page)
        {
            var field = typeof(MainPage).GetField("currentElement", BindingFlags.NonPublic | BindingFlags.Instance);
            // Reflection reads the private field as a four-string value tuple; if the field is
            // renamed, GetField returns null and the test fails.
            var element = ((string, string, string, string))field.GetValue(page);
            return new[] { element.Item1, element.Item2, element.Item3, element.Item4 };
        }

        static int Shown(MainPage page)
        {
            // Returns the index of the first non-empty entry, which is taken as the fact shown
            // after a draw; the result is -1 when every entry is empty.
            return Array.FindIndex(Entries, name => !string.IsNullOrEmpty(Text(page, name)));
        }

        /// <summary>
        /// Types the right fact into every field that was not shown.
        /// </summary>
        static void AnswerRight(MainPage page)
        {
            var facts = Facts(page);
            int shown = Shown(page);
            for (int i = 0; i < 4; i++)
            {
                // The shown field is left as drawn; when shown is -1, all four fields are filled.
                if (i != shown)
                {
                    page.FindByName<Entry>(Entries[i]).Text = facts[i];
                }
            }
        }

        [Fact]
        public void OpensOnTheStartState()
        {
            var page = Start();
            Assert.Equal("Lotukerfið", page.Title);
            Assert.Equal("1", Text(page, "Fjd"));
            Assert.True(page.FindByName<Button>("OnPickVerb").IsEnabled);
            Assert.Equal("Byrja", page.FindByName<Button>("OnPickVerb").Text);
            Assert.False(page.FindByName<Button>("OnCheck").IsEnabled);
            Assert.False(page.FindByName<Button>("Hreinn").IsEnabled);
        }

        [Fact]
        public void DrawShowsOneFactOfTheElementAndClearsTheLastRound()
        {
            var page = Start();
            // Two rounds are chosen so that the draw button is enabled again after the first
            // check, letting a second draw run.
            page.FindByName<Entry>("Fjd").Text = "2";
            Tap(page, "OnPickVerb");
            // The first round is checked with nothing typed, which leaves feedback that the next
            // draw must clear.
            Tap(page, "OnCheck");
            Tap(page, "OnPickVerb");

            var facts = Facts(page);
            Assert.Single(Entries, name => !string.IsNullOrEmpty(Text(page, name)));
            int shown = Shown(page);
            Assert.Equal(facts[shown], Text(page, Entries[shown]));
            Assert.All(Feedback, name => Assert.Equal("", Text(page, name)));
            Assert.False(page.FindByName<Entry>("Fjd").IsEnabled);
            Assert.False(page.FindByName<Button>("OnPickVerb").IsEnabled);
            Assert.True(page.FindByName<Button>("OnCheck").IsEnabled);
        }

        [Fact]
        public void CheckMarksEachFieldAndGradesAFullyRightRoundTen()
        {
            var page = Start();
            Tap(page, "OnPickVerb");
            int shown = Shown(page);
            AnswerRight(page);
            Tap(page, "OnCheck");

            for (int i = 0; i < 4; i++)
            {
                var label = page.FindByName<Label>(Feedback[i]);
                // The given field reads Gefin and each answered field reads Rétt, all in green.
                Assert.Equal(i == shown ? "Gefin" : "✔️ Rétt", label.Text);
                Assert.Equal(Colors.Green, label.TextColor);
            }
            // With one round chosen and all three hidden fields right, the grade is 10.
            Assert.Equal("10", Text(page, "labeink"));
            Assert.True(page.FindByName<Button>("Hreinn").IsEnabled);
            Assert.False(page.FindByName<Button>("OnPickVerb").IsEnabled);
        }

        [Fact]
        public void CheckMarksWrongAndEmptyAnswersAndTrimsAndIgnoresCase()
        {
            var page = Start();
            Tap(page, "OnPickVerb");
            int shown = Shown(page);
            // The three field indices that were not shown; they are used for the empty, wrong and
            // padded answers.
            var hidden = Enumerable.Range(0, 4).Where(i => i != shown).ToArray();
            var facts = Facts(page);
            page.FindByName<Entry>(Entries[hidden[0]]).Text = "";
            page.FindByName<Entry>(Entries[hidden[1]]).Text = "x";
            // Upper-cased and surrounded by spaces, so it counts as right only if the check trims
            // the text and ignores case.
            page.FindByName<Entry>(Entries[hidden[2]]).Text = "  " + facts[hidden[2]].ToUpperInvariant() + " ";
            Tap(page, "OnCheck");

            foreach (int i in hidden.Take(2))
            {
                var label = page.FindByName<Label>(Feedback[i]);
                Assert.Equal($"❌ Rangt (Rétt er: {facts[i]})", label.Text);
                Assert.Equal(Colors.Red, label.TextColor);
            }
            Assert.Equal("✔️ Rétt", Text(page, Feedback[hidden[2]]));
            // One right answer out of three hidden fields is expected to show 3.3; ToString uses
            // the current culture's decimal separator.
            Assert.Equal(3.3.ToString(), Text(page, "labeink"));
        }

        [Fact]
        public void ASessionGradesOverTheChosenCountOrOneRoundWhenItIsCleared()
        {
            var page = Start();
            page.FindByName<Entry>("Fjd").Text = "2";
            Tap(page, "OnPickVerb");
            AnswerRight(page);
            Tap(page, "OnCheck");

            // With two rounds chosen, one full round shows 5 and the second brings the grade to
            // 10.
            Assert.Equal("5", Text(page, "labeink"));
            Assert.True(page.FindByName<Button>("OnPickVerb").IsEnabled);
            Assert.Equal("Næsta", page.FindByName<Button>("OnPickVerb").Text);
            Assert.False(page.FindByName<Button>("Hreinn").IsEnabled);

            Tap(page, "OnPickVerb");
            AnswerRight(page);
            Tap(page, "OnCheck");

            Assert.Equal("10", Text(page, "labeink"));
            Assert.False(page.FindByName<Button>("OnPickVerb").IsEnabled);
            Assert.True(page.FindByName<Button>("Hreinn").IsEnabled);

            // A cleared round count is one round.
            page = Start();
            // A fresh page with the round count emptied grades a single full round as 10 and ends
            // the session.
            page.FindByName<Entry>("Fjd").Text = "";
            Tap(page, "OnPickVerb");
            AnswerRight(page);
            Tap(page, "OnCheck");

            Assert.Equal("10", Text(page, "labeink"));
            Assert.True(page.FindByName<Button>("Hreinn").IsEnabled);
        }

        [Fact]
        public void StartOverRestoresTheStartStateAndGradesFromZero()
        {
            var page = Start();
            Tap(page, "OnPickVerb");
            AnswerRight(page);
            Tap(page, "OnCheck");
            // Text typed into the name field must be replaced by its starting text on start-over.
            page.FindByName<Entry>("nafn").Text = "Jón";
            Tap(page, "Hreinn");

            Assert.Equal("", Text(page, "labeink"));
            Assert.Equal("1", Text(page, "Fjd"));
            Assert.True(page.FindByName<Entry>("Fjd").IsEnabled);
            Assert.Equal("Nafn/nöfn:", Text(page, "nafn"));
            Assert.All(Entries, name => Assert.Equal("", Text(page, name)));
            Assert.All(Feedback, name => Assert.Equal("", Text(page, name)));
            Assert.True(page.FindByName<Button>("OnPickVerb").IsEnabled);
            Assert.Equal("Byrja", page.FindByName<Button>("OnPickVerb").Text);
            Assert.False(page.FindByName<Button>("OnCheck").IsEnabled);
            Assert.False(page.FindByName<Button>("Hreinn").IsEnabled);

            // A round checked with nothing typed after start-over shows 0, so no earlier score
            // carries over.
            Tap(page, "OnPickVerb");
            Tap(page, "OnCheck");
            Assert.Equal("0", Text(page, "labeink"));
        }

        [Fact]
        public void NoElementNameHoldsAStraySpace()
        {
            var field = typeof(MainPage).GetField("elements", BindingFlags.NonPublic | BindingFlags.Instance);
            var elements = ((string, string, string, string)[])field.GetValue(Start());
            // Only the third item of each element is checked for spaces.
            Assert.DoesNotContain(elements, element => element.Item3.Contains(' '));
        }
    }
}
