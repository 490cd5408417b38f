// Stand-in for Xamarin.Forms.Maps' Android init (Xamarin.FormsMaps.Init): shows a line on the device's screen.
using Android.App;
using Android.OS;

namespace Xamarin
{
    public static class FormsMaps
    {
        public static void Init(Activity activity, Bundle bundle) => Android.DeviceState.Log("Maps: initialised");
    }
}
