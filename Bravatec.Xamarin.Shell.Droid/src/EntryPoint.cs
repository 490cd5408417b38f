/*
 * Base activity that, on create, registers helpers, crash metrics and push notifications, and that
 * forwards permission results to the permissions plugin. OnActivityResult turns a picked image or
 * video into bytes for whichever MediaPicker is assigned. An image is decoded at a reduced size,
 * scaled to at most 700 pixels high, rotated by its EXIF orientation and stored as JPEG bytes. A
 * video file is read whole, along with its extension. Each successful path ends with
 * OnItemSelected, which hands the data to the picker's listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Gcm.Client;
using Bravatec.Xamarin.Forms.Menu;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Environment = System.Environment;
using IO = System.IO;
using Android;
using Net = Android.Net;
using Bravatec.Xamarin.Forms;

namespace Bravatec.Xamarin.Shell.Droid
{
    public class BRAVATECActivity : FormsApplicationActivity
    {
        /// <summary>
        /// Callers assign one of these before starting a pick. The image field is checked first, so
        /// while it is set any result with a URI is treated as an image.
        /// </summary>
        public MediaPicker MediaPickerNonVideo;
        public MediaPicker MediaPickerVideo;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base call runs first, then helpers, crash metrics and push registration.
            // RegisterWithGCM reads Constants.SenderID, so that value must be set before this
            // activity is created.
            base.OnCreate(savedInstanceState);
            HelperMethods.Register();
            HelperMethods.RegisterHockeyAppMetrics(this.Application);
            RegisterWithGCM();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The crash manager is registered again on every resume, not only on create.
            HelperMethods.RegisterHockeyAppCrashManager();

        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            // Passes every permission result to the plugin so that its pending permission requests
            // can complete.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any other request code, or a pick that did not return Ok, is ignored.
            if (requestCode != 1 || resultCode != Result.Ok)
                return;

            Net.Uri uri = data.Data;

            if (this.MediaPickerNonVideo != null && uri != null)
            {
                string path = this.GetPathToImage(uri);

                Android.Graphics.BitmapFactory.Options options = new Android.Graphics.BitmapFactory.Options();
                // The first decode fills only options.OutWidth and OutHeight without allocating
                // pixels, so the sample size can be chosen before the real decode.
                options.InJustDecodeBounds = true;

                Android.Graphics.BitmapFactory.DecodeFile(path, options);
                options.InSampleSize = calculateInSampleSize(options, 500, 500);
                options.InJustDecodeBounds = false;

                // Decodes again with InJustDecodeBounds cleared and the chosen sample size,
                // returning null when the file cannot be decoded.
                Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeFile(path, options);

                if (bitmap == null)
                {
                    // The error dialog is shown on the UI thread, and the method returns without
                    // calling OnItemSelected, so the picker receives no data.
                    this.RunOnUiThread(() =>
                    {
                        Android.App.AlertDialog.Builder dialog = new Android.App.AlertDialog.Builder(this);
                        dialog.SetTitle("Error");
                        dialog.SetMessage("There was an error whie selecting that image.\nPlease try selecting the image again from another source or choose another image.");
                        dialog.SetCancelable(false);
                        dialog.SetNeutralButton("Close", (e, w) =>
                        {
                            return;
                        });
                        dialog.Show();
                    });


                    return;
                }

                Android.Media.ExifInterface exif = new Android.Media.ExifInterface(path);

                Android.Graphics.Matrix matrix = new Android.Graphics.Matrix();
                // A missing orientation tag reads as 0, the Undefined value, which leaves the
                // matrix unrotated.
                Android.Media.Orientation orientation = (Android.Media.Orientation)exif.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, 0);

                // Flips, transpose and transverse leave the matrix as identity; 180 and 270 rotate
                // by those angles. The default branch, reached by Rotate90 and any unlisted value,
                // rotates 90 degrees.
                switch (orientation)
                {
                    case Android.Media.Orientation.Normal:
                        break;
                    case Android.Media.Orientation.Undefined:
                        break;
                    case Android.Media.Orientation.FlipHorizontal:
                        break;
                    case Android.Media.Orientation.FlipVertical:
                        break;
                    case Android.Media.Orientation.Transverse:
                        break;
                    case Android.Media.Orientation.Transpose:
                        break;
                    case Android.Media.Orientation.Rotate180:
                        matrix.PreRotate(180f);
                        break;
                    case Android.Media.Orientation.Rotate270:
                        matrix.PreRotate(270f);
                        break;
                    default:
                        matrix.PreRotate(90f);
                        break;
                }

                System.IO.MemoryStream stream = new System.IO.MemoryStream();

                //==== Resize image if height greater than the maximum height ====
                if (bitmap.Height > 700)
                {
                    // Both sides are scaled by the same factor: a 1000x750 bitmap gives propH of
                    // about 0.933 and becomes 933x700.
                    double propH = 700 / Convert.ToDouble(bitmap.Height);
                    Android.Graphics.Bitmap decodedBitmap = bitmap;
                    bitmap = Android.Graphics.Bitmap.CreateScaledBitmap(bitmap, Convert.ToInt32(Convert.ToDouble(bitmap.Width) * propH), Convert.ToInt32(Convert.ToDouble(bitmap.Height) * propH), false);
                    // The unscaled bitmap is recycled at once to free its native memory; bitmap
                    // now refers to the scaled copy.
                    decodedBitmap.Recycle();
                }

                //=== rotate and save bitmap ===
                Android.Graphics.Bitmap rotatedBitmap = Android.Graphics.Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);

                // Writes JPEG at quality 100. Both bitmaps are recycled only after compression has
                // written into the stream.
                rotatedBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, stream);
                bitmap.Recycle();
                rotatedBitmap.Recycle();

                // The bytes and extension are stored before OnItemSelected fires, so its handlers
                // see the new data.
                this.MediaPickerNonVideo.ImageBytes = stream.ToArray();
                this.MediaPickerNonVideo.FileExtension = ".jpg";
                this.MediaPickerNonVideo.OnItemSelected(EventArgs.Empty);
            }
            else if (this.MediaPickerVideo != null)
            {
                Android.Database.ICursor  cursor = null;
                IO.Stream inStream = null;
                // Reached when no image picker is assigned or the result carries no URI.
                Net.Uri videoUri = Net.Uri.Parse(data.Data.ToString());
                cursor = this.ContentResolver.Query(videoUri, null, null, null, null);

                if (cursor != null && cursor.MoveToNext())
                {
                    // The file path comes from the MediaStore data column. A missing column (-1)
                    // or a blank value closes the cursor and returns without notifying the picker.
                    int iFilePath = cursor.GetColumnIndex(Android.Provider.MediaStore.IMediaColumns.Data);
                    string filePath = null;

                    if (iFilePath != -1)
                        filePath = cursor.GetString(iFilePath);

                    if (string.IsNullOrWhiteSpace(filePath))
                    {
                        cursor.Close();
                        return;
                    }

                    using (inStream = this.ContentResolver.OpenInputStream(Net.Uri.Parse("file://" + filePath)))
                    {
                        using (IO.MemoryStream stream = new IO.MemoryStream())
                        {
                            inStream.CopyTo(stream);

                            // The extension runs from the last dot to the end and includes the
                            // dot: clip.mov gives .mov. A path with no dot falls back to .mp4.
                            if (filePath.Contains("."))
                                this.MediaPickerVideo.FileExtension = filePath.Substring(filePath.LastIndexOf("."));
                            else
                                this.MediaPickerVideo.FileExtension = ".mp4";

                            this.MediaPickerVideo.VideoBytes = stream.ToArray();
                            this.MediaPickerVideo.OnItemSelected(EventArgs.Empty);
                        }
                    }
                }
                // Closes the cursor on the paths that reach here, including a query that returned
                // no rows.
                cursor?.Close();
            }
        }

        /// <summary>
        /// Queries the URI for the one image data column and reads it from the first row. Returns
        /// null when the query gives no cursor.
        /// </summary>
        private string GetPathToImage(Net.Uri uri)
        {
            string path = null;
            string[] projection = { MediaStore.Images.Media.InterfaceConsts.Data };
            using (Android.Database.ICursor cursor = this.ManagedQuery(uri, projection, null, null, null))
            {
                if (cursor != null)
                {
                    int columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
                    cursor.MoveToFirst();
                    path = cursor.GetString(columnIndex);
                }
            }
            return path;
        }

        /// <summary>
        /// Doubles the sample size while both half dimensions divided by it still reach the
        /// request. For a 2000x1500 image at 500x500 the halves are 1000x750: 1 passes, then 2
        /// fails because 375 &lt; 500, so 2 is returned and the image decodes at about 1000x750. An
        /// image already within the request keeps 1.
        /// </summary>
        public static int calculateInSampleSize(
    Android.Graphics.BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            int height = options.OutHeight;
            int width = options.OutWidth;
            int inSampleSize = 1;

            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = height / 2;
                int halfWidth = width / 2;

                // Choose the largest power of two that keeps both half dimensions
                // larger than or equal to the requested height and width.
                while ((halfHeight / inSampleSize) >= reqHeight && (halfWidth / inSampleSize) >= reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            return inSampleSize;
        }

        /// <summary>
        /// The device and manifest checks run before registration. Any exception from the three
        /// calls is caught and ignored, so OnCreate still finishes when push setup fails.
        /// </summary>
        void RegisterWithGCM()
        {
            // Check to ensure everything's setup right
            try
            {
                GcmClient.CheckDevice(this);
                GcmClient.CheckManifest(this);

                // Register for push notifications
                GcmClient.Register(this, Constants.SenderID);
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// These values are set at run time. Only SenderID is read in this code, by RegisterWithGCM.
    /// </summary>
    public static class Constants
    {
        public static string SenderID { get; set; } // Enter your Google SenderID
        public static string ConnectionString { get; set; }  // Enter your Azure ConnectionString
        public static string NotificationHubPath { get; set; } // Enter your Azure PushNotificationHubPath
    }

}
