/*
 * Tests offline downloading, the downloaded videos page and playback by driving the phone's
 * screens and checking the rows that VideoDataAccess stores. OfflineEcl brings a logged-in phone
 * to the ECL Development course list with the offline switch on. Circles reads the tappable
 * download circles from the screen dump, and Redraw flips the switch off and on so the circles are
 * built again. Download progress is awaited by polling the stored rows with SpinWait.SpinUntil
 * rather than by reading the screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;
using static FenvoMex.Tests.TestDevice;

namespace FenvoMex.Tests
{
    /// <summary>Offline download, the downloaded videos page and playback.</summary>
    public class VideoTests
    {
        /// <summary>Logs in, opens ECL's courses (after opening and leaving them once, when asked) and turns the offline switch on.</summary>
        static Android.StandIn.Phone OfflineEcl(bool reopened = false)
        {
            var phone = LogIn();
            phone.Tap(phone.Find("Courses"));
            Assert.True(phone.WaitFor("Total Courses"), phone.Screen());
            phone.Tap(phone.Find("ECL Development"));
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());
            // When reopened is set, the test leaves the course and enters it again, so the list is
            // built a second time before the switch is used.
            if (reopened)
            {
                phone.Back();
                phone.Tap(phone.Find("ECL Development"));
                Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());
            }
            // Turning the switch on draws the course circles. The "circle clip" text shows they
            // are on screen.
            phone.Toggle(phone.Find("Switch"));
            Assert.True(phone.WaitFor("circle clip"), phone.Screen());
            return phone;
        }

        /// <summary>The screen numbers of the course circles, in the list's order (201, 202, 203); 0 for a disabled one.</summary>
        static int[] Circles(Android.StandIn.Phone phone) => phone.Screen().Split('\n')
            .Where(l => l.Contains("ImageCircle:")).Select(l => l.StartsWith("[") ? int.Parse(l.Substring(1, l.IndexOf(']') - 1)) : 0).ToArray();

        /// <summary>
        /// Two toggles leave the switch on but rebuild the circles, so they reflect downloads
        /// finished since the last drawing.
        /// </summary>
        static void Redraw(Android.StandIn.Phone phone)
        {
            phone.Toggle(phone.Find("Switch"));
            phone.Toggle(phone.Find("Switch"));
        }

        /// <summary>
        /// A new VideoDataAccess is used on every call, so each poll reads the stored rows afresh.
        /// </summary>
        static VideoData[] Rows() => new VideoDataAccess().GetVideoData().ToArray();

        [Fact]
        public void DownloadAsksSizeSavesTheVideoAndAsksBeforeOverwriting()
        {
            var phone = OfflineEcl(reopened: true);
            // Circle 0 is the first course, ECL_01, which is product 201.
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("ECL_01_Introduction.mp4 will take up 0.29MB"), phone.Screen());
            // Cancelling the size prompt must store nothing.
            phone.Answer("Cancel");
            Assert.Empty(Rows());

            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            phone.Answer("Confirm");
            // The download runs in the background, so the test polls up to 10 seconds for its row.
            Assert.True(SpinWait.SpinUntil(() => Rows().Length == 1, 10000), phone.Screen());
            var row = Rows()[0];
            Assert.Equal(201, row.ProductID);
            Assert.Equal("ECL_01", row.AssociatedCourse);
            // The test waits until the 100% label is gone before checking the file. 307200 bytes
            // divided by 1048576 is 0.293, which the prompt showed as 0.29MB.
            Assert.True(SpinWait.SpinUntil(() => !phone.Screen().Contains("Label \"100%\""), 5000), phone.Screen());
            Assert.Equal(307200, new FileInfo(row.FileLocation).Length);

            // After the redraw, the downloaded course must ask before overwriting. Asking twice
            // shows that the prompt returns after a Cancel.
            Redraw(phone);
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("It seems like the this course already exists"), phone.Screen());
            phone.Answer("Cancel");
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("It seems like the this course already exists"), phone.Screen());
            phone.Answer("Cancel");
            phone.Quit();

            phone = LogIn("done", "done123");
            phone.Tap(phone.Find("Courses"));
            Assert.True(phone.WaitFor("Total Courses"), phone.Screen());
            phone.Tap(phone.Find("Data Refinery"));
            Assert.True(phone.WaitFor("Thor Job Scheduling"), phone.Screen());
            phone.Toggle(phone.Find("Switch"));
            Assert.True(phone.WaitFor("circle clip"), phone.Screen());
            phone.Tap(Circles(phone)[2]); // Thor Job Scheduling has no media
            // Once the third circle is enabled again (a screen number above 0), a tap on the first
            // circle must reach its size prompt, which shows the empty course left no download
            // pending.
            Assert.True(SpinWait.SpinUntil(() => Circles(phone)[2] > 0, 10000), phone.Screen());
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("THOR_01_Spraying.mp4 will take up"), phone.Screen());
            phone.Quit();
        }

        [Fact]
        public void CourseWithMoreThanTwoFilesDownloadsThemAllAndATapMeanwhileWaits()
        {
            var phone = OfflineEcl();
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            // While the first course's size prompt is open, tapping another course is refused as
            // busy. OK closes that alert, and Cancel closes the size prompt.
            phone.Tap(Circles(phone)[2]);
            Assert.True(phone.WaitFor("There is currently an item downloading, please wait for it to finish"), phone.Screen());
            phone.Answer("OK");
            phone.Answer("Cancel");

            // With nothing pending, no prompt is answered here. The test just waits for the
            // course's three rows.
            phone.Tap(Circles(phone)[2]);
            Assert.True(SpinWait.SpinUntil(() => Rows().Length == 3, 10000), phone.Screen());
            Assert.All(Rows(), r => Assert.Equal(203, r.ProductID));
            // Order keeps the course's file sequence, whatever order the downloads finish in.
            Assert.Equal(new[] { "ECL_03_Functions.mp4", "ECL_03_Modules.mp4", "ECL_03_Macros.mp4" }, Rows().OrderBy(r => r.Order).Select(r => r.VideoName));
            phone.Quit();
        }

        [Fact]
        public void LosingTheNetworkCancelsTheDownloadAndItsReturnAllowsTheNext()
        {
            var phone = OfflineEcl();
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            // The network is dropped while the prompt is open, and each 1.5 s pause gives the app
            // time to see a change. Confirming with no network must store no row.
            phone.Network("none");
            Thread.Sleep(1500);
            phone.Answer("Confirm");
            phone.Network("wifi");
            Thread.Sleep(1500);
            Assert.Empty(Rows());

            // After the network returns, a fresh download must complete in full.
            Redraw(phone);
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            phone.Answer("Confirm");
            Assert.True(SpinWait.SpinUntil(() => Rows().Length == 1, 10000), phone.Screen());
            Assert.Equal(307200, new FileInfo(Rows()[0].FileLocation).Length);
            phone.Quit();
        }

        [Fact]
        public void DownloadedVideosKeepTheirOrderAndPlayToTheEnd()
        {
            var phone = OfflineEcl();
            // The second course's two files are stored in their listed order.
            phone.Tap(Circles(phone)[1]);
            Assert.True(SpinWait.SpinUntil(() => Rows().Length == 2, 10000), phone.Screen());
            Assert.Equal(new[] { "ECL_02_Records.mp4", "ECL_02_Datasets.mp4" }, Rows().OrderBy(r => r.Order).Select(r => r.VideoName));
            Redraw(phone);
            phone.Tap(Circles(phone)[0]);
            Assert.True(phone.WaitFor("will take up"), phone.Screen());
            phone.Answer("Confirm");
            Assert.True(SpinWait.SpinUntil(() => Rows().Length == 3, 10000), phone.Screen());
            // Two Backs return to the menu.
            phone.Back();
            phone.Back();
            phone.Tap(phone.Find("Downloaded Videos"));
            Assert.True(phone.WaitFor("ECL_02"), phone.Screen());
            phone.Tap(phone.Find("ECL_02"));
            phone.Tap(phone.Find("ECL_02_Records.mp4"));
            // ECL_02 is refused while ECL_01 is not Complete.
            Assert.True(phone.WaitFor("Please complete ECL Introduction before attempting to view this course"), phone.Screen());
            phone.Answer("OK");

            phone.Tap(phone.Find("ECL_01"));
            phone.Tap(phone.Find("ECL_01_Introduction.mp4"));
            Assert.True(phone.WaitFor("playing"), phone.Screen());
            // Seeking to 4 must reach the end. The test expects that to set Watched to 1 on
            // product 201's row and mark the course Complete.
            phone.Seek(4);
            Assert.True(SpinWait.SpinUntil(() => Rows().Single(r => r.ProductID == 201).Watched == 1, 5000), phone.Screen());
            Assert.Equal("Complete", new VideoDataAccess().GetValidProducts().Single(p => p.ProductID == 201).CourseStatus);
            phone.Back();
            // Leaving the player stops playback.
            Assert.DoesNotContain("playing", phone.Screen());

            var access = new VideoDataAccess();
            // Marking every stored product Complete lifts the order rule, so ECL_02 then plays.
            foreach (var product in access.GetValidProducts().ToList())
            {
                var completed = product;
                completed.CourseStatus = "Complete";
                access.SaveValidProduct(ref completed);
            }
            // Goes back to the menu and opens the downloaded list again so that it reads the
            // updated statuses.
            phone.Back();
            phone.Tap(phone.Find("Downloaded Videos"));
            Assert.True(phone.WaitFor("ECL_02"), phone.Screen());
            phone.Tap(phone.Find("ECL_02"));
            phone.Tap(phone.Find("ECL_02_Records.mp4"));
            Assert.True(phone.WaitFor("playing"), phone.Screen());
            phone.Quit();
        }
    }
}
