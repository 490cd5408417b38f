// Stand-in for HockeyApp.Android (CrashManager): registration shows a line on the device's screen.
using Android.Content;

namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(Context context, string appIdentifier) =>
            global::Android.DeviceState.Log("HockeyApp: crash manager registered " + appIdentifier);
    }
}
