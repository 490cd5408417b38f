/*
 * Plays videos by handing them to an external player through a chooser intent, given either a
 * local path or a URI string. Files under the app's personal folder are found by name anywhere in
 * its subfolders. The .mp4 list is rescanned on each read unless a list has been assigned.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Xamarin.Forms;

[assembly: Dependency(typeof(FenvoMex.Droid.VideoManager))]
namespace FenvoMex.Droid
{
   public class VideoManager : IVideoManager
   {
      VideoData videoData;
      List<string> localVideoLocations;

      public void VideoClick(string name)
      {
         VideoClickSpecificTime(name, null);
      }

      public void VideoClickLocal(string name)
      {
         // Only the file name of the argument is searched for, and the first match in any
         // subfolder is played.
         VideoClick(SearchLocalDirForFile(name));
      }

      public void VideoClickSpecificTime(string name, string time)
      {
         var intent = new Intent(Intent.ActionView);
         // A path to an existing file is sent as a file URI; anything else is parsed as a URI
         // string.
         intent.SetDataAndType(File.Exists(name) ? Android.Net.Uri.FromFile(new Java.IO.File(name)) : Android.Net.Uri.Parse(name), "video/*");
         if (!string.IsNullOrWhiteSpace(time))
            intent.PutExtra("position", (int)(double.Parse(time) * 1000));
         global::Xamarin.Forms.Forms.Context.StartActivity(Intent.CreateChooser(intent, "Play video"));
      }

      public void SetData(VideoData data)
      {
         videoData = data;
      }

      public string SearchLocalDirForFile(string File)
      {
         // Returns null when no file with that name exists under the folder.
         return Directory.EnumerateFiles(GetLocalStorageDir(), Path.GetFileName(File), SearchOption.AllDirectories).FirstOrDefault();
      }

      public string GetLocalStorageDir()
      {
         return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
      }

      public List<string> LocalVideoLocations
      {
         // While no list has been assigned, every read walks the whole folder tree again, and the
         // result is not stored.
         get { return localVideoLocations ?? Directory.EnumerateFiles(GetLocalStorageDir(), "*.mp4", SearchOption.AllDirectories).ToList(); }
         set { localVideoLocations = value; }
      }
   }
}
