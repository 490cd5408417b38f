// Device stand-in for Android.Views members: View, ViewGroup, GravityFlags, LayerType.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80 }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public class View : Java.Lang.Object
    {
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public Color? BackgroundColor { get; private set; }
        public ViewStates Visibility { get; set; }
        public string ContentDescription { get; set; }

        /// <summary>
        /// Nothing raises this event here, whereas on Android a long press does.
        /// </summary>
        public event EventHandler<LongClickEventArgs> LongClick;

        public virtual void SetBackgroundColor(Color color) => BackgroundColor = color;
        /// <summary>
        /// Ignored here; Android sets the view's layer type.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint paint) { }
        public void Layout(int l, int t, int r, int b) { Width = r - l; Height = b - t; }

        /// <summary>
        /// Calls only OnDraw and then DispatchDraw; Android's Draw also paints the background and
        /// foreground.
        /// </summary>
        public void Draw(Canvas canvas) { OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }

        /// <summary>What the device's text screen shows for this native control.</summary>
        public virtual string DescribeForScreen() => GetType().Name + (BackgroundColor is Color c ? " bg=" + c : "");
        /// <summary>Tappable inner items (links, groups, children) the device's text screen lists.</summary>
        public virtual IList<(string text, Action tap)> ScreenItems() => Array.Empty<(string, Action)>();
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => children[index];
        public virtual void AddView(View child) => children.Add(child);

        protected override void DispatchDraw(Canvas canvas)
        {
            foreach (var child in children) DrawChild(canvas, child, 0);
        }
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime)
        {
            child.Draw(canvas);
            return false;
        }
    }
}
