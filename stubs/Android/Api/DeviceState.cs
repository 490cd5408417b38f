// Device stand-in for the phone's state that the Android members read: network, data folder, strings.xml, screen log, main thread, activities.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android
{
    public static class DeviceState
    {
        /// <summary>"wifi", "cellular" or "none"; ConnectivityManager answers from it.</summary>
        public static string NetworkState { get; set; } = "wifi";

        /// <summary>Path of Resources/values/strings.xml; Resources.GetString reads it.</summary>
        public static string StringsXmlPath { get; set; }

        static string dataFolder;
        /// <summary>The phone's data folder: Personal is its "personal" subfolder (HOME and XDG_DOCUMENTS_DIR, which
        /// .NET reads for SpecialFolder.Personal), external storage its "sdcard".</summary>
        public static string DataFolder
        {
            get => dataFolder;
            set
            {
                dataFolder = System.IO.Path.GetFullPath(value);
                var personal = System.IO.Path.Combine(dataFolder, "personal");
                System.IO.Directory.CreateDirectory(personal);
                System.Environment.SetEnvironmentVariable("HOME", personal);
                System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", personal);
                foreach (var d in new[] { "", Android.OS.Environment.DirectoryDcim, Android.OS.Environment.DirectoryDownloads })
                    System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataFolder, "sdcard", d));
            }
        }

        /// <summary>Lines the device shows on its screen (toasts, choosers, dialogs).</summary>
        public static List<string> ScreenLog { get; } = new List<string>();
        public static event Action<string> Logged;
        public static void Log(string line)
        {
            lock (ScreenLog) ScreenLog.Add(line);
            Logged?.Invoke(line);
        }

        /// <summary>Set by the device: runs an action on its main thread.</summary>
        public static Action<Action> RunOnUi { get; set; } = a => a();
        /// <summary>Queues an action for the main thread (after the caller returns).</summary>
        public static void Post(Action a) => Task.Run(() => RunOnUi(a));

        /// <summary>The activity in front (last started).</summary>
        public static Activity CurrentActivity { get; private set; }

        /// <summary>Creates the activity and runs OnCreate and OnResume (call on the main thread).</summary>
        public static Activity Launch(Type activityType, Intent intent = null)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.Intent = intent ?? new Intent(activity, activityType);
            CurrentActivity = activity;
            activity.PerformCreate(null);
            activity.PerformResume();
            return activity;
        }

        public static void Pause() => CurrentActivity?.PerformPause();
        public static void Resume() => CurrentActivity?.PerformResume();
        public static void ActivityResult(int requestCode, Result resultCode, Intent data) => CurrentActivity?.PerformActivityResult(requestCode, resultCode, data);
    }
}
