/*
 * Starts the app by opening one window whose page is a new MainPage.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
namespace Lotuk
{
    public class App : Application
    {
        protected override Window CreateWindow(IActivationState activationState)
        {
            return new Window(new MainPage());
        }
    }
}
