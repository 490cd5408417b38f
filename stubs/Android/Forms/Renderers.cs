// Stand-in for Xamarin.Forms.Platform.Android's renderer bases and the standard renderers the project's renderers derive from.
using System;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using AView = Android.Views.View;
using AListView = Android.Widget.ListView;
using AWebView = Android.Webkit.WebView;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) => self.IsDefault
            ? global::Android.Graphics.Color.Transparent
            : new global::Android.Graphics.Color((int)(255 * self.R), (int)(255 * self.G), (int)(255 * self.B), (int)(255 * self.A));
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer() : this(Forms.Context) { }
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null) oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null) element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
        /// <summary>
        /// Does nothing in this stub, while Xamarin.Forms lays out the child views here.
        /// </summary>
        public void UpdateLayout() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null) Element.PropertyChanged -= OnElementPropertyChanged;
            base.Dispose(disposing);
        }

        AView[] Shown => Enumerable.Range(0, ChildCount).Select(GetChildAt).Where(c => c.Visibility == global::Android.Views.ViewStates.Visible).ToArray();
        public override string DescribeForScreen() => ChildCount == 0 ? base.DescribeForScreen() : string.Join(" | ", Shown.Select(c => c.DescribeForScreen()));
        public override System.Collections.Generic.IList<(string text, Action tap)> ScreenItems() => Shown.SelectMany(c => c.ScreenItems()).ToList();
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer() { }
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control == null) SetNativeControl(new TextView(Context));
            if (e.NewElement != null) Update();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Label.TextProperty.PropertyName || e.PropertyName == Label.TextColorProperty.PropertyName) Update();
        }

        /// <summary>
        /// Only Text and TextColor reach the TextView, while Xamarin.Forms also applies font,
        /// alignment, line breaking and other label properties.
        /// </summary>
        void Update()
        {
            Control.Text = Element.Text;
            if (!Element.TextColor.IsDefault) Control.SetTextColor(Element.TextColor.ToAndroid());
        }
    }

    /// <summary>The text field renderers: Entry, Editor and the pickers show their value in an EditText.</summary>
    public abstract class TextFieldRenderer<TView> : ViewRenderer<TView, EditText> where TView : View
    {
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (Control == null) SetNativeControl(new EditText(Context));
            if (e.NewElement != null) Update();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            Update();
        }

        protected abstract void Update();
    }

    public class EntryRenderer : TextFieldRenderer<Entry>
    {
        protected override void Update()
        {
            // A password becomes stars in the text itself, while Xamarin.Forms keeps the text and
            // sets a password input type on the EditText.
            Control.Text = Element.IsPassword ? new string('*', Element.Text?.Length ?? 0) : Element.Text;
            Control.Hint = Element.Placeholder;
        }
    }

    public class EditorRenderer : TextFieldRenderer<Editor>
    {
        protected override void Update()
        {
            Control.Text = Element.Text;
            Control.Hint = Element.Placeholder;
        }
    }

    public class PickerRenderer : TextFieldRenderer<Picker>
    {
        protected override void Update()
        {
            Control.Text = Element.SelectedIndex >= 0 && Element.SelectedIndex < Element.Items.Count ? Element.Items[Element.SelectedIndex] : null;
            Control.Hint = Element.Title;
        }
    }

    public class DatePickerRenderer : TextFieldRenderer<DatePicker>
    {
        protected override void Update() => Control.Text = Element.Date.ToString(Element.Format);
    }

    public class TimePickerRenderer : TextFieldRenderer<TimePicker>
    {
        protected override void Update() => Control.Text = DateTime.Today.Add(Element.Time).ToString(Element.Format);
    }

    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            // No adapter is attached, so the native list shows none of the items, unlike
            // Xamarin.Forms.
            if (Control == null) SetNativeControl(new AListView(Context));
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (Control == null) SetNativeControl(new AWebView(Context));
            if (e.NewElement != null) Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName) Load();
        }

        void Load()
        {
            if (Element.Source is UrlWebViewSource url && !string.IsNullOrEmpty(url.Url))
                Control.LoadUrl(url.Url);
            else if (Element.Source is HtmlWebViewSource html)
                Control.LoadDataWithBaseURL(html.BaseUrl, html.Html, "text/html", "UTF-8", null);
        }
    }
}
