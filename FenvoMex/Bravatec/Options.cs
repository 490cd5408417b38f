// The maker's app options (branding, colours, texts, landing pages, menu) set by FenvoMex.Settings.
using System;
using System.Collections.Generic;
using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Forms.Menu;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Shell
{
    public enum EventMapPosition { Header, Footer }

    /// <summary>One page of the landing carousel: a header image, a text and a button that pushes NavigatedPage.</summary>
    public class LandingDataPage
    {
        /// <summary>
        /// Options' constructor fills this from DefaultLandingTitles for the five default pages;
        /// HeaderImage, TextContent and NavigatedPage stay null until set.
        /// </summary>
        public string Title { get; set; }
        public ImageSource HeaderImage { get; set; }
        public string TextContent { get; set; }
        public Color ButtonTextColor { get; set; } = Color.White;
        public Page NavigatedPage { get; set; }
    }

    public class Options
    {
        /// <summary>
        /// Titles of the five default landing pages, used in this order. The constructor reads
        /// indexes 0 to 4, so the array needs at least five entries or construction throws
        /// IndexOutOfRangeException.
        /// </summary>
        static readonly string[] DefaultLandingTitles = { "About", "Create an account", "Contact us", "Support", "News" };

        /// <summary>
        /// Gives every new Options a TwoGridLayout menu, whose Courses and Downloaded Videos tiles
        /// are bound to this instance, and five landing pages that have only a title. The
        /// LandingDataPages initializer runs before this body, so the Add calls have a list to
        /// fill.
        /// </summary>
        public Options()
        {
            MenuData = new Menu.TwoGridLayout(this);
            // i runs from 1 to 5 and reads DefaultLandingTitles[i - 1], so i = 1 gives "About" and
            // i = 5 gives "News".
            for (int i = 1; i <= 5; i++)
                LandingDataPages.Add(new LandingDataPage { Title = DefaultLandingTitles[i - 1] });
        }

        public int ApplicationId { get; set; }
        public string BrandingName { get; set; }
        public string VersionLabelText { get; set; }
        public bool ShowLoginNameInFooter { get; set; }
        public Type LoginPageType { get; set; }
        /// <summary>
        /// Root of the console. RegistrationPage hands it to DataAccess, and LaunchCourse appends
        /// "/course/launch?productId=…" to it, so a trailing slash here would put a double slash in
        /// the launch address.
        /// </summary>
        public string ConsoleRootUrl { get; set; }
        /// <summary>
        /// Menu takes tiles only from a TwoGridLayout. Any other BaseMenuData gives an empty tile
        /// grid, though its HasNavigationBar is still applied.
        /// </summary>
        public BaseMenuData MenuData { get; set; }
        public SurveyInfoData SurveyInfoData { get; set; }
        public EventMapPosition EventsMapPosition { get; set; }
        public Color[] ColorPalette { get; set; }
        /// <summary>
        /// MIRIVOCourses reads the "Courses" key for its title, and uses "Courses" when this is
        /// null or lacks that key.
        /// </summary>
        public Dictionary<string, string> PageTitles { get; set; }
        /// <summary>
        /// MIRIVOCourses sets it as its page background image only when it is not null.
        /// </summary>
        public string BackgroundImage { get; set; }
        public string TextFamily { get; set; }
        public MenuTileTextType MenuTileTextType { get; set; } = MenuTileTextType.Normal;

        // Text sizes
        public double SmallTextSize { get; set; } = 12;
        public double PrimaryTextSize { get; set; } = 14;
        public double SecondaryTextSize { get; set; } = 16;
        public double LargeTextSize { get; set; } = 18;
        public double MenuTextSize { get; set; } = 14;
        /// <summary>
        /// HeightRequest of each of the five RegistrationPage entries.
        /// </summary>
        public double LoginEntryHeight { get; set; } = 40;
        public double MainButtonBorders { get; set; }

        // Landing page
        public bool HasLandingPage { get; set; }
        public string LandingPageVersion { get; set; }
        public List<LandingDataPage> LandingDataPages { get; set; } = new List<LandingDataPage>();
        public ImageSource LandingPageImage { get; set; }
        public ImageSource LandingPageHeaderImage { get; set; }
        public string LandingPageLoginText { get; set; } = "Log in";
        public Color LandingPageHeaderBackgroundColor { get; set; } = Color.White;
        public Color LandingPageLoginBackgroundColor { get; set; } = Color.White;
        public Color LandingPageLoginButtonBackground { get; set; } = Color.Gray;
        public Color LandingPageLoginButtonBorderColor { get; set; } = Color.Transparent;
        public Color LandingPageLoginTextColor { get; set; } = Color.White;
        public Color LandingPageSupportEmailTextColor { get; set; } = Color.Black;
        public Color LandingPageSupportNumberTextColor { get; set; } = Color.Black;

        // Login page
        public ImageSource LoginHeaderLogo { get; set; }
        public Color LoginHeaderBackground { get; set; } = Color.White;
        /// <summary>
        /// Background of the Register button on RegistrationPage.
        /// </summary>
        public Color LoginButtonBackground { get; set; } = Color.Gray;
        public Color LoginUPEntry { get; set; } = Color.Black;

        // Menu and navigation
        public ImageSource MenuHeaderLogo { get; set; }
        public ImageSource MenuUserProfile { get; set; }
        public ImageSource FooterLogos { get; set; }
        /// <summary>
        /// MIRIVOCourses passes this to SetHasNavigationBar and ShowNavbarButtons to
        /// SetHasBackButton.
        /// </summary>
        public bool ShowNavBarMenu { get; set; } = true;
        public bool ShowNavbarButtons { get; set; } = true;
        public Color MainMenuBackground { get; set; } = Color.White;
        public Color MenuButtonBackground { get; set; } = Color.FromRgb(232, 232, 232);
        /// <summary>
        /// Besides menu text, MIRIVOCourses uses it for the line under each course row when
        /// BrandingName matches one particular value.
        /// </summary>
        public Color MenuButtonText { get; set; } = Color.Black;
        public Color NavBarBackground { get; set; } = Color.FromRgb(22, 152, 199);
        public Color NavBarText { get; set; } = Color.White;
        public Color FooterBackground { get; set; } = Color.FromHex("333333");
        public Color TabBackground { get; set; } = Color.FromHex("575757");
        public Color SelectedTabText { get; set; } = Color.Black;
        public Color UserProfileBackgroundColor { get; set; } = Color.Gray;
        public Color EditButtonBorderColor { get; set; } = Color.White;
        public Color EditButtonTextColor { get; set; } = Color.White;

        // Page colours
        public Color Primary { get; set; } = Color.FromRgb(22, 152, 199);
        public Color MainButtonBackground { get; set; } = Color.Gray;
        public Color PageBackground { get; set; } = Color.White;
        public Color DarkText { get; set; } = Color.Black;
        public Color LightText { get; set; } = Color.White;
        public Color LightGrey { get; set; } = Color.LightGray;
        /// <summary>
        /// Background of the start/resume button column in each MIRIVOCourses row.
        /// </summary>
        public Color DarkGrey { get; set; } = Color.FromRgb(97, 97, 97);
        /// <summary>
        /// MIRIVOCourses picks a colour by the number of rows already added: the first row (count
        /// 0) gets AlternatingRowBackground1, the second gets AlternatingRowBackground2, and so on
        /// in turn.
        /// </summary>
        public Color AlternatingRowBackground1 { get; set; } = Color.FromRgb(220, 220, 220);
        public Color AlternatingRowBackground2 { get; set; } = Color.FromRgb(245, 245, 245);
        /// <summary>
        /// Background of the MIRIVOCourses search entry; SearchBackground fills the frames around
        /// the search entry and the offline switch.
        /// </summary>
        public Color SearchBar { get; set; } = Color.White;
        public Color SearchBackground { get; set; } = Color.FromRgb(232, 232, 232);
        public Color PlaceholderTextColour { get; set; } = Color.Gray;

        // Input controls (Bravatec.Xamarin.Shell.Droid's renderers): forced colours when ForceInputOptions, else defaults for unset colours.
        public bool ForceInputOptions { get; set; }
        public Color InputBackgroundColor { get; set; } = Color.White;
        public Color InputTextColor { get; set; } = Color.Black;
        public Color InputPlaceholderColor { get; set; } = Color.Gray;
    }
}
