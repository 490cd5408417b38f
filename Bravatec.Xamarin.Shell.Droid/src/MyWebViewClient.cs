using Android.Content;
using Android.Webkit;

namespace Bravatec.Xamarin.Shell.Droid
{
    /// <summary>
    /// WebViewClient of MyWebView: with openLinksInNewTab a link is handed to the system (browser)
    /// instead of loading in place.
    /// </summary>
    public class MyWebViewClient : WebViewClient
    {
        readonly bool _openLinksInNewTab;

        public MyWebViewClient(bool openLinksInNewTab)
        {
            _openLinksInNewTab = openLinksInNewTab;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (!_openLinksInNewTab)
            {
                return false;
            }

            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            view.Context.StartActivity(intent);

            return true;
        }
    }
}
