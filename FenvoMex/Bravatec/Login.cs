// The maker's Login and Landing pages (log-in against the learning console, remembered account).
using System;
using System.Collections.Generic;
using System.Linq;
using Bravatec.Xamarin.Shell;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Forms
{
    /// <summary>
    /// Also the row type that the Login answer is deserialized into, so its property names must
    /// match the answer's fields. Json.NET matches them without regard to case.
    /// </summary>
    public class LoginSuccessfulEventArgs : EventArgs
    {
        public string SessionId { get; set; }
        public MultiUserExtended MultiUserInfo { get; set; }
        public Single SingleUserInfo { get; set; }
    }

    /// <summary>
    /// Log-in form that prefills the saved account and sends the Login procedure without a session.
    /// On success it saves the account and raises LoginSuccessful.
    /// </summary>
    public class Login : ContentPage
    {
        /// <summary>The settings key holding the user name of the saved account.</summary>
        const string UserNameKey = "BravatecMobileConsoleUserName";

        readonly Options options;

        /// <summary>
        /// Lets Landing build its page from the same options as this login.
        /// </summary>
        internal Options Options => options;
        readonly Entry e_UserName;
        readonly Entry e_Password;
        readonly Button btn_Login;

        /// <summary>Raised on a thread-pool thread once the console accepted the user name and password.</summary>
        public event EventHandler<LoginSuccessfulEventArgs> LoginSuccessful;

        /// <summary>
        /// Only the saved user name is checked; a saved password is not required.
        /// </summary>
        public static bool HasAccountSaved()
        {
            return !string.IsNullOrWhiteSpace(DependencyService.Get<ISettingsManager>().Load(UserNameKey));
        }

        public Login(Options options)
        {
            this.options = options;
            Title = "Log in";
            BackgroundColor = options.PageBackground;

            e_UserName = new Entry { Placeholder = "User name", TextColor = options.LoginUPEntry, PlaceholderColor = options.PlaceholderTextColour, HeightRequest = options.LoginEntryHeight };
            e_Password = new Entry { Placeholder = "Password", IsPassword = true, TextColor = options.LoginUPEntry, PlaceholderColor = options.PlaceholderTextColour, HeightRequest = options.LoginEntryHeight };
            btn_Login = new Button { Text = "Log in", BackgroundColor = options.LoginButtonBackground, TextColor = Color.White };
            // Clicked fires on the main thread, so LogIn can read the entries directly.
            btn_Login.Clicked += (sender, e) => LogIn();

            var settings = DependencyService.Get<ISettingsManager>();
            // With a saved name, the password is loaded for that name, and both fields are filled
            // in.
            var savedName = settings.Load(UserNameKey);
            if (!string.IsNullOrWhiteSpace(savedName))
            {
                e_UserName.Text = savedName;
                e_Password.Text = settings.LoadPassword(savedName);
            }

            var layout = new StackLayout { Spacing = 10 };
            var header = new StackLayout { BackgroundColor = options.LoginHeaderBackground, Padding = 20 };
            // The logo appears only when one is set in the options.
            if (options.LoginHeaderLogo != null)
                header.Children.Add(new Image { Source = options.LoginHeaderLogo, HeightRequest = 80 });
            layout.Children.Add(header);
            var form = new StackLayout { Padding = new Thickness(20, 0), Spacing = 10 };
            form.Children.Add(e_UserName);
            form.Children.Add(e_Password);
            form.Children.Add(btn_Login);
            // The version label is added only when its text is not empty.
            if (!string.IsNullOrEmpty(options.VersionLabelText))
                form.Children.Add(new Label { Text = options.VersionLabelText, FontSize = options.SmallTextSize, TextColor = options.DarkText, HorizontalOptions = LayoutOptions.Center });
            layout.Children.Add(form);
            Content = new ScrollView { Content = layout };
        }

        void LogIn()
        {
            // The user name is trimmed but the password is not, so "  ann " is sent as "ann" while
            // spaces in the password are kept.
            var userName = e_UserName.Text?.Trim();
            var password = e_Password.Text;
            // With either field empty, no request is sent and only a prompt is shown.
            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrEmpty(password))
            {
                DisplayAlert("Log in", "Please enter your user name and password.", "OK");
                return;
            }

            // Disabled while the request runs so another tap cannot start a second request; both
            // outcomes below re-enable it.
            btn_Login.IsEnabled = false;
            // A new client for each attempt. GetData posts with a null Session.
            var dataAccess = new DataAccess(options.ConsoleRootUrl);
            dataAccess.GetData("Login", new List<Param> { new Param("UserName", userName), new Param("Password", password) }, result =>
            {
                LoginSuccessfulEventArgs answer;
                try
                {
                    // An empty answer makes First throw, and that error reaches the user through
                    // the same catch as a console fault.
                    answer = dataAccess.GetList<LoginSuccessfulEventArgs>(result).First();
                }
                catch (Exception ex)
                {
                    // The callback runs off the main thread, so UI changes are queued to the main
                    // thread.
                    global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        btn_Login.IsEnabled = true;
                        DisplayAlert("Log in failed", ex.Message, "OK");
                    });
                    return;
                }

                // The account is saved only after a successful answer, so a failed attempt leaves
                // the earlier saved account in place.
                var settings = DependencyService.Get<ISettingsManager>();
                settings.Save(UserNameKey, userName);
                settings.SavePassword(userName, password);
                global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() => btn_Login.IsEnabled = true);
                // Handlers run on the callback's thread, and re-enabling the button is only
                // queued, so it may still be disabled while they run.
                LoginSuccessful?.Invoke(this, answer);
            });
        }
    }

    /// <summary>The first page of a new install: header, landing image, the landing pages, and a button to the log-in page.</summary>
    public class Landing : ContentPage
    {
        /// <summary>
        /// Takes the Login page so it shares its options, and the log-in button pushes that same
        /// instance.
        /// </summary>
        public Landing(Login login)
        {
            var options = login.Options;
            Title = options.BrandingName;
            BackgroundColor = options.PageBackground;

            var layout = new StackLayout { Spacing = 10 };
            var header = new StackLayout { BackgroundColor = options.LandingPageHeaderBackgroundColor, Padding = 10 };
            if (options.LandingPageHeaderImage != null)
                header.Children.Add(new Image { Source = options.LandingPageHeaderImage, HeightRequest = 60 });
            layout.Children.Add(header);
            if (options.LandingPageImage != null)
                layout.Children.Add(new Image { Source = options.LandingPageImage, Aspect = Aspect.AspectFill, HeightRequest = 150 });

            // One section per landing page, and each part of a section is added only when its data
            // is set.
            foreach (var page in options.LandingDataPages)
            {
                var section = new StackLayout { Padding = new Thickness(20, 0), Spacing = 5 };
                if (page.HeaderImage != null)
                    section.Children.Add(new Image { Source = page.HeaderImage, Aspect = Aspect.AspectFill, HeightRequest = 120 });
                if (!string.IsNullOrEmpty(page.TextContent))
                    section.Children.Add(new Label { Text = page.TextContent, FontSize = options.PrimaryTextSize, TextColor = options.DarkText });
                if (page.NavigatedPage != null)
                {
                    var navigatedPage = page.NavigatedPage;
                    // The button text comes from the page's Title, and its background from the
                    // menu button colour.
                    var button = new Button { Text = page.Title, TextColor = page.ButtonTextColor, BackgroundColor = options.MenuButtonBackground };
                    // Each button pushes the page of its own section.
                    button.Clicked += (sender, e) => Navigation.PushAsync(navigatedPage);
                    section.Children.Add(button);
                }
                layout.Children.Add(section);
            }

            var loginButton = new Button
            {
                Text = options.LandingPageLoginText,
                TextColor = options.LandingPageLoginTextColor,
                BackgroundColor = options.LandingPageLoginButtonBackground,
                BorderColor = options.LandingPageLoginButtonBorderColor,
                BorderWidth = options.MainButtonBorders
            };
            // Every tap pushes the same Login instance, so handlers already attached to its
            // LoginSuccessful stay in effect.
            loginButton.Clicked += (sender, e) => Navigation.PushAsync(login);
            layout.Children.Add(new StackLayout { BackgroundColor = options.LandingPageLoginBackgroundColor, Padding = 20, Children = { loginButton } });

            Content = new ScrollView { Content = layout };
        }
    }
}
