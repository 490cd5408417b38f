/*
 * Android helpers shared by the app: converting a Forms colour to an Android colour, choosing a
 * power-of-two sample size for decoding large bitmaps, and turning on HockeyApp crash and metrics
 * reporting. Both HockeyApp registrations read the app id through GetHockeyAppId. When the string
 * resource is missing or blank they return without registering, so the app then runs with no
 * reporting.
 */
using System;
using System.Text;

using Android.Content;
using Android.App;
using Android.Webkit;
using Android.OS;
using Android.Graphics;
using Android.Content.Res;

using Xamarin.Forms;

using HockeyApp.Android;
using HockeyApp.Android.Metrics;

using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Droid;

namespace Bravatec.Xamarin.Droid
{
    public class HelperMethods
    {
        #region Color
        public static Android.Graphics.Color GetAndroidColorFromXamarinColor(global::Xamarin.Forms.Color Input)
        {
            // Forms channels are doubles from 0 to 1 and are scaled to 0–255, then rounded to even
            // at midpoints: R 0.5 gives 127.5, which rounds to 128. Alpha is not carried over, so
            // the result is opaque.
            int r = int.Parse(System.Math.Round(Input.R * 255, 0).ToString());
            int g = int.Parse(System.Math.Round(Input.G * 255, 0).ToString());
            int b = int.Parse(System.Math.Round(Input.B * 255, 0).ToString());
            return new Android.Graphics.Color(r, g, b);
        }
        #endregion

        /// <summary>
        /// Reads OutHeight and OutWidth, which BitmapFactory fills in during a decode, so pass the
        /// options from a decode that has set them.
        /// </summary>
        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            float width = options.OutWidth;
            double inSampleSize = 1D;

            // An image already within both bounds keeps a sample size of 1.
            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = (int)(height / 2);
                int halfWidth = (int)(width / 2);

                // Calculate a inSampleSize that is a power of 2 - the decoder will use a value that is a power of two anyway.
                while ((halfHeight / inSampleSize) > reqHeight && (halfWidth / inSampleSize) > reqWidth)
                {
                    // Doubling stops once either half-side divided by the factor is no longer
                    // above the request. A 2000×1000 image asked for at 300×300 has halves 1000
                    // and 500; at factor 2 the width half is 250, so the result is 2 and the image
                    // decodes at 1000×500.
                    inSampleSize *= 2;
                }
            }

            return (int)inSampleSize;
        }

        #region HockeyApp
        /// <summary>
        /// Any exception from the resource lookup is swallowed and turned into null.
        /// </summary>
        public static string GetHockeyAppId()
        {
            try
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.HockeyAppId);
            }
            catch
            {
                return null;
            }
        }

        public static void RegisterHockeyAppCrashManager()
        {
            var HockeyAppId = GetHockeyAppId();
            if (string.IsNullOrWhiteSpace(HockeyAppId))
            {
                return;
            }
            // Registers against the application context, not an activity.
            CrashManager.Register(Android.App.Application.Context, HockeyAppId);
        }

        public static void RegisterHockeyAppMetrics(Android.App.Application application)
        {
            var HockeyAppId = GetHockeyAppId();
            if (string.IsNullOrWhiteSpace(HockeyAppId))
            {
                return;
            }
            
            MetricsManager.Register(application, HockeyAppId);
        }
        #endregion
    }
}
