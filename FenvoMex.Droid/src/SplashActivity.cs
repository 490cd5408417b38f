/*
 * Launcher activity that starts MainActivity and finishes at once, and NoHistory keeps it off the
 * back stack.
 */
using Android.App;
using Android.OS;

namespace FenvoMex.Droid
{
   [Activity( Label = "MIRIVO Systems", Icon = "@drawable/icon", MainLauncher = true, NoHistory = true )]
   public class SplashActivity : Activity
   {
      protected override void OnCreate(Bundle bundle)
      {
         base.OnCreate(bundle);
         StartActivity(typeof(MainActivity));
         Finish();
      }
   }
}
