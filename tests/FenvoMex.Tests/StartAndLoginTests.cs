/*
 * Drives the app through its landing, registration and log-in screens against the LearningConsole
 * process. Each test boots a phone and quits it before the next boot. Unless a data folder is
 * passed in, every boot gets a fresh one, so a saved account only carries over when the same
 * folder is reused.
 */
using System;
using Xunit;
using static FenvoMex.Tests.TestDevice;

namespace FenvoMex.Tests
{
    /// <summary>The start, registration and log-in against the console stand-in.</summary>
    public class StartAndLoginTests
    {
        [Fact]
        public void FirstStartShowsLandingAndSavedAccountStartsAtLogin()
        {
            // One folder is kept for both boots so the account saved by the log-in below is still
            // there at the second boot. Without it, the second boot would show the landing page
            // again.
            var data = NewDataFolder();
            var phone = Boot(data);
            Assert.True(phone.WaitFor("MIRIVO Systems® from ZalsaRen®"), phone.Screen());
            Assert.True(phone.Find("Register") > 0 && phone.Find("Enter") > 0, phone.Screen());
            phone.Quit();

            // A completed log-in saves the account in this folder. The next boot then opens
            // directly at Log in, shows "demo" on screen and no longer shows the landing page's
            // brand line.
            LogIn(dataFolder: data).Quit();
            phone = Boot(data);
            Assert.True(phone.WaitFor("Log in"), phone.Screen());
            Assert.DoesNotContain("ZalsaRen", phone.Screen());
            Assert.Contains("demo", phone.Screen());
        }

        [Fact]
        public void RegisterMakesAnAccountAndRefusesEmptyFieldsAndTakenNames()
        {
            var phone = Boot();
            phone.Tap(phone.Find("Register"));
            Assert.True(phone.WaitFor("First name"), phone.Screen());
            // Tapping Register on the untouched form checks the empty-field refusal before any
            // field is typed.
            phone.Tap(phone.Find("Register"));
            Assert.True(phone.WaitFor("Please fill in every field."), phone.Screen());
            phone.Answer("OK");

            // Eight hex characters from a new Guid keep the name different on every run against
            // the same console, so the first registration is not refused as taken.
            var name = "new" + Guid.NewGuid().ToString("N").Substring(0, 8);
            foreach (var (field, value) in new[] { ("User name", name), ("Password", "secret1"), ("First name", "Nia"), ("Last name", "New"), ("Email", name + "@example.com") })
                phone.Type(phone.Find(field), value);
            phone.Tap(phone.Find("Register"));
            Assert.True(phone.WaitFor("Account created"), phone.Screen());
            phone.Answer("OK");

            // Registering the same user name again with other values must be refused as taken.
            phone.Tap(phone.Find("Register"));
            foreach (var (field, value) in new[] { ("User name", name), ("Password", "x"), ("First name", "A"), ("Last name", "B"), ("Email", "c@example.com") })
                phone.Type(phone.Find(field), value);
            phone.Tap(phone.Find("Register"));
            Assert.True(phone.WaitFor("That user name is already taken"), phone.Screen());
            phone.Answer("OK");
            phone.Quit();

            // Logging in with the new name and its password shows that the console stored the
            // account.
            LogIn(name, "secret1").Quit();
        }

        [Fact]
        public void LogInRefusesWrongPasswordAndEmptyFieldThenShowsTheMenu()
        {
            var phone = Boot();
            phone.Tap(phone.Find("Enter"));
            Assert.True(phone.WaitFor("Password"), phone.Screen());
            phone.Tap(phone.Find("Log in"));
            Assert.True(phone.WaitFor("Please enter your user name and password."), phone.Screen());
            phone.Answer("OK");

            phone.Type(phone.Find("User name"), "demo");
            phone.Type(phone.Find("Password"), "wrong");
            phone.Tap(phone.Find("Log in"));
            Assert.True(phone.WaitFor("Invalid user name or password"), phone.Screen());
            phone.Answer("OK");

            // Only the password is typed again; the user name typed above is reused.
            phone.Type(phone.Find("Password"), "demo123");
            phone.Tap(phone.Find("Log in"));
            Assert.True(phone.WaitFor("Downloaded Videos"), phone.Screen());
            Assert.True(phone.Find("Courses") > 0, phone.Screen());
            // A successful log-in leaves an account saved, which is what makes a later boot on the
            // same folder start at Log in.
            Assert.True(Bravatec.Xamarin.Forms.Login.HasAccountSaved());
            phone.Quit();
        }
    }
}
