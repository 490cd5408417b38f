// Device stand-in for Android.OS, .Runtime, .Util, .Net members and Android.Resource ids.
using System;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Color
        {
            public const int Transparent = 17170445;
        }
    }
}

namespace Android.OS
{
    public interface IParcelable { }

    public class Bundle : Java.Lang.Object { }

    public enum BuildVersionCodes { JellyBeanMr2 = 18, P = 28 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at P (28) here, whereas on a device it is the running Android version.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Environment
    {
        public static string DirectoryDcim => "DCIM";
        public static string DirectoryDownloads => "Download";

        /// <summary>The "sdcard" subfolder of the device's data folder.</summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(DeviceState.DataFolder, "sdcard"));

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Path.Combine(ExternalStorageDirectory.Path, type));
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>On a phone, rewrites library resource ids to the app's; here the ids stay as compiled.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed values here, whereas Android fills them in from the actual display.
        /// </summary>
        public int WidthPixels => 720;
        public int HeightPixels => 1280;
        public float Density => 2f;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        public string Scheme => text.IndexOf(':') > 0 ? text.Substring(0, text.IndexOf(':')) : null;
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? System.Uri.UnescapeDataString(u.AbsolutePath) : text;
        public override string ToString() => text;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1 }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(bool connected) { IsConnected = connected; }
        public bool IsConnected { get; }
    }

    /// <summary>Answers from DeviceState.NetworkState ("wifi", "cellular", "none").</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo GetNetworkInfo(ConnectivityType networkType) =>
            new NetworkInfo(DeviceState.NetworkState == (networkType == ConnectivityType.Wifi ? "wifi" : "cellular"));
    }
}
