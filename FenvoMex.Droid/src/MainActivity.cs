/*
 * Android activity that stores push-notification settings on shared constants when constructed,
 * then on creation initializes Xamarin.Forms, maps and cached images, registers the shell helpers
 * and loads the Forms app.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Bravatec.Xamarin.Forms;

namespace FenvoMex.Droid
{
   /// <summary>
   /// Orientation and screen-size changes don't recreate the activity, so rotating doesn't rerun
   /// OnCreate.
   /// </summary>
   [Activity( Label = "MIRIVO Systems", Icon = "@drawable/icon", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize )]
   public class MainActivity : Bravatec.Xamarin.Shell.Droid.BRAVATECActivity
   {
      /// <summary>
      /// Assigned in the constructor so the values exist before OnCreate runs the registration.
      /// </summary>
      public MainActivity()
      {
         Bravatec.Xamarin.Shell.Droid.Constants.SenderID = "<sender-id>";
         Bravatec.Xamarin.Shell.Droid.Constants.ConnectionString = "Endpoint=sb://notify-ns.servicebus.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<shared-access-key>";
         Bravatec.Xamarin.Shell.Droid.Constants.NotificationHubPath = "notifyhub";
      }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
         ActionBar.SetIcon( Android.Resource.Color.Transparent );

			// Forms must be initialized before LoadApplication creates the Forms App.
			global::Xamarin.Forms.Forms.Init(this, bundle);

			// 3rd party

			global::Xamarin.FormsMaps.Init(this, bundle);
			FFImageLoading.Forms.Droid.CachedImageRenderer.Init();

         // BRAVATEC init
         Bravatec.Xamarin.Shell.Droid.HelperMethods.Register();

			LoadApplication(new App());
		}
	}
}
