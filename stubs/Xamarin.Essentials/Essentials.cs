// Stands in for the phone's Xamarin.Essentials: the stand-in phone's network, permission dialog and
// system browser, with only the members that MainPage calls.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Disabled = 2,
        Granted = 3,
        Restricted = 4
    }

    public static class Connectivity
    {
        /// <summary>
        /// Settable here so that commands can switch it, whereas in Xamarin.Essentials it is
        /// read-only and reports the device's network.
        /// </summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public static class Permissions
    {
        public class LocationWhenInUse
        {
        }

        public static Task<PermissionStatus> RequestAsync<TPermission>()
        {
            Console.WriteLine("permission " + typeof(TPermission).Name + "? [y/n]");
            var answer = Console.ReadLine();
            return Task.FromResult(answer == "y" ? PermissionStatus.Granted : PermissionStatus.Denied);
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("browser " + uri);
            return Task.CompletedTask;
        }
    }
}
