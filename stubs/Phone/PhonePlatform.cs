// Stands in for the phone's Xamarin.Forms platform: main-thread work runs inline, the platform name
// comes from PHONE_PLATFORM (Android when unset) and opened links go to the system browser.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    class PhonePlatform : IPlatformServices, ISystemResourcesProvider
    {
        public string RuntimePlatform { get; } = Environment.GetEnvironmentVariable("PHONE_PLATFORM") ?? Device.Android;

        public bool IsInvokeRequired => false;

        /// <summary>
        /// Always Unspecified here, whereas the real platforms report the phone's light or dark
        /// theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action)
        {
            action();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public void OpenUriAction(Uri uri)
        {
            Console.WriteLine("browser " + uri);
        }

        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }

        /// <summary>
        /// These members throw here, whereas the real platforms implement them; for example,
        /// StartTimer repeats the callback until it returns false.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();
        public Color GetNamedColor(string name) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}
