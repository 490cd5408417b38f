// Stand-in for HockeyApp.Android.Metrics (MetricsManager): registration shows a line on the device's screen.
using Android.App;

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(Application application, string appIdentifier) =>
            global::Android.DeviceState.Log("HockeyApp: metrics registered " + appIdentifier);
    }
}
