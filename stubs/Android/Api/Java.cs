// Device stand-in for the Java members: Java.Lang.Object and Java.IO.File.
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        /// <summary>
        /// Always zero; on Android this is the JNI reference.
        /// </summary>
        public System.IntPtr Handle => System.IntPtr.Zero;
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public override string ToString() => Path;
    }
}
