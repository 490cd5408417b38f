// Stand-in for Gcm.Client (Google Cloud Messaging client): registration shows a line on the device's screen.
using Android.Content;

namespace Gcm.Client
{
    public static class GcmClient
    {
        public static void CheckDevice(Context context) { }
        public static void CheckManifest(Context context) { }
        public static void Register(Context context, params string[] senderIds) =>
            Android.DeviceState.Log("GCM: registered for " + string.Join(",", senderIds));
    }
}
