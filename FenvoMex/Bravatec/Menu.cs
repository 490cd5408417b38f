// The maker's menu: the tile menu page, the base page of the app's pages, and the menu data.
using System;
using System.Collections.Generic;
using System.Linq;
using Bravatec.Xamarin.Forms.Menu;
using Bravatec.Xamarin.Shell;
using Bravatec.Xamarin.Shell.Menu;
using Xamarin.Forms;

namespace Bravatec.Xamarin.Forms.Menu
{
    /// <summary>The main menu: the menu data's tiles, two a row; a tap runs the tile's ButtonClickEvents.</summary>
    public class Menu : ContentPage
    {
        /// <summary>The logged-in session's data manager, set by the constructor.</summary>
        public static Bravatec.Xamarin.Shell.DataManager DataManager { get; set; }

        public Menu(BaseMenuData menuData, Bravatec.Xamarin.Shell.DataManager dataManager)
        {
            DataManager = dataManager;
            var options = dataManager.Options;
            Title = "Menu";
            BackgroundColor = options.MainMenuBackground;
            NavigationPage.SetHasNavigationBar(this, menuData.HasNavigationBar);

            var layout = new StackLayout { Spacing = 0 };
            if (options.MenuHeaderLogo != null)
                layout.Children.Add(new Image { Source = options.MenuHeaderLogo, HeightRequest = 80, Margin = 10 });

            var grid = new Grid { Padding = 5, ColumnSpacing = 5, RowSpacing = 5 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var tiles = (menuData as TwoGridLayout)?.Tiles ?? new List<Tile>();
            for (int i = 0; i < tiles.Count; i++)
            {
                var tile = tiles[i];
                var content = FenvoMex.Settings.CreateTileContent(tile.Title, tile.Icon, options);
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => tile.ButtonClickEvents?.Invoke(this, e);
                content.GestureRecognizers.Add(tap);
                grid.Children.Add(content, i % 2, i / 2);
            }
            layout.Children.Add(grid);
            Content = new ScrollView { Content = layout };
        }
    }

    /// <summary>The base of the pages opened from the menu.</summary>
    public class MenuContainerPage : ContentPage
    {
        public MenuContainerPage(bool showMenuButton)
        {
        }

        /// <summary>Records the launch and opens the course's launch page on the console in a CourseViewer.</summary>
        protected void LaunchCourse(int productId, int customCourseId, string title, bool scorm)
        {
            var dataManager = Menu.DataManager;
            dataManager.RecordActivity((int)Bravatec.Xamarin.Shell.DataManager.enumActions.ProductLaunched, "Courses - Launched ProductId:" + productId + " CustomCourseId:" + customCourseId);
            var url = dataManager.Options.ConsoleRootUrl + "/course/launch?productId=" + productId + "&customCourseId=" + customCourseId
                + "&scorm=" + (scorm ? "true" : "false") + "&session=" + Uri.EscapeDataString(dataManager.SessionId ?? "");
            Navigation.PushAsync(new CourseViewer(title, url));
        }
    }

    public class BaseMenuData
    {
        public bool HasNavigationBar { get; set; } = true;
        public bool HasPageHeader { get; set; } = true;

        /// <summary>The tap handler of a menu tile: "Courses" opens the course categories, "DownloadedVideos" the downloaded videos.</summary>
        public static EventHandler GenerateButtonClicks(string token, BaseMenuData menuData)
        {
            switch (token)
            {
                case "Courses":
                    return (sender, e) => ((Page)sender).Navigation.PushAsync(new FenvoMex.CoursesMenu((FenvoMex.DataManager)Menu.DataManager));
                case "DownloadedVideos":
                    return (sender, e) => ((Page)sender).Navigation.PushAsync(new FenvoMex.CourseResourcesPage(Menu.DataManager));
                default:
                    return null;
            }
        }
    }
}

namespace Bravatec.Xamarin.Shell.Menu
{
    public class Tile
    {
        public string Token { get; set; }
        public string Title { get; set; }
        public ImageSource Icon { get; set; }
        public EventHandler ButtonClickEvents { get; set; }
    }

    /// <summary>The default menu: tiles two a row.</summary>
    public class TwoGridLayout : BaseMenuData
    {
        public TwoGridLayout(Options options)
        {
            Options = options;
            Tiles = new List<Tile>
            {
                new Tile { Token = "Courses", Title = "Courses", Icon = ImageSource.FromResource("Bravatec.Xamarin.Shell.Images.CoursesIcon.png"), ButtonClickEvents = GenerateButtonClicks("Courses", this) },
                new Tile { Token = "DownloadedVideos", Title = "Downloaded Videos", Icon = ImageSource.FromResource("Bravatec.Xamarin.Shell.Images.DownloadsIcon.png"), ButtonClickEvents = GenerateButtonClicks("DownloadedVideos", this) }
            };
        }

        public List<Tile> Tiles { get; set; }
        /// <summary>Keep one menu page (the main instance) instead of opening a new one.</summary>
        public bool ForceMainInstance { get; set; }
        public Options Options { get; set; }
    }
}
