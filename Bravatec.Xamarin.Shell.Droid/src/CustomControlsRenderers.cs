/*
 * Android renderers for Forms input controls and a full-screen web view, bound to their Forms
 * types by the ExportRenderer attributes above. Each input renderer reads Options from
 * Menu.DataManager, or from a new Options when there is none. In forced mode it paints the option
 * colors onto the native widget. Otherwise it fills in any element color left at Default and then
 * copies the element's colors to the widget. The web view renderer installs Client, which handles
 * one URL suffix itself and leaves every other URL to the element's WebClientReturnDefault.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using Xamarin.Forms;
using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Forms.Menu;
using Xamarin.Forms.Platform.Android;
using System.Net.Http;

[assembly: ExportRenderer(typeof(PickerExtended), typeof(Bravatec.Xamarin.Shell.Droid.CustomPicker))]
[assembly: ExportRenderer(typeof(Editor), typeof(Bravatec.Xamarin.Shell.Droid.CustomEditor))]
[assembly: ExportRenderer(typeof(Entry), typeof(Bravatec.Xamarin.Shell.Droid.CustomEntry))]
[assembly: ExportRenderer(typeof(MyWebViewFullScreen), typeof(Bravatec.Xamarin.Shell.Droid.MyWebViewFullScreenRenderer))]
[assembly: ExportRenderer(typeof(global::Xamarin.Forms.DatePicker), typeof(Bravatec.Xamarin.Shell.Droid.CustomDatePicker))]
[assembly: ExportRenderer(typeof(TimePickerExtended), typeof(Bravatec.Xamarin.Shell.Droid.CustomTimePicker))]
[assembly: ExportRenderer(typeof(EditorAutoHeight), typeof(Bravatec.Xamarin.Shell.Droid.CustomEditorAutoHeight))]
namespace Bravatec.Xamarin.Shell.Droid
{
    using Menu = Bravatec.Xamarin.Forms.Menu.Menu;

    /// <summary>
    /// Custom Picker control that permits the override of native properties.
    /// </summary>
    public class CustomPicker : PickerRenderer
    {
        /// <summary>
        /// Changed event that manages the control's new element.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            // The base call runs first because it creates Control and sets Element, and everything
            // below reads both.
            base.OnElementChanged(e);

            // Both are null when the renderer is being detached from its element, so nothing is
            // styled then.
            if (Element == null || Control == null)
            {
                return;
            }

            var element = (PickerExtended)Element;

            if (element == null)
            {
                return;
            }

            // When Menu.DataManager is null, a fresh Options supplies default values, so the
            // controls are still colored before the menu data exists.
            var options = Menu.DataManager != null ? Menu.DataManager.Options : new Options();

            // Forced mode writes the option colors straight to the native widget and leaves the
            // Forms element's properties untouched, so the element keeps reporting its own colors.
            if (options.ForceInputOptions)
            {
                Control.SetBackgroundColor(options.InputBackgroundColor.ToAndroid());
                Control.SetTextColor(options.InputTextColor.ToAndroid());
                Control.SetHintTextColor(options.InputPlaceholderColor.ToAndroid());
            }
            else
            {
                // Only colors still at Color.Default are replaced, so a color set in XAML or code
                // wins. Because the option color is written back onto the element, a later
                // OnElementChanged for the same element finds a non-default color and keeps it.
                if (element.BackgroundColor == global::Xamarin.Forms.Color.Default)
                    element.BackgroundColor = options.InputBackgroundColor;

                if (element.TextColor == global::Xamarin.Forms.Color.Default)
                    element.TextColor = options.InputTextColor;

                if (element.PlaceholderTextColor == global::Xamarin.Forms.Color.Default)
                    element.PlaceholderTextColor = options.PlaceholderTextColour;

                // The widget gets the element's colors after the defaults are filled in, so the
                // element and the widget show the same values.
                Control.SetBackgroundColor(element.BackgroundColor.ToAndroid());
                Control.SetTextColor(element.TextColor.ToAndroid());
                Control.SetHintTextColor(element.PlaceholderTextColor.ToAndroid());
            }
        }
    }

    /// <summary>
    /// Custom Editor control that permits the override of native properties.
    /// </summary>
    public class CustomEditor : EditorRenderer
    {
        /// <summary>
        /// Changed event that manages the control's new element.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // As in the picker, a detach leaves Element or Control null and the method stops.
            if (Element == null || Control == null)
            {
                return;
            }

            var options = Menu.DataManager != null ? Menu.DataManager.Options : new Options();

            if (options.ForceInputOptions)
            {
                Control.SetBackgroundColor(options.InputBackgroundColor.ToAndroid());
                Control.SetTextColor(options.InputTextColor.ToAndroid());
                Control.SetHintTextColor(options.InputPlaceholderColor.ToAndroid());
            }
            else
            {
                // Text and background defaults are filled onto the element exactly as for the
                // picker.
                if (Element.BackgroundColor == global::Xamarin.Forms.Color.Default)
                    Element.BackgroundColor = options.InputBackgroundColor;

                if (Element.TextColor == global::Xamarin.Forms.Color.Default)
                    Element.TextColor = options.InputTextColor;

                Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
                Control.SetTextColor(Element.TextColor.ToAndroid());
                // Here the hint color comes straight from options.PlaceholderTextColour and is
                // never written to the element. Forced mode reads InputPlaceholderColor instead,
                // so the two properties set the hint in the two modes.
                Control.SetHintTextColor(options.PlaceholderTextColour.ToAndroid());
            }
        }
    }

    /// <summary>
    /// Custom Entry control that permits the override of native properties.
    /// </summary>
    public class CustomEntry : EntryRenderer
    {

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Element == null || Control == null)
            {
                return;
            }

            // Gravity is set on every attach, whatever the color mode, so entry text sits
            // vertically centered whether or not options are forced.
            Control.Gravity = GravityFlags.CenterVertical;

            var options = Menu.DataManager != null ? Menu.DataManager.Options : new Options();

            if (options.ForceInputOptions)
            {
                Control.SetBackgroundColor(options.InputBackgroundColor.ToAndroid());
                Control.SetTextColor(options.InputTextColor.ToAndroid());
                Control.SetHintTextColor(options.InputPlaceholderColor.ToAndroid());
            }
            else
            {
                if (Element.BackgroundColor == global::Xamarin.Forms.Color.Default)
                    Element.BackgroundColor = options.InputBackgroundColor;

                if (Element.TextColor == global::Xamarin.Forms.Color.Default)
                    Element.TextColor = options.InputTextColor;

                Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
                Control.SetTextColor(Element.TextColor.ToAndroid());
                // The hint follows the same rule as the editor: PlaceholderTextColour when not
                // forced, InputPlaceholderColor when forced.
                Control.SetHintTextColor(options.PlaceholderTextColour.ToAndroid());
            }
        }
    }

    /// <summary>
    /// Custom WebView control that permits the override of native properties.
    /// </summary>
    public class MyWebViewFullScreenRenderer : WebViewRenderer
    {
        /// <summary>
        /// Keeps the handler attached for the current element so it can be removed when the element
        /// changes. Otherwise each attach would add another lambda and fire OnLongPress more than
        /// once.
        /// </summary>
        EventHandler<LongClickEventArgs> longClick;

        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            // Render priority, the custom client and both zoom settings are applied on every
            // OnElementChanged call.
            Control.Settings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
            // Each call builds a new Client around the current element, so URL decisions read that
            // element's WebClientReturnDefault.
            Control.SetWebViewClient(new Client((MyWebViewFullScreen)Element));
            Control.Settings.DisplayZoomControls = true;
            Control.Settings.BuiltInZoomControls = true;
            // The old handler is removed before a new one is added. On the first call longClick is
            // still null, and removing a null delegate does nothing.
            LongClick -= longClick;
            if (e.NewElement != null)
            {
                var view = e.NewElement as MyWebViewFullScreen;
                if (view == null) return;

                // The lambda captures view, so each long press reaches the element that was
                // current at attach time, with that element passed as the sender.
                longClick = (sender, ea) => { view.OnLongPress(view, ea); };
                LongClick += longClick;
            }
        }
    }

    /// <summary>
    /// Custom Client control that permits the override of native methods, such as the ShouldOverrideUrlLoading.
    /// </summary>
    public class Client : Android.Webkit.WebViewClient
    {
        /// <summary>
        /// The element this client asks for its default loading decision, fixed at construction.
        /// </summary>
        MyWebViewFullScreen _fullscreenWebView;

        /// <summary>
        /// Initialise the custom Client control.
        /// </summary>
        public Client(MyWebViewFullScreen fullscreenWebView)
        {
            _fullscreenWebView = fullscreenWebView;
        }

        /// <summary>
        /// ShouldOverrideUrlLoading method override for the WebView control.
        /// </summary>
        /// <param name="view">WebView control</param>
        /// <param name="url">String containing the url property</param>
        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            // The whole URL is lowercased before the suffix test, so the suffix matches in any
            // letter case.
            if (url.ToLower().EndsWith("/5console"))
            {
                if (global::Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Count > 0)
                {
                    // Takes the last page on the main page's navigation stack; an empty or null
                    // result skips the navigation work.
                    var containerStack = global::Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.LastOrDefault();

                    if (containerStack == null)
                    {
                        return false;
                    }

                    // Pops the top page through that page's Navigation.
                    containerStack.Navigation.PopAsync();

                    // Then scans the same stack for MIRIVOCourses pages and calls GetValidProducts
                    // on the last one found, if there is one.
                    var list = containerStack.Navigation.NavigationStack.Where(w => w is FenvoMex.MIRIVOCourses).Cast<FenvoMex.MIRIVOCourses>().LastOrDefault();

                    if (list != null)
                    {
                        list.GetValidProducts();
                    }
                }

                // Returning false lets the WebView go on loading the URL even after it has been
                // handled here.
                return false;
            }

            // Every other URL is decided by the element: true cancels the load in the WebView,
            // false lets it continue.
            return _fullscreenWebView.WebClientReturnDefault;
        }
    }

    /// <summary>
    /// Custom DatePicker control that permits the override of native properties.
    /// </summary>
    public class CustomDatePicker : DatePickerRenderer
    {
        /// <summary>
        /// Changed event that manages the control's new element.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.DatePicker> e)
        {
            base.OnElementChanged(e);

            if (Element == null || Control == null)
            {
                return;
            }

            // Same option lookup and two-mode coloring as the editor, applied to the native date
            // widget.
            var options = Menu.DataManager != null ? Menu.DataManager.Options : new Options();

            if (options.ForceInputOptions)
            {
                Control.SetBackgroundColor(options.InputBackgroundColor.ToAndroid());
                Control.SetTextColor(options.InputTextColor.ToAndroid());
                Control.SetHintTextColor(options.InputPlaceholderColor.ToAndroid());
            }
            else
            {
                if (Element.BackgroundColor == global::Xamarin.Forms.Color.Default)
                    Element.BackgroundColor = options.InputBackgroundColor;

                if (Element.TextColor == global::Xamarin.Forms.Color.Default)
                    Element.TextColor = options.InputTextColor;

                Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
                Control.SetTextColor(Element.TextColor.ToAndroid());
                // The hint color again comes from PlaceholderTextColour and is not stored on the
                // element.
                Control.SetHintTextColor(options.PlaceholderTextColour.ToAndroid());
            }
        }
    }

    /// <summary>
    /// Custom TimePicker control that permits the override of native properties.
    /// </summary>
    public class CustomTimePicker : TimePickerRenderer
    {
        /// <summary>
        /// Changed event that manages the control's new element.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnElementChanged(ElementChangedEventArgs<global::Xamarin.Forms.TimePicker> e)
        {
            base.OnElementChanged(e);

            if (Element == null || Control == null)
            {
                return;
            }

            // TimePickerExtended carries its own PlaceholderTextColor, so, as with the picker, the
            // hint default is filled onto the element.
            var element = (TimePickerExtended)Element;

            if (element == null)
            {
                return;
            }

            var options = Menu.DataManager != null ? Menu.DataManager.Options : new Options();

            if (options.ForceInputOptions)
            {
                Control.SetBackgroundColor(options.InputBackgroundColor.ToAndroid());
                Control.SetTextColor(options.InputTextColor.ToAndroid());
                Control.SetHintTextColor(options.InputPlaceholderColor.ToAndroid());
            }
            else
            {
                if (element.BackgroundColor == global::Xamarin.Forms.Color.Default)
                    element.BackgroundColor = options.InputBackgroundColor;

                if (element.TextColor == global::Xamarin.Forms.Color.Default)
                    element.TextColor = options.InputTextColor;

                if (element.PlaceholderTextColor == global::Xamarin.Forms.Color.Default)
                    element.PlaceholderTextColor = options.PlaceholderTextColour;

                Control.SetBackgroundColor(element.BackgroundColor.ToAndroid());
                Control.SetTextColor(element.TextColor.ToAndroid());
                // The hint uses the element's placeholder color, which by now is either the
                // caller's color or the one just filled in.
                Control.SetHintTextColor(element.PlaceholderTextColor.ToAndroid());
            }
        }
    }

    /// <summary>
    /// Gives EditorAutoHeight elements the same option coloring as CustomEditor: element defaults
    /// are filled from options, and the hint color comes from PlaceholderTextColour unless options
    /// are forced.
    /// </summary>
    public class CustomEditorAutoHeight : EditorRenderer
    {
        /// <summary>
        /// Changed event that manages the control's new element.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            if (Element == null || Control == null)
            {
                return;
            }

            var options = Menu.DataManager != null ? Menu.DataManager.Options : new Options();

            if (options.ForceInputOptions)
            {
                Control.SetBackgroundColor(options.InputBackgroundColor.ToAndroid());
                Control.SetTextColor(options.InputTextColor.ToAndroid());
                Control.SetHintTextColor(options.InputPlaceholderColor.ToAndroid());
            }
            else
            {
                if (Element.BackgroundColor == global::Xamarin.Forms.Color.Default)
                    Element.BackgroundColor = options.InputBackgroundColor;

                if (Element.TextColor == global::Xamarin.Forms.Color.Default)
                    Element.TextColor = options.InputTextColor;

                Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
                Control.SetTextColor(Element.TextColor.ToAndroid());
                Control.SetHintTextColor(options.PlaceholderTextColour.ToAndroid());
            }
        }
    }

    
}
