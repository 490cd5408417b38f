/*
 * Drives the app through its screens and reads the text on the screen to check the course
 * categories, the course lists, course launches, sleep and resume, and network changes. Some tests
 * change DataManager's lists or users directly, then go back and reopen the page, so the page is
 * drawn again from the changed data. Calls the app makes to the server are checked by polling its
 * activity log for up to five seconds. Each test quits the phone at the end.
 */
using System;
using System.Linq;
using System.Threading;
using Bravatec.Xamarin.Forms;
using Xamarin.Forms;
using Xunit;
using static FenvoMex.Tests.TestDevice;

namespace FenvoMex.Tests
{
    /// <summary>Categories, the course list, the launch, sleep/resume and network changes.</summary>
    public class CoursesTests
    {
        /// <summary>
        /// Waits for "Total Courses" so that the category list is drawn before the category is
        /// tapped. The caller must quit the returned phone.
        /// </summary>
        static Android.StandIn.Phone OpenCategory(string user, string password, string category)
        {
            var phone = LogIn(user, password);
            phone.Tap(phone.Find("Courses"));
            // The screen text is passed as the failure message, so a failed wait shows what was on
            // the screen.
            Assert.True(phone.WaitFor("Total Courses"), phone.Screen());
            phone.Tap(phone.Find(category));
            return phone;
        }

        [Fact]
        public void CategoriesShowTotalsPercentagesAndCompletedCounts()
        {
            var phone = LogIn();
            phone.Tap(phone.Find("Courses"));
            Assert.True(phone.WaitFor("Roxie Cluster"), phone.Screen());
            var screen = phone.Screen();
            // Each category's assertions are limited to the text between its own title and the
            // next title, which only works if the three appear in this order.
            int ecl = screen.IndexOf("ECL Development"), thor = screen.IndexOf("Data Refinery"), roxie = screen.IndexOf("Data Delivery");
            Assert.True(ecl < thor && thor < roxie, screen);
            Assert.Contains("3 Total Courses", screen.Substring(ecl, thor - ecl));
            // With three courses and one complete, 1/3 is shown as 33%.
            Assert.Contains("33%", screen.Substring(ecl, thor - ecl));
            Assert.Contains("1 Complete", screen.Substring(ecl, thor - ecl));
            Assert.Contains("2 Total Courses", screen.Substring(roxie));
            // With two courses, 50% means one of them counts as complete.
            Assert.Contains("50%", screen.Substring(roxie));
            Assert.DoesNotContain("No Courses", screen);

            var dataManager = (FenvoMex.DataManager)Bravatec.Xamarin.Forms.Menu.Menu.DataManager;
            // Setting the config entry that starts with "3-" to name only product 401 drops Data
            // Delivery to one course. The page reads that value only when it is reopened, so the
            // test goes back and taps Courses again.
            dataManager.l_GenericConfig.Single(c => c.Value.StartsWith("3-")).Value = "3-401";
            phone.Back();
            phone.Tap(phone.Find("Courses"));
            Assert.True(phone.WaitFor("Roxie Cluster"), phone.Screen());
            screen = phone.Screen();
            Assert.Contains("1 Total Courses", screen.Substring(screen.IndexOf("Data Delivery")));
            phone.Quit();
        }

        [Fact]
        public void CategoryAfterAnIncompleteOneGivesNoticeElseOpensItsCourses()
        {
            var phone = OpenCategory("demo", "demo123", "Data Refinery");
            // For the demo user, the previous category is not complete, so a notice appears
            // instead of the course list. Closing it leaves the category list open for the next
            // tap.
            Assert.True(phone.WaitFor("Please complete the ECL category before progressing onto this one."), phone.Screen());
            phone.Answer("Close");
            phone.Tap(phone.Find("ECL Development"));
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());
            phone.Quit();

            // The "done" user has finished ECL, so Data Refinery opens straight to its courses.
            phone = OpenCategory("done", "done123", "Data Refinery");
            Assert.True(phone.WaitFor("Thor Job Scheduling"), phone.Screen());
            phone.Quit();
        }

        [Fact]
        public void CourseListShowsCoursesInOrderSavesRowsAndSearchFilters()
        {
            var phone = OpenCategory("demo", "demo123", "ECL Development");
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());
            var screen = phone.Screen();
            int a = screen.IndexOf("ECL Introduction"), b = screen.IndexOf("ECL Records and Datasets"), c = screen.IndexOf("ECL Functions and Modules");
            Assert.True(a < b && b < c, screen);
            // Each course's button follows its status: Pass, then Resume, then Start.
            Assert.Contains("Pass", screen.Substring(a, b - a));
            Assert.Contains("Resume", screen.Substring(b, c - b));
            Assert.Contains("Start", screen.Substring(c));
            // Opening the list stores product 202 as "Part Complete" under user 101, which the
            // test expects for the demo login.
            Assert.Contains(new VideoDataAccess().GetValidProducts(), p => p.ProductID == 202 && p.CourseStatus == "Part Complete" && p.MultiUserId == 101);

            phone.Type(phone.Find("Search"), "Records");
            screen = phone.Screen();
            Assert.Contains("ECL Records and Datasets", screen);
            Assert.DoesNotContain("ECL Introduction", screen);
            // The search text is sent to the activity log in the background, so the log is polled
            // for up to five seconds.
            Assert.True(SpinWait.SpinUntil(() => Get("http://learning-console.example/5console/activity").Contains("Courses - Search Text Changed - Records"), 5000));

            var dataManager = (FenvoMex.DataManager)Bravatec.Xamarin.Forms.Menu.Menu.DataManager;
            // The list must still draw after every product is marked Complete.
            dataManager.l_ValidProducts.ForEach(p => p.CurrentStatus = "Complete");
            phone.Back();
            phone.Tap(phone.Find("ECL Development"));
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());

            dataManager.MultiUser = null;
            // The list must also draw when the single user replaces the multi-user.
            dataManager.SingleUser = new Bravatec.Xamarin.Forms.Single { SingleId = 1 };
            phone.Back();
            phone.Tap(phone.Find("ECL Development"));
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());
            phone.Quit();
        }

        [Fact]
        public void LaunchChecksTheConnectionOpensTheCourseAndLeavingOrBackRefreshesTheList()
        {
            // A new account has no progress yet, so the first "Start" found belongs to the first
            // course.
            var phone = OpenCategory(NewUser(), "secret1", "ECL Development");
            Assert.True(phone.WaitFor("ECL Functions and Modules"), phone.Screen());

            phone.Network("none");
            phone.Tap(phone.Find("Start"));
            Assert.True(phone.WaitFor("You must have an internet connection to use this app"), phone.Screen());
            phone.Answer("OK");

            phone.Network("cellular");
            phone.Tap(phone.Find("Start"));
            Assert.True(phone.WaitFor("We recommend courses are taken on a WiFi connection"), phone.Screen());
            // Cancelling the WiFi warning keeps the list on the screen and does not open the
            // course.
            phone.Answer("Cancel");
            Assert.DoesNotContain("Back to courses", phone.Screen());

            phone.Network("wifi");
            phone.Tap(phone.Find("Start"));
            Assert.True(phone.WaitFor("Back to courses"), phone.Screen());
            // Start launched the first course, product 201.
            Assert.Contains("productId=201", phone.Screen());
            phone.Tap(phone.Find("Back to courses"));
            // Leaving the course redraws the list, and the first course now reads Resume.
            Assert.True(phone.WaitFor("ECL Introduction\"\n[1] Grid Resume"), phone.Screen());

            // The first course no longer shows Start, so this tap opens the second course, 202.
            // The hardware Back below refreshes the list in the same way.
            phone.Tap(phone.Find("Start"));
            Assert.True(phone.WaitFor("productId=202"), phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("ECL Records and Datasets\"\n[2] Grid Resume"), phone.Screen());
            phone.Quit();
        }

        [Fact]
        public void CourseWithNeitherHtml5NorScormIsNotYetAvailable()
        {
            var phone = OpenCategory("done", "done123", "Data Refinery");
            Assert.True(phone.WaitFor("Thor Job Scheduling"), phone.Screen());
            var screen = phone.Screen();
            var start = phone.Find("Start");
            phone.Tap(start);
            Assert.True(phone.WaitFor("This course is not yet available on this platform."), phone.Screen());
            phone.Answer("OK");
            // The failed attempt is still logged with its product id, 303.
            Assert.True(SpinWait.SpinUntil(() => Get("http://learning-console.example/5console/activity").Contains("Attempted Launch ProductId:303"), 5000));
            phone.Quit();
        }

        [Fact]
        public void SleepClearsThePushKeysAndResumeHandlesAPushedId()
        {
            var phone = LogIn();
            var settings = DependencyService.Get<ISettingsManager>();
            settings.Save("BravatecMobileConsolePushNewsIdToLaunch", "77");
            phone.Sleep();
            // Going to sleep empties the pushed news id.
            Assert.Equal("", settings.Load("BravatecMobileConsolePushNewsIdToLaunch"));

            settings.Save("BravatecMobileConsolePushMessageIdToLaunch", "42");
            phone.Resume();
            Assert.Equal("", settings.Load("BravatecMobileConsolePushMessageIdToLaunch"));
            // On resume, the pushed message id is cleared from settings and 42 reaches the
            // activity log.
            Assert.True(SpinWait.SpinUntil(() => Get("http://learning-console.example/5console/activity").Contains("42"), 5000));
            phone.Quit();
        }

        [Fact]
        public void NetworkChangeRaisesTheStatusChange()
        {
            var phone = LogIn();
            var dataManager = (FenvoMex.DataManager)Bravatec.Xamarin.Forms.Menu.Menu.DataManager;
            string status = null;
            // The handler may run on another thread, so the status is polled rather than checked
            // at once.
            dataManager.NetworkManager.NetworkStatusChange += (s, e) => status = e.NewStatus;
            phone.Network("cellular");
            Assert.True(SpinWait.SpinUntil(() => status == "cellular", 5000));
            phone.Network("none");
            Assert.True(SpinWait.SpinUntil(() => status == "no connection", 5000));
            phone.Quit();
        }
    }
}
