/*
 * Drives a native VideoView from a MediaView element and shows the element's message text on top
 * while it loads. The playback field works as a generation number: starting, completing and
 * disposing all raise it. The once-a-second progress timer started in OnPrepared stops as soon as
 * the number differs from the value it captured, so at most one timer keeps reporting for the
 * current video.
 */
using System;
using System.ComponentModel;
using Android.Media;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FenvoMex.Cs_Folder.XamarinForms;
using FenvoMex.Droid;

[assembly: ExportRenderer(typeof(MediaView), typeof(MediaViewRenderer))]
namespace FenvoMex.Droid
{
    /// <summary>
    /// Plays MediaView.Url (a local file) in a VideoView and reports position and duration in seconds
    /// once a second and, exactly, at the end. MediaView.Message shows while loading or on error.
    /// </summary>
    public class MediaViewRenderer : ViewRenderer<MediaView, VideoView>
    {
        /// <summary>
        /// Overlay added as a child of the renderer, next to the video view.
        /// </summary>
        TextView message;
        /// <summary>
        /// Generation counter that the timer closures compare against; see Play, OnCompletion and
        /// Dispose.
        /// </summary>
        int playback;

        protected override void OnElementChanged(ElementChangedEventArgs<MediaView> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                var videoView = new VideoView(Context);
                videoView.Prepared += OnPrepared;
                videoView.Completion += OnCompletion;
                videoView.Error += OnError;
                SetNativeControl(videoView);

                message = new TextView(Context);
                AddView(message);
            }

            if (e.NewElement != null)
            {
                message.Text = e.NewElement.Message;

                // An element attached with an empty Url plays nothing until Url is set.
                if (!string.IsNullOrEmpty(e.NewElement.Url))
                    Play();
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Any change to Url restarts playback, and setting it to empty stops it.
            if (e.PropertyName == MediaView.UrlProperty.PropertyName)
                Play();
            else if (e.PropertyName == MediaView.MessageProperty.PropertyName)
                message.Text = Element.Message;
        }

        void Play()
        {
            // Raising the counter first makes any timer from the previous video return false on
            // its next tick.
            playback++;

            if (string.IsNullOrEmpty(Element.Url))
            {
                Control.StopPlayback();
                message.Visibility = ViewStates.Gone;
                return;
            }

            // The message stays visible until OnPrepared hides it, or until OnError shows it
            // again.
            message.Visibility = ViewStates.Visible;
            Control.SetVideoPath(Element.Url);
            Control.Start();
        }

        void OnPrepared(object sender, EventArgs e)
        {
            message.Visibility = ViewStates.Gone;

            // Captures the generation for this video so the timer can tell when it has gone stale.
            var current = playback;
            global::Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                // Returning false ends a Device.StartTimer loop.
                if (current != playback || Element == null)
                    return false;

                if (Control.IsPlaying)
                    Element.OnTimeChanged(Control.CurrentPosition / 1000.0, Control.Duration / 1000.0);

                return true;
            });
        }

        void OnCompletion(object sender, EventArgs e)
        {
            // Stops the progress timer, then sends one exact report at the end.
            playback++;

            var duration = Control.Duration / 1000.0;

            // VideoView gives -1 when the duration is unknown, and then no final report is sent.
            if (Element != null && duration > 0)
                Element.OnTimeChanged(duration, duration);
        }

        void OnError(object sender, MediaPlayer.ErrorEventArgs e)
        {
            message.Visibility = ViewStates.Visible;
            // Handled keeps VideoView from showing its own error dialog; the overlay message is
            // shown instead.
            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Control != null)
            {
                // Ends any running progress timer before playback stops.
                playback++;
                Control.StopPlayback();
            }

            base.Dispose(disposing);
        }
    }
}
