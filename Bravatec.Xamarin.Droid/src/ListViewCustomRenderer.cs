/*
 * Replaces the renderer for every Forms ListView in the app. It gives rows a transparent selector
 * and cache color hint, so tapped rows show no highlight and scrolling shows no solid background.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Bravatec.Xamarin.Droid;

[assembly: ExportRenderer(typeof(ListView), typeof(ListViewCustomRenderer))]
namespace Bravatec.Xamarin.Droid
{
    public class ListViewCustomRenderer : global::Xamarin.Forms.Platform.Android.ListViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            if(Control != null)
            {
                // The transparent color resource id serves as the selector drawable.
                Control.SetSelector(Android.Resource.Color.Transparent);
                Control.CacheColorHint = Color.Transparent.ToAndroid();
            }
        }
    }
}
