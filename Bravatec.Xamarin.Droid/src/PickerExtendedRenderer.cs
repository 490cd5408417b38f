/*
 * Renders the PickerExtended control on Android, applying the element's TextColor to the selected
 * text and PlaceholderTextColor to the hint.
 */
using System.Resources;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Media;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Bravatec.Xamarin.Droid;
using Bravatec.Xamarin.Forms;

[assembly: ExportRenderer(typeof(Bravatec.Xamarin.Forms.PickerExtended), typeof(Bravatec.Xamarin.Droid.PickerExtendedRenderer))]
namespace Bravatec.Xamarin.Droid
{
    public class PickerExtendedRenderer : global::Xamarin.Forms.Platform.Android.PickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            if(Element == null || Control == null)
            {
                return;
            }

            Control.SetTextColor(((Bravatec.Xamarin.Forms.PickerExtended)Element).TextColor.ToAndroid());
            // The hint is the text the native control shows while no item is selected.
            Control.SetHintTextColor(((Bravatec.Xamarin.Forms.PickerExtended)Element).PlaceholderTextColor.ToAndroid());
        }
    }
}
