/*
 * Renders LineSpacingLabel on Android by passing the element's LineSpacing to the native TextView
 * as its line spacing multiplier.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Bravatec.Xamarin.Droid;

[assembly: ExportRenderer(typeof(Bravatec.Xamarin.Forms.LineSpacingLabel), typeof(LineSpacingLabelRenderer))]
namespace Bravatec.Xamarin.Droid
{
    public class LineSpacingLabelRenderer : global::Xamarin.Forms.Platform.Android.LabelRenderer
    {
        protected Bravatec.Xamarin.Forms.LineSpacingLabel LineSpacingLabel { get; private set; }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            if(e.NewElement != null)
            {
                LineSpacingLabel = (Bravatec.Xamarin.Forms.LineSpacingLabel)Element;
            }

            // When NewElement is null, the label stored on an earlier call is used.
            var lineSpacing = LineSpacingLabel.LineSpacing;

            // TextView.SetLineSpacing takes (extra, multiplier): a LineSpacing of 1.5 gives 1.5
            // times the normal line height plus 1 px.
            Control.SetLineSpacing(1, (float)lineSpacing);
            UpdateLayout();
        }
    }
}
