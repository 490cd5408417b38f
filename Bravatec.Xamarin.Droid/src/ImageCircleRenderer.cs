/*
 * Renders the ImageCircle control on Android on top of the FFImageLoading cached image renderer.
 * The child image is drawn clipped to a circle centred in the view, and then a circular border is
 * stroked in the element's BorderColor and BorderWidth.
 */
using System;
using FFImageLoading.Forms.Droid;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Content;
using FFImageLoading.Forms;
using Android.Util;
using Android.Graphics;
using Android.Views;

using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Droid;

[assembly: ExportRenderer(typeof(Bravatec.Xamarin.Forms.ImageCircle), typeof(Bravatec.Xamarin.Droid.ImageCircleRenderer))]
namespace Bravatec.Xamarin.Droid
{
    public class ImageCircleRenderer : CachedImageRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<CachedImage> e)
        {
            base.OnElementChanged(e);

            // Below API 18, hardware-accelerated canvases do not support clipPath, so the view
            // switches to a software layer once, on first attach.
            if (e.OldElement == null && global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.JellyBeanMr2)
            {
                SetLayerType(global::Android.Views.LayerType.Software, null);
            }
        }

        protected override bool DrawChild(Canvas canvas, global::Android.Views.View child, long drawingTime)
        {
            try
            {
                var imageCircle = (ImageCircle)Element;

                // Integer math: a 200×150 view gives 150 / 2 = 75, minus 5, for a radius of 70.
                var radius = Math.Min(Width, Height) / 2;
                var strokeWidth = 10;

                // The inset is a fixed 5 px whatever BorderWidth is.
                radius -= strokeWidth / 2;

                var path = new Android.Graphics.Path();
                path.AddCircle(Width / 2, Height / 2, radius, Android.Graphics.Path.Direction.Ccw);

                canvas.Save();
                canvas.ClipPath(path);

                // The child is drawn inside the clip, and Restore removes the clip so the border
                // stroke is not cut off.
                var result = base.DrawChild(canvas, child, drawingTime);
                canvas.Restore();

                path = new Android.Graphics.Path();
                path.AddCircle(Width / 2, Height / 2, radius, Android.Graphics.Path.Direction.Ccw);

                var paint = new Android.Graphics.Paint();

                paint.AntiAlias = true;
                paint.StrokeWidth = (float)imageCircle.BorderWidth;
                paint.SetStyle(Android.Graphics.Paint.Style.Stroke);
                paint.Color = imageCircle.BorderColor.ToAndroid();

                canvas.DrawPath(path, paint);

                paint.Dispose();
                path.Dispose();

                return result;
            }
            catch(Exception ex)
            {
                // On any failure, such as an Element that isn't an ImageCircle, the child is drawn
                // below without a clip or border.
                System.Console.WriteLine("Unable to create circle image: " + ex);
            }

            return base.DrawChild(canvas, child, drawingTime);
        }
    }
}
