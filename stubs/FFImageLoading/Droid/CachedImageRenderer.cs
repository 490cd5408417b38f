// Stand-in for FFImageLoading.Forms.Droid: the Android renderer of CachedImage, loading its Source into an ImageView.
using System.ComponentModel;
using Android.Widget;
using FFImageLoading.Forms;
using FFImageLoading.Forms.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CachedImage), typeof(CachedImageRenderer))]
namespace FFImageLoading.Forms.Droid
{
    public class CachedImageRenderer : ViewRenderer<CachedImage, ImageView>
    {
        public static void Init() { }

        protected override void OnElementChanged(ElementChangedEventArgs<CachedImage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null) e.OldElement.ReloadImageRequested -= OnReload;
            if (e.NewElement == null) return;
            if (Control == null) SetNativeControl(new ImageView(Context));
            e.NewElement.ReloadImageRequested += OnReload;
            Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == CachedImage.SourceProperty.PropertyName) Load();
        }

        void OnReload(object sender, System.EventArgs e) => Load();

        /// <summary>
        /// Loads Source through the Xamarin.Forms image handlers, without FFImageLoading's caching,
        /// downsampling or fade, and ignores Aspect. A failed load is swallowed and leaves the view
        /// unchanged.
        /// </summary>
        async void Load()
        {
            var source = Element.Source;
            IImageSourceHandler handler = source is FileImageSource ? new FileImageSourceHandler()
                : source is UriImageSource ? new ImageLoaderSourceHandler()
                : source is StreamImageSource ? (IImageSourceHandler)new StreamImagesourceHandler() : null;
            if (handler == null) return;
            try
            {
                var bitmap = await handler.LoadImageAsync(source, Context);
                if (source == Element?.Source) Control.SetImageBitmap(bitmap);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
