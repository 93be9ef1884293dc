// Stand-in for Xamarin.Essentials (not served here): app, device, display, network and main-thread facts of the simulated phone.
using System;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string Name => "SOUL FIT";

        public static string VersionString
        {
            get
            {
                var version = (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName().Version ?? new Version(1, 0, 0);
                return $"{version.Major}.{version.Minor}.{Math.Max(version.Build, 0)}";
            }
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public static bool operator ==(DevicePlatform left, DevicePlatform right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DevicePlatform left, DevicePlatform right)
        {
            return !left.Equals(right);
        }

        public bool Equals(DevicePlatform other)
        {
            return _name == other._name;
        }

        public override bool Equals(object obj)
        {
            return obj is DevicePlatform other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _name?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return _name ?? string.Empty;
        }
    }

    /// <summary>
    /// Every value here is fixed, where the library reads them from the device it runs on.
    /// </summary>
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static Version Version => new Version(10, 0);

        public static string VersionString => "10";

        public static string Manufacturer => "Valvadex";

        public static string Model => "Simulated phone";
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }

    /// <summary>
    /// The display is fixed too, unlike the library, which reports the real screen.
    /// </summary>
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.625);
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    /// <summary>
    /// Access is always reported as Internet; the library reports the phone's current connection.
    /// </summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public static class MainThread
    {
        // On the main thread already, the action runs at once; else it is queued there.
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Xamarin.Forms.Internals.MainQueue.IsMainThread)
            {
                action();
                return;
            }
            Xamarin.Forms.Internals.MainQueue.Post(action);
        }
    }

    public static class ExperimentalFeatures
    {
        public const string EmailAttachments = "EmailAttachments_Experimental";
        public const string ShareFileRequest = "ShareFileRequest_Experimental";

        /// <summary>
        /// The names are dropped, whereas the library keeps them and refuses experimental features
        /// that were not enabled.
        /// </summary>
        public static void Enable(params string[] featureNames)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
