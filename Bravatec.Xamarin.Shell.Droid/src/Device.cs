/*
 * Reports the screen size in density-independent units to shared code through IDevice. The badge,
 * image-saving and document-intent calls do nothing, and the badge count is always null.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Bravatec.Xamarin.Forms;
using Java.IO;
using System;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Shell.Droid
{
    public class Device : IDevice
    {
        public double GetHeight()
        {
            var heightInPixels = Resources.System.DisplayMetrics.HeightPixels;
            return this.ConvertPixelsToDp(heightInPixels);
        }

        public double GetWidth()
        {
            var widthInPixels = Resources.System.DisplayMetrics.WidthPixels;
            return this.ConvertPixelsToDp(widthInPixels);
        }

        /// <summary>
        /// Divides by the display density and truncates: 1920 pixels at density 3.0 gives 640, and
        /// 1081 pixels at 2.0 gives 540, not 540.5.
        /// </summary>
        private int ConvertPixelsToDp(float pixelValue)
        {
            float density = global::Android.Content.Res.Resources.System.DisplayMetrics.Density;
            return (int)(pixelValue / density);
        }

        public int? GetNotificationBadgeCount()
        {
            return null;
        }

        public void SetNotificationBadgeCount(int? badgeCount)
        {
            // no-op
        }

        public void SaveImageSourceToDevice(ImageSource source)
        {
            // no-op
        }

        public void IntentDocument(int resourceId, string document, Action<DownloadEventArgs> callback, string extention = null)
        {
            // no-op
        }
    }
}
