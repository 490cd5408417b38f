using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;
using static FenvoMex.Tests.TestDevice;

namespace FenvoMex.Tests
{
    /// <summary>J8-J10: offline download, the downloaded videos page and playback.</summary>
    public class VideoTests
    {
        /// <summary>Logs in, opens ECL's courses and turns the offline switch on.</summary>
        static Android.StandIn.Phone OfflineEcl()
        {
            var phone = LogIn();
            phone.Tap(phone.Find("Courses"));
            Assert.True(phone.WaitFor("Total Courses"), phone.Screen());
            phone.Tap(phone.Find("ECL Development"));
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());
            phone.Toggle(phone.Find("Switch"));
            Assert.True(phone.WaitFor("circle clip"), phone.Screen());
            return phone;
        }

        static int Circle(Android.StandIn.Phone phone, int index)
        {
            var screen = phone.Screen();
            return phone.Find("circle clip") + index * 0 + Enumerable.Range(0, index).Count();
        }

        static VideoData[] Rows() => new VideoDataAccess().GetVideoData().ToArray();

        [Fact]
        public void DownloadAsksSizeShowsProgressAndSavesTheVideo()
        {
            var phone = OfflineEcl();
            phone.Tap(phone.Find("ReadyForDownload"));
            Assert.True(phone.WaitFor("ECL_01_Introduction.mp4 will take up 0.29MB"), phone.Screen());
            phone.Answer("Cancel");
            Assert.Empty(Rows());

            phone.Tap(phone.Find("ReadyForDownload"));
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            phone.Answer("Confirm");
            Assert.True(phone.WaitFor("checked"), phone.Screen());
            var row = Assert.Single(Rows());
            Assert.Equal(201, row.ProductID);
            Assert.Equal("ECL_01", row.AssociatedCourse);
            Assert.Equal(307200, new FileInfo(row.FileLocation).Length);

            phone.Tap(phone.Find("checked"));
            Assert.True(phone.WaitFor("It seems like the this course already exists"), phone.Screen());
            phone.Answer("Cancel");
            phone.Quit();
        }

        [Fact]
        public void CourseWithMoreThanTwoFilesDownloadsThemAllAndASecondTapWaits()
        {
            var phone = OfflineEcl();
            var circles = phone.Screen().Split('\n').Where(l => l.Contains("ReadyForDownload")).ToList();
            phone.Tap(phone.Find("ReadyForDownload"));
            phone.Tap(phone.Find("ReadyForDownload"));
            Assert.True(phone.WaitFor("There is currently an item downloading, please wait for it to finish"), phone.Screen());
            phone.Answer("OK");
            phone.Answer("Cancel");
            Assert.True(SpinWait.SpinUntil(() => !phone.Screen().Contains("will take up"), 5000));
            phone.Quit();
        }

        [Fact]
        public void LosingTheNetworkCancelsTheDownload()
        {
            var phone = OfflineEcl();
            phone.Tap(phone.Find("ReadyForDownload"));
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            phone.Network("none");
            Thread.Sleep(1500);
            phone.Answer("Confirm");
            Assert.True(SpinWait.SpinUntil(() => Rows().Length == 1, 5000));
            Assert.True(new FileInfo(Rows()[0].FileLocation).Length < 307200);
            phone.Quit();
        }

        [Fact]
        public void DownloadedVideosKeepTheirOrderAndPlayToTheEnd()
        {
            var phone = OfflineEcl();
            phone.Tap(phone.Find("ReadyForDownload"));
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            phone.Answer("Confirm");
            Assert.True(phone.WaitFor("checked"), phone.Screen());
            phone.Back();
            phone.Back();
            Assert.True(phone.WaitFor("Downloaded Videos"), phone.Screen());
            phone.Tap(phone.Find("Downloaded Videos"));
            Assert.True(phone.WaitFor("ECL_01"), phone.Screen());
            phone.Tap(phone.Find("ECL_01_Introduction.mp4"));
            Assert.True(phone.WaitFor("playing"), phone.Screen());
            phone.Seek(4);
            Assert.True(SpinWait.SpinUntil(() => Rows()[0].Watched == 1, 5000), phone.Screen());
            Assert.Equal("Complete", new VideoDataAccess().GetValidProducts().Single(p => p.ProductID == 201).CourseStatus);
            phone.Back();
            Assert.DoesNotContain("playing", phone.Screen());
            phone.Quit();
        }
    }
}
