/*
 * Replaces the renderer for every Forms WebView in the app, turning on JavaScript, turning off
 * zoom support and setting high render priority on the native WebView.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Bravatec.Xamarin.Forms;

using Bravatec.Xamarin.Droid;

[assembly: ExportRenderer(typeof(WebView), typeof(WidgetWebViewRenderer))]
namespace Bravatec.Xamarin.Droid
{
    public class WidgetWebViewRenderer : global::Xamarin.Forms.Platform.Android.WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);

            // These settings are applied on each element change.
            Control.Settings.JavaScriptEnabled = true;
            // Turns off zoom support, so pinch zoom is not offered.
            Control.Settings.SetSupportZoom(false);
            Control.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
        }
    }
}
