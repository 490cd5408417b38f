// Device stand-in for Android.Widget members: Toast, TextView, EditText, ImageView, layouts, ListView, ExpandableListView, VideoView.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;
        bool madeWithText;
        public Toast(Context context) { }
        /// <summary>As on Android, only a toast made by MakeText has a text view to set.</summary>
        public void SetText(string s) => text = madeWithText ? s : throw new InvalidOperationException("This Toast was not created with Toast.makeText()");
        /// <summary>
        /// Show only writes the text to the device log. Nothing appears on screen, and the
        /// ToastLength given to MakeText is ignored, unlike Android, which shows the toast for a
        /// short or long time.
        /// </summary>
        public void Show() => DeviceState.Log("toast: " + text);
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { text = text, madeWithText = true };
    }

    public class TextView : View
    {
        Color? textColor, hintColor;
        public TextView(Context context) : base(context) { }
        public string Text { get; set; }
        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        public float LineSpacingExtra { get; private set; }
        public float LineSpacingMultiplier { get; private set; } = 1f;
        public void SetTextColor(Color color) => textColor = color;
        public void SetHintTextColor(Color color) => hintColor = color;
        public void SetLineSpacing(float add, float mult) { LineSpacingExtra = add; LineSpacingMultiplier = mult; }

        /// <summary>The text, then what is set: colours, hint, gravity, line spacing.</summary>
        public override string DescribeForScreen()
        {
            var set = new[]
            {
                textColor is Color t ? "text " + t : null,
                Hint != null || hintColor != null ? $"hint \"{Hint}\" {hintColor}".TrimEnd() : null,
                BackgroundColor is Color b ? "bg " + b : null,
                Gravity != GravityFlags.NoGravity ? "gravity " + Gravity : null,
                LineSpacingExtra != 0 || LineSpacingMultiplier != 1 ? $"line spacing +{LineSpacingExtra} x{LineSpacingMultiplier}" : null,
            }.Where(s => s != null);
            return Text + (set.Any() ? " (" + string.Join(", ", set) + ")" : "");
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        Bitmap bitmap;
        public ImageView(Context context) : base(context) { }
        public void SetImageBitmap(Bitmap bm) => bitmap = bm;
        public override string DescribeForScreen() => bitmap == null ? "image (none)" : $"image {bitmap.Width}x{bitmap.Height}";
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
    }

    public class ListView : ViewGroup
    {
        int selector;
        public ListView(Context context) : base(context) { }
        public Color CacheColorHint { get; set; }
        /// <summary>
        /// Only the id is kept, and the device screen only tells whether it is the transparent
        /// colour; Android draws it as the list's selector.
        /// </summary>
        public void SetSelector(int resID) => selector = resID;
        public override string DescribeForScreen() =>
            "list" + (selector == Android.Resource.Color.Transparent ? " selector=transparent" : "") + " cacheColorHint=" + CacheColorHint;
    }

    public interface IExpandableListAdapter
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        long GetChildId(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public class ExpandableListView : ListView
    {
        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View v, int groupPosition, int childPosition, long id)
            { Handled = handled; Parent = parent; ClickedView = v; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View v, int groupPosition, long id)
            { Handled = handled; Parent = parent; ClickedView = v; GroupPosition = groupPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }

        IExpandableListAdapter adapter;
        readonly HashSet<int> expanded = new HashSet<int>();

        public ExpandableListView(Context context) : base(context) { }
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupClickEventArgs> GroupClick;

        public void SetAdapter(IExpandableListAdapter adapter) => this.adapter = adapter;
        public bool ExpandGroup(int groupPos) => expanded.Add(groupPos);
        public bool CollapseGroup(int groupPos) => expanded.Remove(groupPos);
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);

        static string TextOf(View v) =>
            v is TextView t ? t.Text : v is ImageView && v.ContentDescription != null ? "(" + v.ContentDescription + ")" : v is ViewGroup g ? string.Join(" ", Enumerable.Range(0, g.ChildCount).Select(i => TextOf(g.GetChildAt(i))).Where(s => !string.IsNullOrEmpty(s))) : null;

        public override string DescribeForScreen() => $"expandable list, {adapter?.GroupCount ?? 0} groups" + (BackgroundColor is Color b ? " bg=" + b : "");

        /// <summary>Groups (tap: GroupClick, else expand/collapse) and the children of expanded groups (tap: ChildClick).</summary>
        public override IList<(string text, Action tap)> ScreenItems()
        {
            var items = new List<(string, Action)>();
            for (int g = 0; adapter != null && g < adapter.GroupCount; g++)
            {
                int group = g;
                var view = adapter.GetGroupView(g, IsGroupExpanded(g), null, this);
                items.Add(((IsGroupExpanded(g) ? "[-] " : "[+] ") + TextOf(view), () =>
                {
                    var e = new GroupClickEventArgs(GroupClick != null, this, view, group, adapter.GetGroupId(group));
                    GroupClick?.Invoke(this, e);
                    if (!e.Handled && !CollapseGroup(group)) ExpandGroup(group);
                }));
                if (!IsGroupExpanded(g)) continue;
                for (int c = 0; c < adapter.GetChildrenCount(g); c++)
                {
                    int child = c;
                    var childView = adapter.GetChildView(g, c, c == adapter.GetChildrenCount(g) - 1, null, this);
                    items.Add(("    " + TextOf(childView), () =>
                        ChildClick?.Invoke(this, new ChildClickEventArgs(ChildClick != null, this, childView, group, child, adapter.GetChildId(group, child)))));
                }
            }
            return items;
        }
    }

    /// <summary>Plays a file: duration from its MP4 'mvhd' box, position following the clock, Completion at the end.</summary>
    public class VideoView : View
    {
        static readonly List<VideoView> loaded = new List<VideoView>();
        string path;
        int duration = -1, basePosition;
        DateTime? playingSince;
        Timer endTimer;

        public VideoView(Context context) : base(context) { }
        public event EventHandler Prepared;
        public event EventHandler Completion;
        public event EventHandler<Android.Media.MediaPlayer.ErrorEventArgs> Error;

        public int Duration => duration;
        public bool IsPlaying => playingSince != null;
        /// <summary>
        /// Position comes from the wall clock rather than a decoded stream as on Android. It is the
        /// time since Start added to the last paused or sought position, clamped to 0..Duration.
        /// For example, a start at 2000 ms read 1.5 s later gives 3500.
        /// </summary>
        public int CurrentPosition => Math.Max(0, Math.Min(duration, basePosition + (int)(playingSince is DateTime t ? (DateTime.UtcNow - t).TotalMilliseconds : 0)));

        public void SetVideoPath(string path)
        {
            StopPlayback();
            this.path = path;
            // No frame is decoded; only the MP4 'mvhd' duration is read. A file that lacks that
            // box, or is not MP4, raises Error and then, unless the error is handled, Completion.
            // Android's VideoView can play several other formats.
            var ms = File.Exists(path) ? Mp4DurationMs(path) : -1;
            DeviceState.Post(() =>
            {
                if (this.path != path) return;
                if (ms < 0)
                {
                    var e = new Android.Media.MediaPlayer.ErrorEventArgs(false, null, Android.Media.MediaError.Unknown, -1004);
                    Error?.Invoke(this, e);
                    if (!e.Handled) Completion?.Invoke(this, EventArgs.Empty);
                    return;
                }
                duration = ms;
                lock (loaded) loaded.Add(this);
                Prepared?.Invoke(this, EventArgs.Empty);
                if (IsPlaying) ScheduleEnd();
            });
        }

        public void Start()
        {
            if (path == null || IsPlaying) return;
            if (duration >= 0 && basePosition >= duration) basePosition = 0;
            playingSince = DateTime.UtcNow;
            if (duration >= 0) ScheduleEnd();
        }

        public void Pause()
        {
            basePosition = CurrentPosition;
            playingSince = null;
            endTimer?.Dispose();
        }

        public void StopPlayback()
        {
            Pause();
            path = null;
            duration = -1;
            basePosition = 0;
            lock (loaded) loaded.Remove(this);
        }

        public void SeekTo(int msec)
        {
            basePosition = Math.Max(0, Math.Min(duration, msec));
            if (IsPlaying) { playingSince = DateTime.UtcNow; ScheduleEnd(); }
        }

        /// <summary>The device's "seek SECONDS": moves every loaded video there (call on the main thread).</summary>
        public static void DeviceSeek(double seconds)
        {
            VideoView[] views;
            lock (loaded) views = loaded.ToArray();
            foreach (var v in views) v.SeekTo((int)(seconds * 1000));
        }

        void ScheduleEnd()
        {
            endTimer?.Dispose();
            endTimer = new Timer(_ => DeviceState.RunOnUi(() =>
            {
                if (!IsPlaying || CurrentPosition < duration) return;
                basePosition = duration;
                playingSince = null;
                Completion?.Invoke(this, EventArgs.Empty);
            }), null, Math.Max(0, duration - basePosition), Timeout.Infinite);
        }

        public override string DescribeForScreen() => path == null ? "video (none)"
            : $"video {System.IO.Path.GetFileName(path)} {CurrentPosition / 1000.0:0.0}/{Math.Max(0, duration) / 1000.0:0.0} s {(IsPlaying ? "playing" : "paused")}";

        /// <summary>Duration in ms from the 'mvhd' box (version 0 or 1) inside 'moov', or -1.</summary>
        static int Mp4DurationMs(string file)
        {
            using (var f = File.OpenRead(file))
            {
                long Read(int bytes) { long v = 0; for (int i = 0; i < bytes; i++) v = v << 8 | (uint)Math.Max(0, f.ReadByte()); return v; }
                long end = f.Length;
                while (f.Position + 8 <= end)
                {
                    long start = f.Position, size = Read(4);
                    var type = new string(new[] { (char)f.ReadByte(), (char)f.ReadByte(), (char)f.ReadByte(), (char)f.ReadByte() });
                    if (size == 1) size = Read(8);
                    else if (size == 0) size = end - start;
                    if (type == "moov") { end = start + size; continue; }
                    if (type == "mvhd")
                    {
                        int version = f.ReadByte();
                        f.Seek(3 + (version == 1 ? 16 : 8), SeekOrigin.Current);
                        long timescale = Read(4), units = Read(version == 1 ? 8 : 4);
                        return timescale == 0 ? -1 : (int)(units * 1000 / timescale);
                    }
                    if (size < 8) break;
                    f.Position = start + size;
                }
            }
            return -1;
        }
    }
}
