// The maker's platform-service contracts (settings, device, share, downloads, media picker).
using System;
using PCLStorage;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Forms
{
    /// <summary>
    /// Resolved through DependencyService. App clears push-launch keys by saving an empty string,
    /// and MIRIVOCourses compares InternetConnectionStatus against the exact texts "no connection"
    /// and "cellular".
    /// </summary>
    public interface ISettingsManager
    {
        bool Save(string filename, string text);
        string Load(string filename);
        string LoadPassword(string Username);
        bool SavePassword(string Username, string Password);
        /// <summary>"wifi", "cellular" or "no connection".</summary>
        string InternetConnectionStatus();
    }

    public interface IDevice
    {
        double GetHeight();
        double GetWidth();
        /// <summary>
        /// Nullable both ways, so a platform can report or set null as distinct from a count of 0.
        /// </summary>
        int? GetNotificationBadgeCount();
        void SetNotificationBadgeCount(int? badgeCount);
        void SaveImageSourceToDevice(ImageSource source);
        void IntentDocument(int resourceId, string documentUrl, Action<DownloadEventArgs> callback, string extention = null);
    }

    public interface IShareable
    {
        void OpenShareIntent(string textToShare);
    }

    public class DownloadEventArgs : EventArgs
    {
        public Guid Refrence { get; set; }
        public bool Complete { get; set; }
        public string FilePath { get; set; }
        public IFile File { get; set; }
        public IFolder FileFolder { get; set; }
        public Exception Exception { get; set; }
        public Action<DownloadEventArgs> Callback { get; set; }
        public bool HasIntented { get; set; }
    }

    public class IntentDocument
    {
        public Guid Reference { get; set; }
        public string MimeType { get; set; }
        public string Extention { get; set; }
        public string DocumentUrl { get; set; }
        public int ResourceId { get; set; }
        public Action<DownloadEventArgs> Callback { get; set; }
        /// <summary>
        /// Reference, then a dot, then Extention: a Guid and "pdf" give "&lt;guid&gt;.pdf". A null
        /// Extention leaves the name ending in a dot.
        /// </summary>
        public string StorageName => Reference + "." + Extention;
    }

    public class MediaPicker
    {
        public byte[] ImageBytes { get; set; }
        public byte[] VideoBytes { get; set; }
        public string FileExtension { get; set; }

        public event EventHandler ItemSelected;

        /// <summary>
        /// Raises ItemSelected with this picker as sender; with no handlers attached nothing
        /// happens.
        /// </summary>
        public void OnItemSelected(EventArgs e)
        {
            ItemSelected?.Invoke(this, e);
        }
    }
}
