// Stands in for the phone: it starts the app, shows its page in the stand-in WebView renderer and
// takes the user's taps, the back button and the network switch as commands from standard input.
using System;
using BrasaZo;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var platform = new PhonePlatform();
            Device.PlatformServices = platform;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(platform);
            App.Token = args.Length > 0 ? args[0] : null;

            var page = new App().MainPage;
            var renderer = new WebViewRenderer(page.FindByName<WebView>("myWebView"));
            var webViewLayout = page.FindByName<StackLayout>("WebViewLayout");
            var label = page.FindByName<Label>("NoConnectionLabel");
            var refresh = page.FindByName<Button>("btnRefresh");

            string command = "";
            do
            {
                if (command.StartsWith("tap "))
                {
                    renderer.LoadUrl(command.Substring(4));
                }
                else if (command == "refresh")
                {
                    ((IButtonController)refresh).SendClicked();
                }
                else if (command == "back" && !page.SendBackButtonPressed())
                {
                    // An unhandled back press ends Main here, standing for Android closing the app
                    // in that case.
                    return;
                }
                else if (command == "offline" || command == "online")
                {
                    Connectivity.NetworkAccess = command == "online" ? NetworkAccess.Internet : NetworkAccess.None;
                }
                Console.WriteLine(webViewLayout.IsVisible ? "screen: web page" : "screen: " + label.Text + " [" + refresh.Text + "]");
            }
            while ((command = Console.ReadLine()) != null);
        }
    }
}
