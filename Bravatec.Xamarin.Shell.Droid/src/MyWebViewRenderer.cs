/*
 * Renderer for MyWebView that, on first attach, raises render priority and installs a
 * MyWebViewClient built from the element's OpenLinksInNewTab setting.
 */
using Android.Content;
using Android.Webkit;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Bravatec.Xamarin.Forms;

[assembly: ExportRenderer(typeof(MyWebView), typeof(Bravatec.Xamarin.Shell.Droid.MyWebViewRenderer))]
namespace Bravatec.Xamarin.Shell.Droid
{
    public class MyWebViewRenderer : WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            // A re-attach with an old element, a detach, or a non-MyWebView element leaves the
            // control as it is.
            if (e.OldElement != null || e.NewElement == null || !(e.NewElement is MyWebView))
            {
                return;
            }

            Control.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);

            var client = new MyWebViewClient(((MyWebView)e.NewElement).OpenLinksInNewTab);

            Control.SetWebViewClient(client);
        }
    }
}
