/*
 * Renders the ColorDatePicker control on Android: once the standard date picker renderer has built
 * its native view, the element's TextColor is copied onto that view's text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Bravatec.Xamarin.Droid;
using Bravatec.Xamarin.Forms;

[assembly: ExportRenderer(typeof(Bravatec.Xamarin.Forms.ColorDatePicker), typeof(Bravatec.Xamarin.Droid.ColorDatePickerRenderer))]
namespace Bravatec.Xamarin.Droid
{
    public class ColorDatePickerRenderer : global::Xamarin.Forms.Platform.Android.DatePickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            // Element is null when the renderer is detached from its element, and there is then
            // nothing to color.
            if(Element == null || Control == null)
            {
                return;
            }

            Control.SetTextColor(((Bravatec.Xamarin.Forms.ColorDatePicker)Element).TextColor.ToAndroid());
        }
    }
}
