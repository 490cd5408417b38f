// Stand-in for Xamarin.Forms.Platform.Android's image source handlers: decode through Android BitmapFactory.
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;

namespace Xamarin.Forms.Platform.Android
{
    public interface IImageSourceHandler : IRegisterable
    {
        Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken));
    }

    public sealed class FileImageSourceHandler : IImageSourceHandler
    {
        public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken))
        {
            var file = (imagesource as FileImageSource)?.File;
            // A path that is not an existing file gives null in this stub, while Xamarin.Forms
            // also looks for an Android drawable resource of that name.
            return Task.FromResult(file != null && File.Exists(file) ? BitmapFactory.DecodeFile(file) : null);
        }
    }

    public sealed class StreamImagesourceHandler : IImageSourceHandler
    {
        public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken)) =>
            imagesource is IStreamImageSource source ? Decode(source.GetStreamAsync(cancelationToken)) : Task.FromResult<Bitmap>(null);

        internal static async Task<Bitmap> Decode(Task<Stream> streamTask)
        {
            using (var stream = await streamTask.ConfigureAwait(false))
            {
                if (stream == null) return null;
                var memory = new MemoryStream();
                await stream.CopyToAsync(memory).ConfigureAwait(false);
                var bytes = memory.ToArray();
                return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            }
        }
    }

    public sealed class ImageLoaderSourceHandler : IImageSourceHandler
    {
        public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken)) =>
            imagesource is UriImageSource source ? StreamImagesourceHandler.Decode(source.GetStreamAsync(cancelationToken)) : Task.FromResult<Bitmap>(null);
    }
}
