/*
 * Shows the portal in a WebView. When the device is offline or a load fails, it swaps the WebView
 * for an error layout. The failed URL is stored in LastUrl so that the Refresh button can load it
 * again. The Navigating handler sends links to other hosts out to the system browser.
 * WebViewHidden is shared between both handlers, so that the next successful navigation brings the
 * WebView layout back. The constructor also asks for location permission.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrasaZo
{
    public partial class MainPage : ContentPage
    {
        public string LastUrl { get; set; }
        public bool WebViewHidden { get; set; } = false;

        public MainPage()
        {
            try
            {
                InitializeComponent();
                myWebView.HorizontalOptions = LayoutOptions.FillAndExpand;
                myWebView.VerticalOptions = LayoutOptions.FillAndExpand;
                myWebView.Navigated += WebviewNavigated;
                myWebView.Navigating += WebviewNavigatingAsync;
                // With a null or empty token, the plain index page is loaded with no token in the
                // query string.
                if (!string.IsNullOrEmpty(App.Token))
                {
                    myWebView.Source = "https://portal.example/connexion.php?token=" + App.Token;
                }
                else
                {
                    myWebView.Source = "https://portal.example/index.php";
                }

                NoConnectionLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                NoConnectionLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                btnRefresh.HorizontalOptions = LayoutOptions.CenterAndExpand;
                btnRefresh.Clicked += OnRefreshButtonClicked;
                btnRefresh.Text = "Refresh";

                // This async void call is not awaited, so the constructor returns before the user
                // answers the permission prompt.
                RequestLocationPermission();
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
                throw error;
            }
        }

        async void RequestLocationPermission()
        {
            try
            {
                Console.WriteLine("RequestLocationPermission");
                var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                // When the first request is not granted, one more request is made, and its result
                // is not checked.
                if (status != PermissionStatus.Granted)
                {
                    await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error);
                throw error;
            }
        }

        private void OnRefreshButtonClicked(object sender, EventArgs e)
        {
            // LastUrl is set only by the offline and failed-load branches, so it is null until one
            // of them has run.
            myWebView.Source = LastUrl;
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            // With no page to go back to, the press goes to the base page, so the app can be left.
            if (myWebView.CanGoBack)
            {
                myWebView.GoBack();
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        private async void WebviewNavigatingAsync(object sender, WebNavigatingEventArgs e)
        {
            try
            {
                // Only hosts are compared, so a link to another path on portal.example stays in
                // the WebView, while any other host opens outside.
                Uri webViewUrl = new Uri(e.Url);
                Uri originalUrl = new Uri("https://portal.example/index.php");
                string requestedHost = webViewUrl.Host;
                string originalHost = originalUrl.Host;

                // This check comes before the host check, so offline links are neither cancelled
                // nor opened externally. Only the URL is kept, and the error layout is shown.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    LastUrl = e.Url;
                    NoConnectionLabel.Text = "Aucun accès à Internet";
                    WebViewLayout.IsVisible = false;
                    NoConnectionLayout.IsVisible = true;
                    WebViewHidden = true;
                    return;
                }
                if (requestedHost != originalHost)
                {
                    await OpenExternalLink(e.Url);
                    e.Cancel = true;
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        public async Task OpenExternalLink(string url)
        {
            // Platforms other than iOS and Android open nothing.
            if (Device.RuntimePlatform == Device.iOS)
            {
                Device.OpenUri(new Uri(url));
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                await Launcher.OpenAsync(url);
            }
        }

        private void WebviewNavigated(object sender, WebNavigatedEventArgs e)
        {
            try
            {
                // The checks run in this order. No internet comes first, then a failed result.
                // With internet and success, the layouts are swapped back only if an earlier
                // branch hid them.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    LastUrl = e.Url;
                    NoConnectionLabel.Text = "Aucun accès à Internet";
                    WebViewLayout.IsVisible = false;
                    NoConnectionLayout.IsVisible = true;
                    WebViewHidden = true;
                }
                else if (e.Result != WebNavigationResult.Success)
                {
                    LastUrl = e.Url;
                    NoConnectionLabel.Text = "Un problème est survenu merci de réessayer";
                    WebViewLayout.IsVisible = false;
                    NoConnectionLayout.IsVisible = true;
                    WebViewHidden = true;
                }
                else if (WebViewHidden)
                {
                    WebViewLayout.IsVisible = true;
                    NoConnectionLayout.IsVisible = false;
                    WebViewHidden = false;
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }
    }
}
