// The maker's shell pages: account registration and the course viewer.
using System;
using System.Collections.Generic;
using System.Linq;
using Bravatec.Xamarin.Forms;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Shell
{
    /// <summary>Makes a new console account (RegisterUser) and goes back on success.</summary>
    public class RegistrationPage : ContentPage
    {
        /// <summary>
        /// The entries are built once and shared with the click handler. The handler checks them,
        /// sends RegisterUser through a DataAccess on the console root, and reports back on the
        /// main thread.
        /// </summary>
        public RegistrationPage(Options options)
        {
            Title = "Register";
            BackgroundColor = options.PageBackground;

            // A local factory, so all five entries share the option colours and height; only the
            // password entry masks its text.
            Entry NewEntry(string placeholder, bool isPassword = false) => new Entry { Placeholder = placeholder, IsPassword = isPassword, TextColor = options.DarkText, PlaceholderColor = options.PlaceholderTextColour, HeightRequest = options.LoginEntryHeight };
            var e_UserName = NewEntry("User name");
            var e_Password = NewEntry("Password", true);
            var e_FirstName = NewEntry("First name");
            var e_LastName = NewEntry("Last name");
            var e_Email = NewEntry("Email");
            var entries = new[] { e_UserName, e_Password, e_FirstName, e_LastName, e_Email };

            var btn_Register = new Button { Text = "Register", BackgroundColor = options.LoginButtonBackground, TextColor = Color.White };
            btn_Register.Clicked += (sender, e) =>
            {
                // Whitespace-only text counts as empty, so nothing is sent until each of the five
                // fields has content.
                if (entries.Any(entry => string.IsNullOrWhiteSpace(entry.Text)))
                {
                    DisplayAlert("Register", "Please fill in every field.", "OK");
                    return;
                }

                // The button stays disabled while the request is out, so a second tap cannot send
                // a duplicate; both outcomes below turn it back on.
                btn_Register.IsEnabled = false;
                var dataAccess = new DataAccess(options.ConsoleRootUrl);
                // User name, names and email are trimmed, but the password is sent exactly as
                // typed, spaces included.
                dataAccess.GetData("RegisterUser", new List<Param>
                {
                    new Param("UserName", e_UserName.Text.Trim()),
                    new Param("Password", e_Password.Text),
                    new Param("FirstName", e_FirstName.Text.Trim()),
                    new Param("LastName", e_LastName.Text.Trim()),
                    new Param("Email", e_Email.Text.Trim())
                }, result =>
                {
                    Exception fault = null;
                    // The list is discarded. Any exception GetList throws is kept as the failure,
                    // and its Message is shown to the user.
                    try { dataAccess.GetList<object>(result); } catch (Exception ex) { fault = ex; }
                    // UI work happens inside BeginInvokeOnMainThread, since the result callback is
                    // not assumed to run on the UI thread.
                    global::Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        btn_Register.IsEnabled = true;
                        if (fault != null)
                        {
                            await DisplayAlert("Register", fault.Message, "OK");
                            return;
                        }
                        await DisplayAlert("Register", "Account created", "OK");
                        // The fields, the password among them, are emptied before going back to
                        // the previous page.
                        foreach (var entry in entries) entry.Text = "";
                        await Navigation.PopAsync();
                    });
                });
            };

            var layout = new StackLayout { Padding = 20, Spacing = 10 };
            foreach (var entry in entries) layout.Children.Add(entry);
            layout.Children.Add(btn_Register);
            Content = new ScrollView { Content = layout };
        }
    }

    /// <summary>Shows a course's launch page; the page's link back to the console closes it (Bravatec.Xamarin.Shell.Droid's web client).</summary>
    public class CourseViewer : ContentPage
    {
        public CourseViewer(string title, string url)
        {
            Title = title;
            // Fills the page with a full-screen web view that loads url as given; LaunchCourse
            // passes the launch address it built.
            Content = new MyWebViewFullScreen { Source = url, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand };
        }
    }
}
