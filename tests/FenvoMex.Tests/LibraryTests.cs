/*
 * Runs the Bravatec Android renderers and services on the device. Results are read from the text
 * description of each control on the screen and from the device's log. The tests cover input
 * colours with and without forced options, display renderers and their link handling, and settings
 * and per-user passwords. They also cover device size, saving images, opening documents and
 * sharing, media-picker results, and helper methods. Menu.DataManager is static state read by the
 * renderers and helpers, so tests that set it put it back to null before quitting.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.StandIn;
using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Shell;
using Bravatec.Xamarin.Shell.Droid;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using static FenvoMex.Tests.TestDevice;
using Menu = Bravatec.Xamarin.Forms.Menu.Menu;

namespace FenvoMex.Tests
{
    /// <summary>The maker's Android controls and services in Bravatec.Xamarin.Droid and Bravatec.Xamarin.Shell.Droid, on the device.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// The download test below expects this document to be 595 bytes.
        /// </summary>
        const string Guide = "http://learning-console.example/5console/docs/guide.pdf";

        /// <summary>
        /// Joins every line the device has logged, so a Contains check finds a message from any
        /// point in the test.
        /// </summary>
        static string Log() => string.Join("\n", DeviceState.ScreenLog);

        [Fact]
        public void InputRenderersTakeElementColoursOrTheForcedOptions()
        {
            var phone = Boot();
            // With no DataManager there are no forced options, so each input uses its element's
            // own colours, for example black text, grey hint and white background.
            Menu.DataManager = null;
            Show(new ControlsExample());
            var screen = phone.Screen();
            Assert.Contains("Entry:  (text #000000, hint \"Entry\" #808080, bg #FFFFFF", screen);
            Assert.Contains("PickerExtended:  (text #000000, hint \"Picker\" #FFA500, bg #FFFFFF", screen);
            // The date picker keeps its own purple text.
            Assert.Contains("(text #800080)", screen.Split('\n').Single(l => l.StartsWith("ColorDatePicker")));
            phone.Back();

            // Forcing the options replaces the colours of every input: Yellow becomes #FFFF00,
            // Blue #0000FF and Green #008000, as asserted below.
            Menu.DataManager = new FenvoMex.DataManager("", new FenvoMex.Settings { ForceInputOptions = true, InputBackgroundColor = Color.Yellow, InputTextColor = Color.Blue, InputPlaceholderColor = Color.Green }, null, null);
            Show(new ControlsExample());
            screen = phone.Screen();
            Assert.Contains("Entry:  (text #0000FF, hint \"Entry\" #008000, bg #FFFF00", screen);
            Assert.Contains("PickerExtended:  (text #0000FF, hint \"Picker\" #008000, bg #FFFF00", screen);
            // Forcing also applies to the time picker, which shows 00:00 with an empty hint.
            Assert.Contains("TimePickerExtended: 00:00 (text #0000FF, hint \"\" #008000, bg #FFFF00", screen);
            Menu.DataManager = null;
            phone.Quit();
        }

        [Fact]
        public void DisplayRenderersClipCirclesSpaceLinesAndSetUpWebViews()
        {
            var phone = Boot();
            Show(new ControlsExample());
            Assert.True(phone.WaitFor("link Guide"), phone.Screen());
            var lines = phone.Screen().Split('\n');
            Assert.Contains("circle clip r=35, border w=3 colour=#FF0000", lines.Single(l => l.StartsWith("ImageCircle")));
            Assert.Contains("line spacing +1 x1.5", lines.Single(l => l.StartsWith("LineSpacingLabel")));
            Assert.Contains("selector=transparent", lines.Single(l => l.StartsWith("ListView")));
            Assert.Contains("js=on zoom=off", lines.Single(l => l.StartsWith("WebView")));
            Assert.Contains("builtInZoom=on displayZoom=on", lines.Single(l => l.StartsWith("MyWebViewFullScreen")));

            // Reads the tap number from each matching line. For example, "[12] ... link Guide"
            // trimmed gives Substring(1, 2), which is "12". The second and third matches are
            // tapped below.
            var links = lines.Where(l => l.Contains("link Guide")).Select(l => int.Parse(l.Trim().Substring(1, l.Trim().IndexOf(']') - 1))).ToArray();
            phone.Tap(links[1]);
            // The link in the second view is handed to an outside viewer, and that view keeps its
            // own page.
            Assert.Contains("view: " + Guide, Log());
            Assert.Contains("MyWebView: web \"Learning console\"", phone.Screen());
            phone.Tap(links[2]);
            // The link in the full-screen view loads inside that view instead.
            Assert.Contains("MyWebViewFullScreen: web \"\" " + Guide, phone.Screen());
            phone.Quit();
        }

        [Fact]
        public void SettingsManagerKeepsValuesPasswordsPerUserAndFollowsTheNetwork()
        {
            var phone = Boot();
            var settings = DependencyService.Get<ISettingsManager>();
            Assert.True(settings.Save("Colour", "blue"));
            Assert.Equal("blue", settings.Load("Colour"));
            // A key that was never saved loads as an empty string, not null.
            Assert.Equal("", settings.Load("Missing"));

            Assert.True(settings.SavePassword(" Ann ", "pw-ann"));
            // The user name is trimmed and lower-cased, so " Ann " is found again as "ann".
            Assert.Equal("pw-ann", settings.LoadPassword("ann"));
            var personal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // The password is stored in a file in the Personal folder named after the user, and
            // the file does not hold the plain password.
            var stored = File.ReadAllText(Path.Combine(personal, "ann"));
            Assert.DoesNotContain("pw-ann", stored);
            File.WriteAllText(Path.Combine(personal, "bob"), stored);
            // A copy of the file stored under another user does not give back the same password,
            // so the stored form depends on the user name.
            Assert.NotEqual("pw-ann", settings.LoadPassword("bob"));

            Assert.Equal("wifi", settings.InternetConnectionStatus());
            phone.Network("cellular");
            Assert.Equal("cellular", settings.InternetConnectionStatus());
            phone.Network("none");
            Assert.Equal("no connection", settings.InternetConnectionStatus());
            phone.Quit();
        }

        [Fact]
        public void DeviceMeasuresSavesImagesAndOpensDocumentsWithAChooser()
        {
            var phone = Boot();
            var device = DependencyService.Get<IDevice>();
            // The device reports a 360 by 640 screen.
            Assert.Equal((360d, 640d), (device.GetWidth(), device.GetHeight()));

            var dcim = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).AbsolutePath;
            device.SaveImageSourceToDevice(ImageSource.FromResource("FenvoMex.Images.checked.png", typeof(FenvoMex.App).Assembly));
            // The image is written in the background, so DCIM is polled until exactly one PNG
            // appears.
            Assert.True(SpinWait.SpinUntil(() => Directory.Exists(dcim) && Directory.GetFiles(dcim, "*.png").Length == 1, 5000));

            Bravatec.Xamarin.Forms.DownloadEventArgs last = null;
            device.IntentDocument(1, Guide, args => last = args);
            Assert.True(SpinWait.SpinUntil(() => last != null && last.Complete, 5000));
            Assert.True(last.HasIntented);
            Assert.True(SpinWait.SpinUntil(() => new FileInfo(last.FilePath).Length == 595, 5000)); // the stream closes right after the event
            // The downloaded PDF is offered through a chooser with the PDF MIME type.
            Assert.Contains("application/pdf", Log().Split('\n').Single(l => l.Contains("OPEN WITH")));

            device.IntentDocument(2, "http://learning-console.example/5console", args => { });
            // A URL with no file extension is refused and logged.
            Assert.Contains("Unsupported file format", Log());

            Bravatec.Xamarin.Forms.DownloadEventArgs failed = null;
            device.IntentDocument(3, "http://learning-console.example/5console/docs/missing.pdf", args => failed = args);
            Assert.True(SpinWait.SpinUntil(() => failed != null, 5000));
            // A missing file still reports Complete, with the exception set and no intent sent.
            Assert.True(failed.Complete && failed.Exception != null && !failed.HasIntented);
            // The failed download is not left in _currentDocuments.
            Assert.Empty(((Bravatec.Xamarin.Droid.Device)device)._currentDocuments);

            // The call must return within 2000 ms even though the server never sends the file.
            using (var silent = new SilentServer())
                Assert.True(Task.Run(() => device.IntentDocument(4, silent.Url + "slow.pdf", args => { })).Wait(2000), "the download holds up its caller");
            phone.Quit();
        }

        [Fact]
        public void ShareIntentAddsTheImageToTheGalleryAndOffersAChooser()
        {
            var phone = Boot();
            DependencyService.Get<IShareable>().OpenShareIntent("http://media.example/5console/images/share.jpg");
            var dcim = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).AbsolutePath;
            // Sharing first saves the image as a JPEG in DCIM, then offers the chooser.
            Assert.Single(Directory.GetFiles(dcim, "*.jpg"));
            Assert.Contains("Choose an App", Log());
            phone.Quit();
        }

        /// <summary>A 1400x1000 JPEG, left half red and right half blue, whose EXIF says orientation 6 (rotate 90), or with no EXIF.</summary>
        static byte[] RotatedPhoto(bool withExif = true)
        {
            using (var bitmap = new SKBitmap(1400, 1000))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Blue);
                // Fills x 0 to 700, the left half, with red; the rest stays blue.
                canvas.DrawRect(0, 0, 700, 1000, new SKPaint { Color = SKColors.Red });
                var jpeg = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Jpeg, 90).ToArray();
                var exif = new byte[] { 0xFF, 0xE1, 0, 34, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0, (byte)'M', (byte)'M', 0, 42, 0, 0, 0, 8, 0, 1, 0x01, 0x12, 0, 3, 0, 0, 0, 1, 0, 6, 0, 0, 0, 0, 0, 0 };
                // Puts the EXIF block just after the first two bytes of the encoded JPEG, ahead of
                // its other segments.
                return withExif ? jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray() : jpeg;
            }
        }

        [Fact]
        public void PickedImageArrivesScaledRotatedAsJpegAndPickedVideoAsItIs()
        {
            var phone = Boot();
            var activity = (BRAVATECActivity)DeviceState.CurrentActivity;
            var photo = Path.Combine(NewDataFolder(), "photo.jpg");
            File.WriteAllBytes(photo, RotatedPhoto());
            var picker = new MediaPicker();
            var picked = 0;
            picker.ItemSelected += (s, e) => picked++;
            // The result is routed to the picker set for non-video media. ActivityResult is raised
            // on the main thread.
            activity.MediaPickerNonVideo = picker;
            MainThread.Run(() => DeviceState.ActivityResult(1, Android.App.Result.Ok, new Android.Content.Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(photo)))));
            Assert.Equal(1, picked);
            Assert.Equal(".jpg", picker.FileExtension);
            using (var result = SKBitmap.Decode(picker.ImageBytes))
            {
                Assert.Equal(SKEncodedImageFormat.Jpeg, SKCodec.Create(new SKMemoryStream(picker.ImageBytes)).EncodedFormat);
                // The photo is turned from 1400 by 1000 to 1000 by 1400 and halved to a height of
                // 700. Red moves from the left side to the top, which the two pixel checks show.
                Assert.Equal(700, result.Height);
                Assert.True(result.GetPixel(250, 20).Red > 200 && result.GetPixel(250, 680).Blue > 200);
            }
            File.WriteAllBytes(photo, RotatedPhoto(withExif: false));
            MainThread.Run(() => DeviceState.ActivityResult(1, Android.App.Result.Ok, new Android.Content.Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(photo)))));
            // With no orientation, only the halving applies: the width becomes 700 and red stays
            // on the left.
            using (var result = SKBitmap.Decode(picker.ImageBytes))
                Assert.True(result.Width == 700 && result.GetPixel(20, 250).Red > 200 && result.GetPixel(680, 250).Blue > 200, "a photo with no orientation is not turned");

            var video = Path.Combine(NewDataFolder(), "clip.mp4");
            File.WriteAllBytes(video, new byte[] { 0, 0, 0, 8, (byte)'f', (byte)'r', (byte)'e', (byte)'e' });
            activity.MediaPickerNonVideo = null;
            activity.MediaPickerVideo = picker;
            MainThread.Run(() => DeviceState.ActivityResult(1, Android.App.Result.Ok, new Android.Content.Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(video)))));
            // The two photo results and this video make three selections.
            Assert.Equal(3, picked);
            Assert.Equal(".mp4", picker.FileExtension);
            // The video bytes are passed on unchanged.
            Assert.Equal(File.ReadAllBytes(video), picker.VideoBytes);
            phone.Quit();
        }

        [Fact]
        public void HelperMethodsConvertColoursSampleImagesAndReadTheHockeyAppId()
        {
            var phone = Boot();
            var colour = Bravatec.Xamarin.Droid.HelperMethods.GetAndroidColorFromXamarinColor(Color.FromRgb(22, 152, 199));
            Assert.Equal((22, 152, 199), ((int)colour.R, (int)colour.G, (int)colour.B));
            var bounds = new Android.Graphics.BitmapFactory.Options { OutWidth = 1400, OutHeight = 1000 };
            // Both helpers cut a 1400 by 1000 image for a 350 by 250 target, four times smaller on
            // each side. The test expects 2 from HelperMethods and 4 from the activity's method.
            Assert.Equal(2, Bravatec.Xamarin.Droid.HelperMethods.CalculateInSampleSize(bounds, 350, 250));
            Assert.Equal(4, BRAVATECActivity.calculateInSampleSize(bounds, 350, 250));
            Assert.Equal("0123456789abcdef0123456789abcdef", Bravatec.Xamarin.Droid.HelperMethods.GetHockeyAppId());
            // The same id was used when the crash manager was registered at boot.
            Assert.Contains("HockeyApp: crash manager registered 0123456789abcdef0123456789abcdef", Log());

            Menu.DataManager = null;
            // With no DataManager there are no options. Otherwise ClassOptions returns the same
            // Settings object that the DataManager was built with.
            Assert.Null(Bravatec.Xamarin.Shell.Droid.HelperMethods.ClassOptions());
            var options = new FenvoMex.Settings();
            Menu.DataManager = new FenvoMex.DataManager("", options, null, null);
            Assert.Same(options, Bravatec.Xamarin.Shell.Droid.HelperMethods.ClassOptions());
            Menu.DataManager = null;
            phone.Quit();
        }
    }
}
