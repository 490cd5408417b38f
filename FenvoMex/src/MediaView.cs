// MediaView: the video element that the app head's renderer (FenvoMex.Droid) plays.
using System;
using Xamarin.Forms;

namespace FenvoMex.Cs_Folder.XamarinForms
{
    public class MediaView : View
    {
        /// <summary>The file to play; null or empty stops playback.</summary>
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(MediaView), null);
        /// <summary>Shown while the video loads or when it cannot play.</summary>
        public static readonly BindableProperty MessageProperty = BindableProperty.Create(nameof(Message), typeof(string), typeof(MediaView), null);

        public string Url { get { return (string)GetValue(UrlProperty); } set { SetValue(UrlProperty, value); } }
        public string Message { get { return (string)GetValue(MessageProperty); } set { SetValue(MessageProperty, value); } }

        public event EventHandler<TimeChangedArgs> TimeChanged;

        /// <summary>The renderer reports the playback position and the duration, in seconds.</summary>
        public void OnTimeChanged(double currentTime, double duration)
        {
            TimeChanged?.Invoke(this, new TimeChangedArgs { CurrentTime = currentTime, Duration = duration });
        }
    }
}
