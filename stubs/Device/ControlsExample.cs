// The libraries' example (Bravatec.Xamarin.Droid, Bravatec.Xamarin.Shell.Droid): one page with each control their renderers draw; the device opens it with --example.
using Bravatec.Xamarin.Forms;
using Xamarin.Forms;

public class ControlsExample : ContentPage
{
    public ControlsExample()
    {
        Title = "Controls";
        const string page = "http://learning-console.example/5console";
        Content = new ScrollView
        {
            Content = new StackLayout
            {
                Children =
                {
                    new Entry { Placeholder = "Entry" },
                    new Editor { Placeholder = "Editor" },
                    new EditorAutoHeight { Placeholder = "Editor with auto height" },
                    new PickerExtended { Title = "Picker", ItemsSource = new[] { "One", "Two" }, PlaceholderTextColor = Color.Orange },
                    new ColorDatePicker { TextColor = Color.Purple },
                    new TimePickerExtended { PlaceholderTextColor = Color.Orange },
                    new LineSpacingLabel { Text = "Line spacing", LineSpacing = 1.5 },
                    new ImageCircle { Source = ImageSource.FromResource("FenvoMex.Images.checked.png", typeof(FenvoMex.App).Assembly), BorderColor = Color.Red, BorderWidth = 3, WidthRequest = 80, HeightRequest = 80 },
                    new ListView { ItemsSource = new[] { "List row" } },
                    new WebView { Source = page },
                    new MyWebView { Source = page, OpenLinksInNewTab = true },
                    new MyWebViewFullScreen { Source = page }
                }
            }
        };
    }
}
