/*
 * Builds the app with MainPage as its root page and holds a static Token that MainPage reads once,
 * in its constructor, to pick its start URL. AppConstants computes a top page padding once, when
 * the class is first used.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrasaZo
{
    public partial class App : Application
    {
        /// <summary>
        /// This has to be set before App is constructed, because App creates MainPage right away.
        /// </summary>
        public static string Token { get; set; }

        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {

        }
    }
    static class AppConstants
    {
        static Thickness GetPagePadding()
        {
            double topMargin;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    topMargin = 20;
                    break;
                default:
                    topMargin = 0;
                    break;
            }

            return new Thickness(0, topMargin, 0, 0);
        }

        /// <summary>
        /// On iOS this is 20 units at the top, and 0 on every other platform.
        /// </summary>
        public static readonly Thickness PagePadding = GetPagePadding();
    }
}
