// Stand-in for SlideOverKit.Droid (SlideOverKitDroidHandler): creating the handler shows a line on the device's screen.
namespace SlideOverKit.Droid
{
    public class SlideOverKitDroidHandler
    {
        public SlideOverKitDroidHandler() => Android.DeviceState.Log("SlideOverKit: handler registered");
    }
}
