// Device stand-in for Android.Webkit members: WebView (fetches the page, keeps its title and links), WebSettings, WebViewClient, MimeTypeMap.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;

namespace Android.Webkit
{
    public class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// A short fixed table; any extension not listed gives null here, while Android's map knows
        /// many more types.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["pdf"] = "application/pdf", ["doc"] = "application/msword", ["txt"] = "text/plain", ["html"] = "text/html",
            ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ["pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["mp4"] = "video/mp4", ["zip"] = "application/zip",
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string GetMimeTypeFromExtension(string extension) =>
            extension != null && types.TryGetValue(extension.ToLowerInvariant(), out var type) ? type : null;

        /// <summary>The extension of the URL's file name without query and fragment, or "".</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            foreach (var c in new[] { '#', '?' })
                if (url.LastIndexOf(c) > 0) url = url.Substring(0, url.LastIndexOf(c));
            var name = url.Substring(url.LastIndexOf('/') + 1);
            return Regex.IsMatch(name, @"^[a-zA-Z_0-9\.\-\(\)%]+$") && name.Contains('.') ? name.Substring(name.LastIndexOf('.') + 1) : "";
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public enum RenderPriority { Normal = 0, High = 1, Low = 2 }

        bool supportZoom = true;
        RenderPriority priority;
        internal WebSettings() { }
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public void SetSupportZoom(bool support) => supportZoom = support;
        public void SetRenderPriority(RenderPriority priority) => this.priority = priority;

        static string OnOff(bool b) => b ? "on" : "off";
        public override string ToString() =>
            $"js={OnOff(JavaScriptEnabled)} zoom={OnOff(supportZoom)} builtInZoom={OnOff(BuiltInZoomControls)} displayZoom={OnOff(DisplayZoomControls)} priority={priority}";
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    public class WebView : Android.Views.View
    {
        static readonly HttpClient http = new HttpClient();
        WebViewClient client;
        int loads;

        public WebView(Context context) : base(context) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public string Title { get; private set; }
        public IList<(string text, string href)> Links { get; private set; } = new List<(string, string)>();

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        /// <summary>Fetches the page (through http_proxy when set) and keeps its title and links.</summary>
        public void LoadUrl(string url)
        {
            // The HTML is only fetched and scanned for its title and links, with no script run and
            // no page drawn, unlike Android's WebView.
            var load = ++loads;
            Url = url;
            Task.Run(async () =>
            {
                string html;
                try { html = await http.GetStringAsync(url); }
                catch (Exception e) { html = "<title>" + WebUtility.HtmlEncode(e.Message) + "</title>"; }
                DeviceState.RunOnUi(() => { if (load == loads) Show(html); });
            });
        }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            // mimeType, encoding and historyUrl are ignored here, and the data is always read as
            // HTML.
            ++loads;
            Url = baseUrl;
            Show(data);
        }

        void Show(string html)
        {
            static string Text(string s) => WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]*>", "")).Trim();
            var title = Regex.Match(html ?? "", "<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            Title = title.Success ? Text(title.Groups[1].Value) : null;
            Links = Regex.Matches(html ?? "", "<a\\s[^>]*href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase)
                .Select(m => (Text(m.Groups[2].Value), Uri.TryCreate(Url, UriKind.Absolute, out var b) ? new Uri(b, WebUtility.HtmlDecode(m.Groups[1].Value)).ToString() : m.Groups[1].Value))
                .ToList();
        }

        /// <summary>The device taps link i: the WebViewClient may take it over, else the page loads it.</summary>
        public void ClickLink(int i)
        {
            var url = Links[i].href;
            if (client == null || !client.ShouldOverrideUrlLoading(this, url)) LoadUrl(url);
        }

        public override string DescribeForScreen() => $"web \"{Title}\" {Url} {Settings}";

        public override IList<(string text, Action tap)> ScreenItems() =>
            Links.Select((l, i) => ("link " + l.text, (Action)(() => ClickLink(i)))).ToList();
    }
}
