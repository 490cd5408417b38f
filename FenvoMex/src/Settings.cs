/*
 * Configures the app's look and start-up flow by filling the inherited Options fields in the
 * constructor. It sets branding, text sizes that shrink on Android, a landing page cut down to its
 * first two entries, colours, embedded images and survey text, and finally a TwoGridLayout that
 * replaces MenuData. Several fields are assigned more than once, and only the last assignment in
 * the constructor takes effect. CreateTileContent is a separate static helper that builds one menu
 * tile's view from a name, an icon and any Options.
 */
using Bravatec.Xamarin.Forms.Menu;
using Bravatec.Xamarin.Shell;
using System.Linq;
using Xamarin.Forms;
using System;
using System.Net.Http;
using Bravatec.Xamarin.Shell.Menu;

namespace FenvoMex
{
	public class Settings : Options
	{
		private Bravatec.Xamarin.Shell.DataManager DataManagerShell
		{
			get { return Menu.DataManager; }
		}

		public Settings()
		{
			ApplicationId = 26;
			ShowLoginNameInFooter = false;
			BrandingName = "FenvoMex";
			VersionLabelText = "Version 1.1.5";

			LoginPageType = typeof(Settings);
			MenuData.HasNavigationBar = false;
			LoginEntryHeight = 40;

			SmallTextSize = 12;
			PrimaryTextSize = 13;
			SecondaryTextSize = 16;
			LargeTextSize = 18;

			// On Android each size drops by two or three points, e.g. PrimaryTextSize 13 becomes
			// 11 and LargeTextSize 18 becomes 15; other platforms keep the values above.
			if (Device.OS == TargetPlatform.Android)
			{
				SmallTextSize = 10;
				PrimaryTextSize = 11;
				SecondaryTextSize = 13;
				LargeTextSize = 15;
			}

			ConsoleRootUrl = "http://learning-console.example/5console";

			#region landing page

			HasLandingPage = true;

			LandingPageVersion = "LandingV1";

			// Entries are removed from the highest index down so each index still names the
			// intended entry; removing index 2 first would shift the later two down.
			// LandingDataPages must hold at least five entries or RemoveAt(4) throws
			// ArgumentOutOfRangeException, and the two left are the ones edited below as [0] and
			// [1].
			LandingDataPages.RemoveAt(4);
			LandingDataPages.RemoveAt(3);
			LandingDataPages.RemoveAt(2);

			//Allow access to the login page from this landing page. Will display a button on the pages contents.
			LandingPageSupportEmailTextColor = Color.Black;
			LandingPageSupportNumberTextColor = Color.Black;
			// Each FromResource string is the manifest name of an image embedded in this assembly,
			// so renaming or moving an image file means changing the string too.
			LandingPageImage = ImageSource.FromResource("FenvoMex.Images.HPCCimgOne.jpg");
			LandingPageLoginText = "Enter";

			LandingDataPages[0].HeaderImage = ImageSource.FromResource("FenvoMex.Images.HPCCimgTwo.jpg");
			LandingDataPages[0].TextContent = "MIRIVO Systems® from ZalsaRen® Risk Solutions works with clients in various industries to manage different types of risk by helping them derive insight from massive data sets. To do this, we have developed our High Performance Computing Cluster (MIRIVO) Systems technology, making it possible to process and analyze complex, massive data sets in a matter of seconds. The MIRIVO Systems platform is available to the open source community.";

			//We need to change the Register user page, starting by title
			LandingDataPages[1].Title = "Register";
			//Change the button text color
			LandingDataPages[1].ButtonTextColor = Color.Black;
			//Change the navigated to page on the button click.
			LandingDataPages[1].NavigatedPage = new RegistrationPage(this);

			LandingPageHeaderBackgroundColor = Color.FromRgb(22, 152, 199);
			DarkText = Color.FromRgb(0, 0, 0);
			LightGrey = Color.Black;
			SelectedTabText = Color.FromRgb(0, 0, 0);
			AlternatingRowBackground1 = Color.FromRgb(220, 220, 220);
			AlternatingRowBackground2 = Color.FromRgb(245, 245, 245);

			//-end landing page--

			Primary = Color.Red;
			MainMenuBackground = Color.FromRgb(22, 152, 199);
			LoginHeaderBackground = Color.FromRgb(22, 152, 199);
			NavBarBackground = Color.FromRgb(22, 152, 199);
			MainButtonBackground = Color.FromRgb(193, 56, 98);
			MenuButtonBackground = Color.FromRgb(232, 232, 232);
			LandingPageLoginBackgroundColor = Color.FromRgb(22, 152, 199);
			LandingPageLoginTextColor = Color.FromRgb(232, 232, 232);

			SurveyInfoData = new Bravatec.Xamarin.Forms.SurveyInfoData
			{
				ButtonBackgroundColor = Color.FromRgb(22, 152, 199),
				ButtonBorderColor = Color.FromRgb(22, 152, 199),
				ButtonTextColor = Color.FromRgb(255, 255, 255),
				Description = "With this tool you can offer your opinions on a range of matters relating to your work. All responses are recorded to encourage sincere feedback, and we have endeavoured to ensure all surveys are kept short and, above all, relevant. We appreciate you taking the time to complete these surveys, and welcome your honesty."
			};

			MenuData.HasNavigationBar = false;
			PlaceholderTextColour = Color.FromRgb(96, 96, 96);
			// This replaces the Primary value set earlier, so the red assigned before the survey
			// data never reaches the UI.
			Primary = Color.FromRgb(102, 153, 47);
			MenuButtonText = Color.FromRgb(64, 64, 64);
			MenuButtonBackground = Color.FromRgb(232, 232, 232);
			LoginButtonBackground = Color.FromRgb(193, 56, 98);
			LandingPageLoginButtonBackground = Color.FromRgb(22, 152, 199);
			MainButtonBorders = 1;

			MenuHeaderLogo = ImageSource.FromResource("FenvoMex.Images.Breakdown_Menu_logo.png");
			LandingPageHeaderImage = ImageSource.FromResource("FenvoMex.Images.Breakdown_login_logo.png");
			LoginHeaderLogo = ImageSource.FromResource("FenvoMex.Images.Breakdown_login_logo.png");
			LoginUPEntry = Color.Black;
			MenuUserProfile = ImageSource.FromResource("FenvoMex.Images.menu_userProfile_grey.png");
			ShowNavBarMenu = true;
			UserProfileBackgroundColor = Color.FromRgb(193, 56, 98);
			EditButtonBorderColor = Color.White;
			EditButtonTextColor = Color.White;
			LandingPageLoginButtonBorderColor = Color.Transparent;
			FooterBackground = Color.FromHex("333333");
			TabBackground = Color.FromHex("575757");
			FooterLogos = ImageSource.FromResource("FenvoMex.Images.breakdown_footer_mirivo-07.png");
			EventsMapPosition = EventMapPosition.Header;

			var menuTiles = new Bravatec.Xamarin.Shell.Menu.TwoGridLayout(this);

			menuTiles.ForceMainInstance = true;
			menuTiles.Options = this;
			// MenuData is swapped for this layout at the end of the constructor, so the
			// HasNavigationBar = false set on the earlier MenuData does not carry over; it has to
			// be set on menuTiles itself.
			menuTiles.HasNavigationBar = false;
			// The layout's tiles must include one whose Token is exactly "Courses"; otherwise
			// FirstOrDefault gives null and the next line throws NullReferenceException.
			var courseTile = menuTiles.Tiles.FirstOrDefault(tile => tile.Token == "Courses");
			courseTile.ButtonClickEvents = BaseMenuData.GenerateButtonClicks("Courses", menuTiles);
			// Palette will be used if not NULL.
			ColorPalette = new Color[] { Color.FromHex("#ffffff") };

			MenuData.HasNavigationBar = false;
			MenuData = menuTiles;

			#endregion
		}

		/// <summary>
		/// Builds a 70-unit-high tile coloured with MenuButtonBackground, holding a two-column grid
		/// with the icon on the left and the formatted name on the right. Each call also sets
		/// HasPageHeader to false on whatever MenuData the given options currently hold.
		/// </summary>
		public static Grid CreateTileContent(string tileName, ImageSource icon, Options options)
		{
			var TileContent = new Grid()
			{
				HeightRequest = 70,
				BackgroundColor = options.MenuButtonBackground,
				Padding = new Thickness(10, 0, 10, 5),
				ColumnSpacing = 5,
				RowSpacing = 0
			};
			options.MenuData.HasPageHeader = false;

			var sub = new Xamarin.Forms.Grid();

			// The icon column is fixed at 40 units and the label takes the rest: for a 300-wide
			// tile, minus 10 padding on each side and the grid's default 6-unit column spacing,
			// the label column gets 300 - 20 - 40 - 6 = 234.
			sub.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Absolute) });
			sub.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			var Image = new Image
			{
				Source = icon,
				Aspect = Aspect.AspectFit,
				WidthRequest = 30,
				HeightRequest = 30,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions= LayoutOptions.Center
		};
			sub.Children.Add(Image, 0, 0);

			sub.Children.Add(new Label()
			{
				Text = Bravatec.Xamarin.Forms.StringExtentions.Format(tileName, options.MenuTileTextType),
				HorizontalOptions = LayoutOptions.Start,
				FontSize = options.MenuTextSize,
				TextColor = options.MenuButtonText,
				FontFamily = options.TextFamily,
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center
			}, 1, 0);

			TileContent.Children.Add(sub);

			return TileContent;
		}
	}
}
