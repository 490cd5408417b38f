// Device stand-in for Android.Content, .Content.PM, .Content.Res, .Database and .Provider.MediaStore members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content
{
    /// <summary>
    /// Imitates Android content types off-device: StartActivity hands explicit intents to
    /// DeviceState and logs choosers and views, and content uris resolve only to files registered
    /// by InsertImage or to file uris, read through a one-row cursor.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";

        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        /// <summary>
        /// Only the connectivity service exists here; any other name gives null, unlike Android,
        /// which returns its system services for the other standard names.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == ConnectivityService ? new Android.Net.ConnectivityManager() : null;
        /// <summary>
        /// Broadcasts are dropped here, so a media-scan intent has no effect, unlike Android, which
        /// delivers them to receivers.
        /// </summary>
        public virtual void SendBroadcast(Intent intent) { }

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        /// <summary>
        /// Implicit intents other than chooser and view throw ActivityNotFoundException here,
        /// whereas Android resolves them against installed apps and throws only when none matches.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            if (intent.ComponentType != null)
                DeviceState.Post(() => DeviceState.Launch(intent.ComponentType, intent));
            else if (intent.Action == Intent.ActionChooser)
                DeviceState.Log($"chooser: {intent.ChooserTitle}: {intent.Target}");
            else if (intent.Action == Intent.ActionView)
                DeviceState.Log("view: " + string.Join(" ", intent.Data, intent.Type).Trim());
            else
                throw new ActivityNotFoundException();
        }
    }

    public class ActivityNotFoundException : Exception { }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ExtraStream = "android.intent.extra.STREAM";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        /// <summary>The activity class this explicit intent starts.</summary>
        public Type ComponentType { get; }
        internal string ChooserTitle;
        internal Intent Target;

        public Intent SetAction(string action) { Action = action; return this; }
        /// <summary>As on Android, setting the data clears the type and setting the type clears the data.</summary>
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser) { Target = target, ChooserTitle = title };

        public override string ToString() =>
            string.Join(" ", new object[] { Action, Data, Type }.Concat(extras.Select(e => e.Key + "=" + e.Value)).Where(s => s != null));
    }

    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>content://media/... ids handed out by MediaStore.InsertImage, to their files.</summary>
        internal static readonly List<string> MediaFiles = new List<string>();
        internal const string MediaUri = "content://media/external/images/media/";

        internal static string PathOf(Android.Net.Uri uri)
        {
            var s = uri.ToString();
            if (s.StartsWith(MediaUri) && int.TryParse(s.Substring(MediaUri.Length), out var i) && i < MediaFiles.Count) return MediaFiles[i];
            return uri.Scheme == "file" ? uri.Path : null;
        }

        /// <summary>
        /// Projection, selection and sort order are ignored; the result is a one-row cursor holding
        /// only the _data path, or null for uris this stub does not know.
        /// </summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var path = PathOf(uri);
            return path == null ? null : new Android.Database.PathCursor(path);
        }

        public System.IO.Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(PathOf(uri) ?? throw new System.IO.FileNotFoundException(uri.ToString()));
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception { public NotFoundException(string message) : base(message) { } }

        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>Finds the id's name in a loaded Resource.String class and reads that string from strings.xml.</summary>
        public string GetString(int id)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => t.Name == "String" && t.DeclaringType?.Name == "Resource"))
                {
                    var field = type.GetFields(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id);
                    var value = field == null || DeviceState.StringsXmlPath == null ? null
                        : XDocument.Load(DeviceState.StringsXmlPath).Root.Elements("string")
                            .FirstOrDefault(e => (string)e.Attribute("name") == field.Name)?.Value;
                    if (value != null) return value;
                }
            }
            throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }

    /// <summary>A one-row cursor whose "_data" column is a file's path.</summary>
    class PathCursor : Java.Lang.Object, ICursor
    {
        readonly string path;
        int position = -1;
        public PathCursor(string path) { this.path = path; }
        public bool MoveToFirst() { position = 0; return true; }
        public bool MoveToNext() => ++position == 0;
        public int GetColumnIndex(string columnName) => columnName == Android.Provider.MediaStore.IMediaColumns.Data ? 0 : -1;
        public int GetColumnIndexOrThrow(string columnName) =>
            GetColumnIndex(columnName) == 0 ? 0 : throw new ArgumentException("column '" + columnName + "' does not exist");
        public string GetString(int columnIndex) => position == 0 && columnIndex == 0 ? path : null;
        public void Close() => position = -1;
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public interface IMediaColumns { const string Data = "_data"; }

        public static class Images
        {
            public static class Media
            {
                public static class InterfaceConsts { public const string Data = "_data"; }

                /// <summary>Saves the bitmap as a JPEG in DCIM and returns its content uri.</summary>
                public static string InsertImage(Android.Content.ContentResolver cr, Android.Graphics.Bitmap source, string title, string description)
                {
                    if (source == null) return null;
                    var path = System.IO.Path.Combine(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDcim).Path, title + ".jpg");
                    using (var file = System.IO.File.Create(path))
                        source.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 90, file);
                    lock (Android.Content.ContentResolver.MediaFiles)
                    {
                        Android.Content.ContentResolver.MediaFiles.Add(path);
                        return Android.Content.ContentResolver.MediaUri + (Android.Content.ContentResolver.MediaFiles.Count - 1);
                    }
                }
            }
        }
    }
}
