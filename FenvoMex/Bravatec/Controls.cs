// The maker's custom Xamarin.Forms elements; their Android renderers live in Bravatec.Xamarin.Droid and Bravatec.Xamarin.Shell.Droid.
using System;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Forms
{
    /// <summary>
    /// Picker with an added placeholder colour; Color.Default is the Forms value for no colour set.
    /// </summary>
    public class PickerExtended : Picker
    {
        public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create(nameof(PlaceholderTextColor), typeof(Color), typeof(PickerExtended), Color.Default);
        public Color PlaceholderTextColor { get { return (Color)GetValue(PlaceholderTextColorProperty); } set { SetValue(PlaceholderTextColorProperty, value); } }
    }

    /// <summary>
    /// TimePicker with the same placeholder-colour property as PickerExtended.
    /// </summary>
    public class TimePickerExtended : TimePicker
    {
        public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create(nameof(PlaceholderTextColor), typeof(Color), typeof(TimePickerExtended), Color.Default);
        public Color PlaceholderTextColor { get { return (Color)GetValue(PlaceholderTextColorProperty); } set { SetValue(PlaceholderTextColorProperty, value); } }
    }

    /// <summary>
    /// Adds no members; having a separate type lets a platform renderer target only these date
    /// pickers.
    /// </summary>
    public class ColorDatePicker : DatePicker
    {
    }

    public class LineSpacingLabel : Label
    {
        /// <summary>
        /// A bindable double that defaults to 1.
        /// </summary>
        public static readonly BindableProperty LineSpacingProperty = BindableProperty.Create(nameof(LineSpacing), typeof(double), typeof(LineSpacingLabel), 1d);
        public double LineSpacing { get { return (double)GetValue(LineSpacingProperty); } set { SetValue(LineSpacingProperty, value); } }
    }

    public class MyWebView : WebView
    {
        /// <summary>
        /// Defaults to false, so links load in place. A MyWebViewClient built with this flag true
        /// hands each link to the system instead.
        /// </summary>
        public static readonly BindableProperty OpenLinksInNewTabProperty = BindableProperty.Create(nameof(OpenLinksInNewTab), typeof(bool), typeof(MyWebView), false);
        public bool OpenLinksInNewTab { get { return (bool)GetValue(OpenLinksInNewTabProperty); } set { SetValue(OpenLinksInNewTabProperty, value); } }
    }

    public class MyWebViewFullScreen : WebView
    {
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly BindableProperty WebClientReturnDefaultProperty = BindableProperty.Create(nameof(WebClientReturnDefault), typeof(bool), typeof(MyWebViewFullScreen), false);
        /// <summary>What the renderer's web client answers for a link it does not handle itself.</summary>
        public bool WebClientReturnDefault { get { return (bool)GetValue(WebClientReturnDefaultProperty); } set { SetValue(WebClientReturnDefaultProperty, value); } }

        /// <summary>
        /// Raised only through OnLongPress.
        /// </summary>
        public event EventHandler LongPress;

        /// <summary>
        /// Public so that platform code can raise LongPress; with no subscribers it does nothing.
        /// </summary>
        public void OnLongPress(object sender, EventArgs e)
        {
            LongPress?.Invoke(sender, e);
        }
    }

    /// <summary>
    /// Marker subtype with no members, like ColorDatePicker.
    /// </summary>
    public class EditorAutoHeight : Editor
    {
    }

    /// <summary>
    /// FFImageLoading CachedImage with a bindable border colour and width.
    /// </summary>
    public class ImageCircle : CachedImage
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ImageCircle), Color.Default);
        /// <summary>
        /// Border width defaults to 0, which means no border.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(ImageCircle), 0d);
        public Color BorderColor { get { return (Color)GetValue(BorderColorProperty); } set { SetValue(BorderColorProperty, value); } }
        public double BorderWidth { get { return (double)GetValue(BorderWidthProperty); } set { SetValue(BorderWidthProperty, value); } }
    }
}
