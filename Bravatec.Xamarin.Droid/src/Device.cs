/*
 * Supplies device services to shared Forms code through DependencyService: screen size in
 * density-independent units, saving an ImageSource as a PNG in the DCIM folder, and downloading a
 * document so another app can open it. For documents, IntentDocument records the request in
 * _currentDocuments under a new Guid, attaches DownloadCompleteWrap to FileDownload, then starts
 * DownloadFile. DownloadFile raises FileDownload after each chunk it writes and once more when it
 * completes or fails. DownloadCompleteWrap passes every event through IntentDocumentDownload,
 * which opens an app chooser on the successful completed event and drops the record, and then
 * hands the args to the caller's callback. The badge count methods do nothing here.
 */
using Xamarin.Forms;
using Bravatec.Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using System;
using Android.Views;
using System.Threading.Tasks;
using System.IO;
using Android.App;
using Android.Graphics;
using Android.OS;
using System.Net.Http;
using PCLStorage;
using System.Net.NetworkInformation;
using System.Collections.Generic;

[assembly: Xamarin.Forms.Dependency(typeof(Bravatec.Xamarin.Droid.Device))]
namespace Bravatec.Xamarin.Droid
{
    public class Device : IDevice
    {
        /// <summary>
        /// A single delegate serves every download, so handlers tell requests apart by the Guid
        /// carried in Refrence.
        /// </summary>
        public EventHandler<DownloadEventArgs> FileDownload;
        /// <summary>
        /// Read again from the application context on each access rather than cached.
        /// </summary>
        Android.Util.DisplayMetrics _displayMetrics => Android.App.Application.Context.Resources.DisplayMetrics;

        public double GetHeight()
        {            
            // For example, 1920 px at density 3.0 gives 640.
            return ConvertPixelsToDp(_displayMetrics.HeightPixels);
        }

        public double GetWidth()
        {
            return ConvertPixelsToDp(_displayMetrics.WidthPixels);
        }

        /// <summary>
        /// async void, so callers cannot await this or see its failures; errors only reach the
        /// console log.
        /// </summary>
        public async void SaveImageSourceToDevice(
            ImageSource source)
        {
            // Eg: /storage/emulated/0/DCIM
            string folderPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim)
                                                       .AbsolutePath;

            // The name comes from local time down to the millisecond, so saves made in different
            // milliseconds get different files.
            string filename = $"{DateTime.Now:yyyy-MM-dd-HHmmssfff}" + ".png";
            string filePath = System.IO.Path.Combine(folderPath, filename);

            try
            {
                //Get Bitmap from ImageSource
                var bitmap = await GetImageFromImageSource(source);

                // Save the file in device's folder and notify the device's gallery app
                using (var image = bitmap)
                using (var imageStream = new MemoryStream())
                {
                    // PNG is lossless, so Android ignores the quality argument of 0.
                    await image.CompressAsync(Bitmap.CompressFormat.Png, 0, imageStream);
                    System.IO.File.WriteAllBytes(filePath, imageStream.ToArray());

                    // The media scanner broadcast makes the gallery pick up the new file.
                    Android.Content.Intent mediaScanIntent = new Android.Content.Intent(Android.Content.Intent.ActionMediaScannerScanFile);
                    mediaScanIntent.SetData(Android.Net.Uri.FromFile(new Java.IO.File(filePath)));
                   global::Xamarin.Forms.Forms.Context.SendBroadcast(mediaScanIntent);
                }
            }
            catch (Exception ex)
            {
                // Errors from any step end here, including the one thrown when an unsupported
                // source type yields a null bitmap.
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Picks the Forms image handler that matches the concrete source type, and returns null
        /// for any other type.
        /// </summary>
        async Task<Android.Graphics.Bitmap> GetImageFromImageSource(ImageSource imageSource)
        {
            global::Xamarin.Forms.Platform.Android.IImageSourceHandler imageLoader = null;

            if (imageSource is FileImageSource)
            {
                imageLoader = new global::Xamarin.Forms.Platform.Android.FileImageSourceHandler();
            }
            else if (imageSource is StreamImageSource)
            {
                imageLoader = new global::Xamarin.Forms.Platform.Android.StreamImagesourceHandler();
            }
            else if (imageSource is UriImageSource)
            {
                imageLoader = new global::Xamarin.Forms.Platform.Android.ImageLoaderSourceHandler();
            }
            else
            {
                return null;
            }

            return await imageLoader.LoadImageAsync(imageSource, Android.App.Application.Context);
        }

        int ConvertPixelsToDp(float pixelValue)
        {
            // The cast truncates toward zero: 1080 px at density 2.625 is 411.43, which becomes
            // 411.
            return (int)((pixelValue) / _displayMetrics.Density);
        }

        public int? GetNotificationBadgeCount()
        {
            return null;
        }

        public void SetNotificationBadgeCount(int? badgeCount)
        {
            return;
        }

        /// <summary>
        /// Pending requests keyed by their reference Guid; an entry is removed once its completed
        /// event is handled, whether or not it failed.
        /// </summary>
        public Dictionary<Guid, IntentDocument> _currentDocuments = new Dictionary<Guid, IntentDocument>();
        /// <summary>
        /// resourceId is only stored on the record. When neither the argument nor the URL gives an
        /// extension, a toast appears and the method returns without ever calling the callback.
        /// </summary>
        public void IntentDocument(
            int resourceId, 
            string documentUrl, 
            Action<DownloadEventArgs> callback, 
            string extention = null)
        {
            if (string.IsNullOrWhiteSpace(extention))
            {
                // Takes the extension after the last dot of the URL path, so ".../report.pdf"
                // gives "pdf".
                extention = Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(documentUrl);
            }

            if (string.IsNullOrWhiteSpace(extention))
            {
                Android.Widget.Toast.MakeText(global::Xamarin.Forms.Forms.Context, "Unsupported file format", Android.Widget.ToastLength.Short).Show();
                return;
            }

            // The MIME type can be null for an unknown extension and is stored as it is.
            var mimeUrl = Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(extention);
            Guid reference = Guid.NewGuid();
            IntentDocument newDocument = new IntentDocument()
            {
                Reference = reference,
                MimeType = mimeUrl,
                Extention = extention,
                DocumentUrl = documentUrl,
                ResourceId = resourceId,
                Callback = callback
            };

            _currentDocuments.Add(
                reference,
                newDocument);

            // Removing before adding keeps exactly one subscription of this handler, so repeated
            // calls don't deliver each event several times.
            this.FileDownload -= this.DownloadCompleteWrap;
            this.FileDownload += this.DownloadCompleteWrap;

            DownloadFile(
                documentUrl,
                extention,
                callback,
                reference);
        }

        /// <summary>
        /// Progress events pass through here as well, so the callback runs after every chunk and
        /// again at completion.
        /// </summary>
        void DownloadCompleteWrap(object sender, DownloadEventArgs args)
        {
            args.Callback(this.IntentDocumentDownload(
                sender: sender,
                args: args));
        }

        /// <summary>
        /// Returns args unchanged for null args, progress events and unknown references; only a
        /// completed event for a known reference is acted on.
        /// </summary>
        DownloadEventArgs IntentDocumentDownload(
            object sender, 
            DownloadEventArgs args)
        {
            if (args == null)
            {
                return args;
            }

            if (!args.Complete)
            {
                return args;
            }

            Guid reference = args.Refrence;
            // A second completed event for the same reference finds no entry, so the chooser opens
            // only once.
            if (_currentDocuments == null
                || !_currentDocuments.ContainsKey(reference))
            {
                return args;
            }

            IntentDocument intentDocument = _currentDocuments[reference];

            // The viewer is tried only for a download without an exception; the record is removed
            // below either way.
            if (args.Exception == null)
            using (Android.Content.Intent intent = new Android.Content.Intent())
            {
                //Open file with user selected app
                intent.SetAction(Android.Content.Intent.ActionView);
                intent.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(args.FilePath)), intentDocument.MimeType);
                try
                {
                    //Start an activity if possible
                    global::Xamarin.Forms.Forms.Context.StartActivity(
                        Android.Content.Intent.CreateChooser(
                            intent,
                            "OPEN WITH"));

                    // Set only when the chooser actually started.
                    args.HasIntented = true;
                }
                catch (Android.Content.ActivityNotFoundException)
                {
                    Android.Widget.Toast.MakeText(
                        global::Xamarin.Forms.Forms.Context,
                            "Please install an application from the app store to be able to view documents of this type.",
                            Android.Widget.ToastLength.Long)
                            .Show();
                }
            }
            _currentDocuments.Remove(reference);

            return args;
        }

        /// <summary>
        /// async void: every exception is caught inside and reported as a completed event that
        /// carries the Exception.
        /// </summary>
        private async void DownloadFile(
            string url, 
            string extention, 
            Action<DownloadEventArgs> callback, 
            Guid reference)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    // A non-success status throws here and is reported by the outer catch as a
                    // completed failure.
                    response.EnsureSuccessStatusCode();

                    IFile file = null;

                    // Files go to a download-cache folder under the public Downloads directory;
                    // OpenIfExists reuses the folder on later calls.
                    IFolder folder = await FileSystem.Current.GetFolderFromPathAsync(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).Path);
                    folder = await folder.CreateFolderAsync("download-cache", CreationCollisionOption.OpenIfExists);

                    try
                    {
                        // The name comes from the stored record; ReplaceExisting overwrites an
                        // earlier file with the same name.
                        file = await folder.CreateFileAsync(_currentDocuments[reference].StorageName, CreationCollisionOption.ReplaceExisting);
                    }
                    catch (Exception ex)
                    {
                        // File is still null here, so the failure event carries only the folder
                        // and the exception.
                        this.OnDownloadEvent(
                            sender: this,
                            args: new DownloadEventArgs
                            {
                                Refrence = reference,
                                File = file,
                                FileFolder = folder,
                                Exception = ex,
                                Complete = true,
                                Callback = callback
                            });
                        return;
                    }

                    using (Stream contentStream = await response.Content.ReadAsStreamAsync(),
                        fs = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                    {
                        double totalRead = 0;
                        long totalReads = 0;
                        byte[] buffer = new byte[4096];
                        bool isMoreToRead = true;

                        do
                        {
                            // A read returns at most 4096 bytes, and 0 marks the end of the body.
                            int read = await contentStream.ReadAsync(buffer, 0, buffer.Length);
                            if (read == 0)
                            {
                                isMoreToRead = false;
                            }
                            else
                            {
                                await fs.WriteAsync(buffer, 0, read);
                                totalRead += read;
                                totalReads += 1;

                                // If every read fills the buffer, a 10,000-byte body gives three
                                // progress events (4096, 4096, 1808 bytes) and then the completed
                                // event below.
                                this.OnDownloadEvent(
                                    sender: this,
                                    args: new DownloadEventArgs
                                    {
                                        Refrence = reference,
                                        Complete = false,
                                        FilePath = file.Path,
                                        File = file,
                                        FileFolder = folder,
                                        Callback = callback
                                    });
                            }

                        } while (isMoreToRead);

                        // This event carries the FilePath that IntentDocumentDownload opens.
                        this.OnDownloadEvent(
                            sender: this,
                            args: new DownloadEventArgs
                            {
                                Refrence = reference,
                                Complete = true,
                                FilePath = file.Path,
                                Callback = callback,
                                File = file,
                                FileFolder = folder
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the request or the stream land here with no file or path.
                this.OnDownloadEvent(
                    sender: this,
                    args: new DownloadEventArgs
                    {
                        Refrence = reference,
                        Exception = ex,
                        Complete = true,
                        Callback = callback
                    });
            }
        }

        private void OnDownloadEvent(
            object sender,
            DownloadEventArgs args)
        {
            // Does nothing when no handler is attached.
            FileDownload?.Invoke(sender, args);
        }
    }
}
