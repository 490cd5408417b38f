// Stand-in for Plugin.Permissions (PermissionsImplementation): permission results show a line on the device's screen.
using Android.Content.PM;

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();

        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) =>
            Android.DeviceState.Log("permissions: " + string.Join(",", permissions));
    }
}
