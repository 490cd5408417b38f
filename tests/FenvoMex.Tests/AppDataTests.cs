/*
 * Checks the app's local video and product store, then several helpers: opening a storage folder,
 * the download queue order, list-selection events, and DataManager's size query and file download.
 * The first test follows one VideoDataAccess instance through placeholder rows, inserts, updates,
 * saves under an unknown id, per-user sync lookups and deletes. The second test also uses a server
 * that never answers to show that neither download call holds up its caller. Both tests boot the
 * device first and quit it at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static FenvoMex.Tests.TestDevice;

namespace FenvoMex.Tests
{
    /// <summary>The app's local data and its public helpers, on the booted device.</summary>
    public class AppDataTests
    {
        /// <summary>
        /// Builds a row for course ECL_01 and product 201 with user 7 unless another id is given,
        /// so the sync lookups below can compare user 7 with user 8.
        /// </summary>
        static VideoData Video(string name, int multiUserId = 7) => new VideoData { VideoName = name, AssociatedCourse = "ECL_01", FileLocation = "/videos/" + name, MultiUserId = multiUserId, ProductID = 201, Order = 1 };

        [Fact]
        public void VideoDataAccessKeepsPlaceholdersInMemoryAndFollowsItsSaveAndDeleteRules()
        {
            var phone = Boot();
            var access = new VideoDataAccess();
            // A fresh instance holds one placeholder row in each list, yet both getters below
            // return nothing, so the getters leave those placeholders out.
            Assert.Equal("Empty Row IGNORE", Assert.Single(access.CoursesVP).Title);
            Assert.Equal("9999", Assert.Single(access.LOrder).Order);
            Assert.Single(access.VidData);
            Assert.Empty(access.GetValidProducts());
            Assert.Empty(access.GetVideoData());

            var first = Video("a.mp4");
            var second = Video("b.mp4");
            access.SaveVideoData(ref first);
            access.SaveVideoData(ref second);
            Assert.NotEqual(first.Id, second.Id);
            second.Watched = 1;
            // Saving a row whose Id is already stored updates that row in place rather than adding
            // a second one.
            access.SaveVideoData(ref second);
            Assert.Equal(1, access.GetVideoData(second.Id).Watched);
            var unknown = Video("c.mp4");
            unknown.Id = 999;
            // An Id that no row has is not inserted on save, so GetVideoData(999) stays null.
            access.SaveVideoData(ref unknown);
            Assert.Null(access.GetVideoData(999));
            // Only the second row is marked watched, so it alone is ready for user 7, and user 8
            // has no rows at all.
            Assert.Equal(second.Id, Assert.Single(access.LookForReadyToSyncItems(7)).Id);
            Assert.Empty(access.LookForReadyToSyncItems(8));

            var product = new ValidProductsSQ { Id = 201, ProductID = 201, Title = "ECL Introduction", CourseStatus = "Incomplete", MultiUserId = 7 };
            access.SaveValidProduct(ref product);
            product.CourseStatus = "Complete";
            // Saving the same product twice leaves one row that carries the latest status.
            access.SaveValidProduct(ref product);
            Assert.Equal("Complete", Assert.Single(access.GetValidProducts()).CourseStatus);

            access.DeleteVideoData(ref first);
            Assert.Null(access.GetVideoData(first.Id));
            var placeholder = access.VidData.First();
            // The in-memory placeholder can be deleted like any stored row, which leaves VidData
            // empty.
            access.DeleteVideoData(ref placeholder);
            Assert.Empty(access.VidData);
            access.DeleteAllValidProducts();
            Assert.Empty(access.GetValidProducts());
            // A new instance reads back no product with a real ProductID, so the delete reached
            // storage.
            Assert.Empty(new VideoDataAccess().GetValidProducts().Where(p => p.ProductID != 0));
            phone.Quit();
        }

        [Fact]
        public async Task HelpersOpenFoldersQueueJobsNotifySelectionAndDownload()
        {
            var phone = Boot();
            var folder = await LocalStorageOptions.NavigateToFolder("MIRIVOVideos");
            // A second call returns the same path, so an existing folder is opened and not created
            // again under a new name.
            Assert.Equal(folder.Path, (await LocalStorageOptions.NavigateToFolder("MIRIVOVideos")).Path);
            Assert.True(Directory.Exists(folder.Path));

            var queue = new DownloadQueue();
            queue.JobQueue.Enqueue(new DownloadJob { Id = 1 });
            queue.JobQueue.Enqueue(new DownloadJob { Id = 2 });
            Assert.Equal(1, queue.JobQueue.Dequeue().Id);

            var list = new ExtendedListView();
            // Raising the event with no handler attached must not throw.
            list.NotifyItemSelected("nobody listens");
            object selected = null;
            list.ItemSelected += (s, e) => selected = e.SelectedItem;
            list.NotifyItemSelected("ECL_01");
            Assert.Equal("ECL_01", selected);

            var dataManager = new DataManager("", new Settings(), null, null);
            const string url = "http://media.example/5console/course/AzureMedia.ashx?fn=5001_ECL_01_Introduction.mp4&ams=true";
            // The served file is 307200 bytes, and 307200 / 1048576 = 0.293, which is shown as
            // "0.29MB".
            Assert.Equal("0.29MB", await dataManager.GetDownloadSize(url));
            var percentages = new List<double>();
            dataManager.DownloadEvent += (s, e) => { if (!e.DownloadCancelled) percentages.Add(e.CurrentPercentage); };
            // The folder's path is joined to the given name to place the download.
            var path = await dataManager.DownloadFileAsync(folder, url, "ECL_01_Introduction.mp4", new CancellationTokenSource());
            Assert.Equal(307200, new FileInfo(path).Length);
            // The final event is left out of both checks. The one before it must report 100, and
            // every earlier percentage must be no lower than the one before it.
            Assert.Equal(100, percentages[percentages.Count - 2]);
            Assert.Equal(percentages.Take(percentages.Count - 1).OrderBy(p => p), percentages.Take(percentages.Count - 1));
            // A file id the server does not know (9999 in place of 5001) raises
            // HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => dataManager.GetDownloadSize(url.Replace("5001", "9999")));

            // The calls inside the task are not awaited. The task must end within 2000 ms, so each
            // method has to return before the silent server answers.
            using (var silent = new SilentServer())
                Assert.True(Task.Run(() =>
                {
                    dataManager.GetDownloadSize(silent.Url + "a.mp4");
                    dataManager.DownloadFileAsync(folder, silent.Url + "a.mp4", "a.mp4", new CancellationTokenSource());
                }).Wait(2000), "asking for the size or the file holds up the caller");
            phone.Quit();
        }
    }
}
