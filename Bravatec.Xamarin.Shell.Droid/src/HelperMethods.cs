/*
 * Adds shell start-up helpers to the Droid helpers: Register creates a SlideOverKit handler, and
 * ClassOptions returns the menu's data-manager options, or null if reading them throws.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Bravatec.Xamarin.Forms.Menu;
using SlideOverKit.Droid;

namespace Bravatec.Xamarin.Shell.Droid
{
    using Menu = Bravatec.Xamarin.Forms.Menu.Menu;

    public class HelperMethods : global::Bravatec.Xamarin.Droid.HelperMethods
    {
        public static void Register()
        {
            new SlideOverKitDroidHandler();
        }

        public static Options ClassOptions()
        {
            try
            {
                // Menu is the alias for Bravatec.Xamarin.Forms.Menu.Menu, and any exception on
                // this read ends up as the null below.
                return Menu.DataManager.Options;
            }
            catch
            {
            }

            return null;
        }
    }
}
