// Device stand-in for Android.App members: Activity, Application, ActionBar, AlertDialog, ActivityAttribute.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Imitates Android.App types off-device: activity callbacks run only through DeviceState's
    /// Perform calls, and dialogs are written to DeviceState's screen log.
    /// </summary>
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public Application Application => (Application)Application.Context;
        public ActionBar ActionBar { get; } = new ActionBar();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void Finish() => IsFinishing = true;
        public void RunOnUiThread(Action action) => DeviceState.RunOnUi(action);
        public Android.Database.ICursor ManagedQuery(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    public class ActionBar : Java.Lang.Object
    {
        public int Icon { get; private set; }
        public void SetIcon(int resId) => Icon = resId;
    }

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class AlertDialog : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            string title, message, button;
            public Builder(Context context) { }
            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetCancelable(bool cancelable) => this;
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { button = text; return this; }
            /// <summary>
            /// Unlike Android, which displays the dialog and calls the handler when its button is
            /// tapped, this only logs the title, message and button text; the handler is dropped.
            /// </summary>
            public AlertDialog Show()
            {
                DeviceState.Log($"dialog: {title}: {message} [{button}]");
                return new AlertDialog();
            }
        }
    }
}
