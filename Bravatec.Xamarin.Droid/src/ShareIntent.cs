/*
 * Shares a remote image: it downloads the image from the given URL, inserts it into the device's
 * MediaStore, and opens an Android share chooser for the resulting content URI. A static flag
 * drops calls made while a share is still running.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Widget;
using Android.Provider;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using FFImageLoading;

using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(Bravatec.Xamarin.Droid.ShareIntent))]
namespace Bravatec.Xamarin.Droid
{
    public class ShareIntent : IShareable
    {
        /// <summary>
        /// Shared by all instances: 1 while a share is running, 0 otherwise.
        /// </summary>
        static int _isSharing = 0;

        public void OpenShareIntent(string textToShare)
        {
            // Exchange sets 1 and returns the old value; a non-zero result means a share is
            // already running, so this call is ignored.
            if(Interlocked.Exchange(ref _isSharing, value: 1) != 0)
            {
                return;
            }

            try
            {
                // The download is synchronous and blocks the calling thread until it finishes.
                var image = DownloadImage(textToShare);
                // Title and description are random Guids; a null result means the insert failed,
                // and the finally block still clears the flag.
                string url = Android.Provider.MediaStore.Images.Media.InsertImage(Android.App.Application.Context.ContentResolver, image, System.Guid.NewGuid().ToString(), System.Guid.NewGuid().ToString());
                if(url == null) return;

                var uri = Android.Net.Uri.Parse(url);
                var shareIntent = new Intent(Intent.ActionSend);
                // The JPEG type is declared whatever format the downloaded image had.
                shareIntent.SetType("image/jpeg");
                shareIntent.PutExtra(Intent.ExtraStream, (IParcelable)uri);
                global::Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(shareIntent, "Choose an App"));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: \n\n" + ex);
            }
            finally
            {
                // Reset in finally so that an exception or an early return doesn't block later
                // shares.
                Interlocked.Exchange(ref _isSharing, value: 0);
            }
        }

        public static Bitmap DownloadImage(string url)
        {
            Bitmap imageBitmap = null;
            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                // An empty response leaves the bitmap null.
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }
    }
}
