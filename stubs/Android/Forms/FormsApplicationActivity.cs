// Stand-in for Xamarin.Forms.Platform.Android.FormsApplicationActivity: hosts the Forms Application and forwards pause/resume.
using Android.App;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        Xamarin.Forms.Application _application;
        bool _paused;

        /// <summary>
        /// Unlike Xamarin.Forms, no platform or content view is created here for the main page.
        /// </summary>
        public void LoadApplication(Xamarin.Forms.Application application)
        {
            _application = application;
            Xamarin.Forms.Application.Current = application;
            application.SendStart();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void OnPause()
        {
            base.OnPause();
            _paused = true;
            _application?.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_paused) _application?.SendResume();
            _paused = false;
        }
    }
}
