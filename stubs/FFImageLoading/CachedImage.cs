// Stand-in for FFImageLoading.Forms: the CachedImage element with the members the app and its renderers use.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    /// <summary>
    /// Holds only Source, Aspect, the two downsample sizes and the fade flag as bindable
    /// properties. FFImageLoading's CachedImage has many more, such as loading and error
    /// placeholders and cache settings, which this stub lacks.
    /// </summary>
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage), null);
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);
        public static readonly BindableProperty DownsampleWidthProperty = BindableProperty.Create(nameof(DownsampleWidth), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty DownsampleHeightProperty = BindableProperty.Create(nameof(DownsampleHeight), typeof(double), typeof(CachedImage), 0d);
        public static readonly BindableProperty FadeAnimationEnabledProperty = BindableProperty.Create(nameof(FadeAnimationEnabled), typeof(bool), typeof(CachedImage), true);

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
        public Aspect Aspect { get { return (Aspect)GetValue(AspectProperty); } set { SetValue(AspectProperty, value); } }
        public double DownsampleWidth { get { return (double)GetValue(DownsampleWidthProperty); } set { SetValue(DownsampleWidthProperty, value); } }
        public double DownsampleHeight { get { return (double)GetValue(DownsampleHeightProperty); } set { SetValue(DownsampleHeightProperty, value); } }
        public bool FadeAnimationEnabled { get { return (bool)GetValue(FadeAnimationEnabledProperty); } set { SetValue(FadeAnimationEnabledProperty, value); } }

        /// <summary>Raised by ReloadImage; the platform renderer loads Source again.</summary>
        public event EventHandler ReloadImageRequested;

        public void ReloadImage()
        {
            ReloadImageRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
