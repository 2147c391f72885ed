// Stands in for the phone's WebView renderer: a page loads when the phone is online and its file
// exists under web/<host>/<path> beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Phone
{
    class WebViewRenderer : IWebViewDelegate
    {
        readonly IWebViewController controller;
        readonly List<string> history = new List<string>();

        public WebViewRenderer(WebView webView)
        {
            controller = webView;
            webView.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName)
                {
                    webView.Source?.Load(this);
                }
            };
            controller.GoBackRequested += (sender, e) =>
            {
                // Going back reloads the previous URL as a new page, so Navigating reports
                // NewPage, whereas the real renderers report Back.
                var previous = history[history.Count - 2];
                history.RemoveRange(history.Count - 2, 2);
                LoadUrl(previous);
            };
            webView.Source?.Load(this);
        }

        public void LoadUrl(string url)
        {
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            controller.SendNavigating(navigating);
            if (navigating.Cancel)
            {
                return;
            }

            var uri = new Uri(url);
            var loaded = Connectivity.NetworkAccess == NetworkAccess.Internet
                && File.Exists(Path.Combine(AppContext.BaseDirectory, "web", uri.Host, uri.AbsolutePath.TrimStart('/')));
            Console.WriteLine((loaded ? "loaded " : "failed ") + url);
            if (loaded)
            {
                history.Add(url);
            }
            controller.CanGoBack = history.Count > 1;
            controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url,
                loaded ? WebNavigationResult.Success : WebNavigationResult.Failure));
        }

        /// <summary>
        /// Throws here, whereas the real renderers display the HTML against the base URL.
        /// </summary>
        public void LoadHtml(string html, string baseUrl)
        {
            throw new NotSupportedException();
        }
    }
}
