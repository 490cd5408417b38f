/*
 * Lists the user's courses as rows with an image, a title and a launch button, and in offline mode
 * lets the user download a course's media. The constructor saves the lesson order, then either
 * draws at once from lists cached on the shared DataManager or runs a callback chain (generic
 * config, products used, valid products) that ends in DrawCourses on the UI thread. A tap on a
 * row's download circle fetches the media list, asks for confirmation and streams files through
 * DataManager.DownloadFileAsync, whose DownloadEvent drives the row's percent label and circle.
 * Network changes cancel or renew the shared CancellationTokenSource.
 */
using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Forms.Menu;
using Bravatec.Xamarin.Shell;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using PCLStorage;
using FFImageLoading.Forms;
using System.Threading;
using System.Threading.Tasks;

namespace FenvoMex
{
    public partial class MIRIVOCourses : MenuContainerPage
    {
        /// <summary>
        /// Reassigned for every row in offline mode, so once DrawCourses ends it refers to the last
        /// row's percent label. Progress handling finds labels through the status grid instead.
        /// </summary>
        public Label downloadProgress;
        DataManager DataManager;
        Switch OfflineToggle;
        /// <summary>
        /// Holds the row being built; each drawn row gets a new Grid.
        /// </summary>
        Grid g;
        Grid gDownload;
        Entry e_Search;
        StackLayout sl_CourseList;
        ActivityIndicator ai_Loading;
        Label lbl_NoCourses;
        List<ProductMedia> productMedia;
        DownloadQueue queueDownload;
        /// <summary>
        /// One source shared by every download started from this page. OnNetworkChangedEvent
        /// cancels it when the connection drops and replaces it after a reconnect, so downloads
        /// started later get a live token.
        /// </summary>
        CancellationTokenSource cts = new CancellationTokenSource();

        string s_LaunchedCourseTitle = "";
        /// <summary>
        /// Keeps GetValidProducts from sending a second request while one is out. The last callback
        /// of the chain clears it, and so does a fault in the multi-user step.
        /// </summary>
        bool b_GettingValidProds = false;
        /// <summary>
        /// Course ids as text, in the order given. The constructor saves each one as a LessonOrder,
        /// and DrawCourses orders the rows by them.
        /// </summary>
        public List<string> l_Tcourses = null;
        public List<ProductsUsed> l_productsUsed;
        /// <summary>
        /// Set on every drawn row to the ProductId of the first product that is not Complete, or to
        /// 0 when there is none.
        /// </summary>
        public int currentCourseProductID;
        public string currentCourseTitle;
        string SavedLocation;
        /// <summary>
        /// Percent label of the row whose circle was tapped last; HandleDownloadEvent hides it when
        /// a download completes or is cancelled.
        /// </summary>
        public Label lblDown;
        /// <summary>
        /// Product of the download in progress. GetProductMedia sets it, and both save paths copy
        /// it onto the media entry and each VideoData.
        /// </summary>
        int ProductID;
        VideoDataAccess videoDataAccess;
        /// <summary>
        /// Stops a second circle-image fade from starting while one runs, when progress or cancel
        /// events arrive close together.
        /// </summary>
        bool isTransitioning;
        private Grid downStatusGrid;
        /// <summary>
        /// Status grid of the tapped row. It is passed to DownloadFileAsync as dataObject and comes
        /// back on every progress event, so HandleDownloadEvent can find the circle and the label.
        /// </summary>
        private Grid downStat;
        private IVideoManager VideoManager { get; set; }
        /// <summary>
        /// Allows one download at a time on this page. The tap sets it; it is cleared when the
        /// media list is empty, when the user declines, and when the download ends or is cancelled.
        /// </summary>
        public bool DownloadInProgress;
        bool downloadConfirm;
        

        void HandleAsyncCallback(IAsyncResult ar)
        {
        }

        /// <summary>
        /// Removes the DownloadEvent handler; removing a handler that OnParentSet has already taken
        /// off has no effect.
        /// </summary>
        ~MIRIVOCourses()
        {
            DataManager.DownloadEvent -= HandleDownloadEvent;
        }

        /// <summary>
        /// displayOrder becomes the Course of every LessonOrder saved, with each course id as its
        /// Order. The layout is built first, then either the data chain or an immediate draw fills
        /// the list.
        /// </summary>
        public MIRIVOCourses(int displayOrder, List<string> courses, DataManager dataManager) : base(false)
        {
            queueDownload = new DownloadQueue();
            VideoManager = DependencyService.Get<IVideoManager>();
            DataManager = dataManager;
            l_Tcourses = courses;

            videoDataAccess = new VideoDataAccess();
            DataManager.DownloadEvent += HandleDownloadEvent;
            dataManager.NetworkManager.NetworkStatusChange += OnNetworkChangedEvent;
            foreach (var c in courses)
            {
                LessonOrder l = new LessonOrder()
                {
                    Course = displayOrder,
                    Order = c
                };
                videoDataAccess.SaveLessonOrder(ref l);
            }
            videoDataAccess.GetLessonOrder();
            Title = DataManager.Options.PageTitles != null && DataManager.Options.PageTitles.Keys.Contains("Courses") ? DataManager.Options.PageTitles["Courses"] : "Courses";
            BackgroundColor = DataManager.Options.PageBackground;
            if (DataManager.Options.BackgroundImage != null)
            {
                this.BackgroundImage = DataManager.Options.BackgroundImage;
            }
            NavigationPage.SetHasBackButton(this, DataManager.Options.ShowNavbarButtons);
            NavigationPage.SetHasNavigationBar(this, DataManager.Options.ShowNavBarMenu);

            // Top Bar
            var gTopContent = new Grid()
            {
                Padding = 0,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                    new RowDefinition{Height=new GridLength(1,GridUnitType.Star)},
                    new RowDefinition{Height=new GridLength(1,GridUnitType.Auto)},
                },
            };
            gTopContent.Children.Add(new BoxView { BackgroundColor = DataManager.Options.PageBackground });
            // Disabled until the first DrawCourses, so nothing can be searched while the lists are
            // loading.
            e_Search = new Entry()
            {
                BackgroundColor = DataManager.Options.SearchBar,
                TextColor = DataManager.Options.DarkText,
                PlaceholderColor = DataManager.Options.PlaceholderTextColour,
                IsEnabled = false,
                Placeholder = "Search",
                VerticalOptions = LayoutOptions.Center,
                Keyboard = Keyboard.Create(KeyboardFlags.None),
            };
            // Every keystroke records an activity and rebuilds the whole list with the new filter.
            e_Search.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                DataManager.RecordActivity((int)DataManager.enumActions.SearchEntered, "Courses - Search Text Changed - " + e_Search.Text);
                DrawCourses();
            };

            // Course List
            sl_CourseList = new StackLayout()
            {
                Padding = 0,
                Spacing = 3,
            };
            var sv_CourseList = new ScrollView()
            {
                Padding = 0,
                Content = sl_CourseList,
            };
            // Grid rows: the search frame sits in row 0; the switch frame, the spinner and the
            // no-courses label share row 1; the list fills the auto-sized row 2.
            gTopContent.Children.Add(sv_CourseList, 0, 2);
            // Activity Indicator
            ai_Loading = new ActivityIndicator()
            {
                IsVisible = true,
                IsRunning = true,
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            gTopContent.Children.Add(ai_Loading, 0, 1);
            // No Courses Label
            lbl_NoCourses = new Label()
            {
                Text = "No Courses",
                IsVisible = false,
                FontSize = 16,
                TextColor = DataManager.Options.DarkText,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            gTopContent.Children.Add(lbl_NoCourses, 0, 1);


            // Off by default, so rows show course images; when on, rows show download circles.
            // Each toggle redraws the list.
            OfflineToggle = new Switch() { IsToggled = false };
            OfflineToggle.Toggled += OfflineToggle_Toggled;
            var f_SearchBar = new Frame()
            {
                HasShadow = false,
                BackgroundColor = DataManager.Options.SearchBackground,
                Padding = 10,
                Content = e_Search,
            };
            var f_SwitchBar = new Frame()
            {
                HasShadow = false,
                BackgroundColor = dataManager.Options.SearchBackground,
                Padding = 10,
                Content = OfflineToggle,
            };

            gTopContent.Children.Add(f_SearchBar, 0, 0);
            gTopContent.Children.Add(f_SwitchBar, 0, 1);


            this.Content = gTopContent;
            // An empty cached config is taken to mean nothing has been loaded for this session, so
            // the request chain runs. Otherwise the DataManager's cached lists are drawn straight
            // away.
            if (this.DataManager.l_GenericConfig.Count == 0)
            {
                DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetGenericConfig", new List<Param> { new Param("Parent_Id", DataManager.MultiUser.MultiId), new Param("Table_Id", 1), new Param("Key_Id", 87) }, UpdateGenericConfigurationCompleted);
            }
            else
            {
                DrawCourses();
            }
        }

        void OnNetworkChangedEvent(object sender,NetworkStatusChangeEventArgs e)
        {
            // Compares against the "no connection" text of InternetConnectionStatus. Cancelling
            // stops a running download before its next chunk. A new source is made only after a
            // cancelled one, so a switch between wifi and cellular leaves running downloads alone.
            if (e.NewStatus=="no connection")
            {
                cts.Cancel();
            }
            else if (cts.IsCancellationRequested)
            {
                cts = new CancellationTokenSource();
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Popped off the navigation: stop handling the shared DataManager's events.
            if (Parent == null)
            {
                DataManager.DownloadEvent -= HandleDownloadEvent;
                DataManager.NetworkManager.NetworkStatusChange -= OnNetworkChangedEvent;
            }
        }

        void OfflineToggle_Toggled(object sender, ToggledEventArgs e)
        {
            DrawCourses();
        }

        void RemoveVideoDataFromDB(VideoData vidData)
        {
            videoDataAccess.DeleteVideoData(ref vidData);
        }
        void SaveVideoData(VideoData vd)
        {
            videoDataAccess.SaveVideoData(ref vd);
        }
        /// <summary>
        /// Stores the products used on the DataManager for DrawCourses, then asks for valid
        /// products. A fault goes to GenericFaultHandling and ends the chain.
        /// </summary>
        void GetProductsUsedCompleted(IAsyncResult result)
        {
            try
            {
                DataManager.l_ProductsUsed = DataManager.DataAccess.GetList<ProductsUsed>(result, true);
                l_productsUsed = DataManager.l_ProductsUsed;
                GetValidProducts();
            }
            catch (Exception ex)
            {
                DataManager.GenericFaultHandling(ex);
            }
        }
        /// <summary>
        /// First link of the load chain. Only a single returned row leads on to the second config
        /// request; zero or several rows end the chain with the spinner still showing.
        /// </summary>
        void UpdateGenericConfigurationCompleted(IAsyncResult result)
        {
            try
            {
                List<Generic_Configuration> l_FirstCall = DataManager.DataAccess.GetList<Generic_Configuration>(result, true);
                if (l_FirstCall.Count == 1)
                {
                    DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetGenericConfig", new List<Param> { new Param("Parent_Id", DataManager.MultiUser.MultiId), new Param("Table_Id", 1), new Param("Key_Id", 90) }, GetGenericConfiguration);
                }
            }
            catch (Exception ex)
            {
                DataManager.GenericFaultHandling(ex);
            }
        }
        void GetGenericConfiguration(IAsyncResult result)
        {
            try
            {
                List<Generic_Configuration> l_Config = DataManager.DataAccess.GetList<Generic_Configuration>(result, true);
                // Cleared first, so a repeated load replaces the cached config instead of adding
                // to it.
                DataManager.l_GenericConfig.Clear();
                foreach (Generic_Configuration c in l_Config)
                {
                    DataManager.l_GenericConfig.Add(new Generic_Configuration()
                    {
                        Generic_Configuration_Key_Id = c.Generic_Configuration_Key_Id,
                        Id = c.Id,
                        Value = c.Value
                    });
                }
                // Next link: the products used for this session.
                DataManager.DataAccess.GetData("GetProductsUsed", new List<Param>
                {
                    new Param("Session", DataManager.SessionId),
                }, GetProductsUsedCompleted);
            }
            catch (Exception ex)
            {
                DataManager.GenericFaultHandling(ex);
            }
        }
        /// <summary>
        /// Clears the cached valid products, then requests the multi-user list when there is a
        /// multi user, else the single-user list. With neither user nothing is requested and no
        /// redraw follows.
        /// </summary>
        public void GetValidProducts()
        {
            if (!b_GettingValidProds)
            {
                DataManager.l_ValidProducts.Clear();
                if (DataManager.MultiUser != null)
                {
                    b_GettingValidProds = true;
                    DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetMultiUserValidProducts", new List<Param> { new Param("MultiUserId", DataManager.MultiUser.MultiUserId) }, GetMultiUserValidProductsCompleted);
                }
                else
                {
                    if (DataManager.SingleUser != null)
                    {
                        b_GettingValidProds = true;
                        DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetSingleUserValidProducts", new List<Param> { new Param("SingleId", DataManager.SingleUser.SingleId) }, GetSingleUserValidProductsCompleted);
                    }
                }
            }
        }
        void GetMultiUserValidProductsCompleted(IAsyncResult result)
        {
            try
            {
                List<MultiUsersValidUsers_Employees_View> l_MultiUsersValidUsers = DataManager.DataAccess.GetList<MultiUsersValidUsers_Employees_View>(result, true);
                foreach (MultiUsersValidUsers_Employees_View p in l_MultiUsersValidUsers)
                {
                    // Percent is rounded to a whole number and parsed back from its text: 42.7
                    // gives 43. Halves go to the even neighbour, so 62.5 gives 62.
                    DataManager.l_ValidProducts.Add(new ValidProduct()
                    {
                        ProductId = p.ProductId,
                        CustomCourseId = 0,
                        CurrentStatus = p.CurrentStatus,
                        PercentageComplete = int.Parse(Math.Round(p.PercentageComplete, 0).ToString())
                    });
                }
                // The multi-user path goes on to fetch custom courses, which are added to the same
                // list before the redraw.
                DataManager.DataAccess.CallProcedure(DataManager.SessionId, "GetMultiUsersValidCustomCourses", new List<Param> { new Param("MultiUserId", DataManager.MultiUser.MultiUserId) }, GetMultiUsersValidCustomCoursesCompleted);
            }
            catch (Exception ex)
            {
                b_GettingValidProds = false;
                DataManager.GenericFaultHandling(ex);
            }
        }

        void GetMultiUsersValidCustomCoursesCompleted(IAsyncResult result)
        {
            try
            {
                // Cleared before parsing, so a fault below still lets a later GetValidProducts
                // call run.
                b_GettingValidProds = false;
                List<MultiUsersValidCustomCourses_View> l_MultiUsersValidCustomCourses = DataManager.DataAccess.GetList<MultiUsersValidCustomCourses_View>(result, true);
                foreach (MultiUsersValidCustomCourses_View p in l_MultiUsersValidCustomCourses)
                {
                    // Custom courses go in with ProductId 0 and their CustomCourseId; a null
                    // percent counts as 0.
                    DataManager.l_ValidProducts.Add(new ValidProduct()
                    {
                        ProductId = 0,
                        CustomCourseId = p.CustomCoursesId,
                        CurrentStatus = p.CurrentStatus,
                        PercentageComplete = int.Parse(Math.Round(p.PercentageComplete.HasValue ? p.PercentageComplete.Value : 0, 0).ToString())
                    });
                }
                // Redrawn on the UI thread, since the callback is not assumed to run there.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DrawCourses();
                });
            }
            catch (Exception ex)
            {
                DataManager.GenericFaultHandling(ex);
            }
        }
        void GetSingleUserValidProductsCompleted(IAsyncResult result)
        {
            try
            {
                b_GettingValidProds = false;
                List<SingleUsersValidUsers_View> l_SingleUsersValidUsers = DataManager.DataAccess.GetList<SingleUsersValidUsers_View>(result, true);
                foreach (SingleUsersValidUsers_View p in l_SingleUsersValidUsers)
                {
                    DataManager.l_ValidProducts.Add(new ValidProduct()
                    {
                        ProductId = p.ProductId,
                        CustomCourseId = 0,
                        CurrentStatus = p.CurrentStatus,
                        PercentageComplete = int.Parse(Math.Round(p.PercentageComplete, 0).ToString())
                    });
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    DrawCourses();
                });
            }
            catch (Exception ex)
            {
                DataManager.GenericFaultHandling(ex);
            }
        }

        /// <summary>
        /// Rebuilds every row from the DataManager's cached lists. It stops the spinner, enables
        /// search and clears the list. Then, for each products-used entry in l_Tcourses order, it
        /// saves a ValidProductsSQ row and, when the title contains the search text, adds a row
        /// with an image or download circle, the title and a start/resume button. The no-courses
        /// label shows only when no row was added.
        /// </summary>
        void DrawCourses()
        {
            ai_Loading.IsRunning = false;
            ai_Loading.IsVisible = false;
            e_Search.IsEnabled = true;

            sl_CourseList.Children.Clear();
            // Hidden so the rows appear together in the fade at the end.
            sl_CourseList.Opacity = 0;

            List<ValidProduct> ValidProducts = new List<ValidProduct>();
            ValidProducts.AddRange
                (
                    DataManager.l_ValidProducts
                    .Where(w => w.CustomCourseId == 0 && !(new string[] { "Not Started", "Complete", "Fail" }.Contains(w.CurrentStatus)))
                    .OrderByDescending(o => o.PercentageComplete)
                );
            ValidProducts.AddRange
                (
                    DataManager.l_ValidProducts
                    .Where(w => w.CustomCourseId == 0 && (new string[] { "Not Started", "Complete", "Fail" }.Contains(w.CurrentStatus)))
                    .OrderByDescending(o => o.CurrentStatus)
                );
            ValidProducts.AddRange
                (
                    DataManager.l_ValidProducts
                    .Where(w => w.CustomCourseId > 0)
                    .OrderByDescending(o => o.CurrentStatus)
                    .ThenByDescending(t => t.PercentageComplete)
                );
            // Sort everything by what is in Tcourses.
            List<ProductsUsed> l_ProductsUsed = DataManager.l_ProductsUsed.OrderBy(p => l_Tcourses.Contains(p.ProductId.ToString())).ToList().SortBy(l_Tcourses, c => c.ProductId.ToString()).ToList();
            // Valid products in the same l_Tcourses order; the first one that is not Complete
            // becomes the current course.
            List<ValidProduct> l_MyValidProds = DataManager.l_ValidProducts.SortBy(l_Tcourses, c => c.ProductId.ToString()).ToList();
            // Get first one thats not complete.
            ValidProduct first = l_MyValidProds.Where(v => v.CurrentStatus != "Complete").FirstOrDefault();

            foreach (ProductsUsed pu in l_ProductsUsed)
            {
                ValidProduct vp = l_MyValidProds.FirstOrDefault(f => f.ProductId == pu.ProductId);
                // A products-used entry with no valid product is treated as Complete, with
                // placeholder ids, for the local record below.
                if(vp == null)
                {
                    vp = new ValidProduct()
                    {
                        CurrentStatus = "Complete",
                        ProductId = 9999,
                        CustomCourseId = 9999,
                        PercentageComplete = 0
                    };
                }
                // Saved for each products-used entry before the search filter, so typing a search
                // does not change what is stored. MultiUserId is 0 when there is no multi user.
                ValidProductsSQ validP = new ValidProductsSQ
                {
                    Id = pu.ProductId,
                    MultiUserId = DataManager.MultiUser?.MultiUserId ?? 0,
                    ProductID = pu.ProductId,
                    Title = pu.Title,
                    Synched = 0,
                    CourseStatus = vp.CurrentStatus
                };
                
                videoDataAccess.SaveValidProduct(ref validP);
                // Every match shares the same ProductId, so the ordering leaves matches in list
                // order, and the first entry with the same CustomCourseId is used.
                var product = DataManager.l_ProductsUsed.
                    OrderBy(o=>o.ProductId>0)
                    .ThenBy(o=>o.ProductId)
                    .Where(f => f.ProductId == pu.ProductId && f.CustomCourseId == pu.CustomCourseId).FirstOrDefault();

                if (product != null)
                {
                    // Case-insensitive containment: "fire" matches "Fire Safety". Null or empty
                    // search text matches every title.
                    if (product.Title.ToLower().Contains(e_Search.Text != null ? e_Search.Text.ToLower() : ""))
                    {
                        // Row layout: a 60-unit image column, a flexible title column and a
                        // 60-unit button column, over a 59-unit content row and a 1-unit row for
                        // the optional line.
                        g = new Grid
                        {
                            ClassId = pu.ProductId.ToString(),
                            HeightRequest = 60,
                            Padding = 0,
                            ColumnSpacing = 5,
                            RowSpacing = 0,
                            BackgroundColor = sl_CourseList.Children.Count % 2 == 0 ? DataManager.Options.AlternatingRowBackground1 : DataManager.Options.AlternatingRowBackground2,
                            ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = new GridLength( 60, GridUnitType.Absolute) },
                                new ColumnDefinition { Width = new GridLength( 1, GridUnitType.Star) },
                                new ColumnDefinition { Width = new GridLength( 60, GridUnitType.Absolute) },
                            },
                            RowDefinitions =
                            {
                                new RowDefinition { Height = new GridLength( 59, GridUnitType.Absolute) },
                                new RowDefinition { Height = new GridLength( 1, GridUnitType.Absolute) }
                            }
                        };

                        downStatusGrid = new Grid()
                        {
                            BackgroundColor = Color.Transparent
                            // this is to help to position the progress default text on top.
                        };

                        // Download circle. DownloadPrompt and HandleDownloadEvent take the status
                        // grid's first child as the circle, so it must stay first in that grid.
                        var imgCirc = new ImageCircle
                        {
                            ClassId = pu.ProductId.ToString(),
                            BorderColor = Color.FromRgb(22,152,199),
                            BorderWidth = 2,
                            HeightRequest = 150,
                            WidthRequest = 150,
                            Source = ImageSource.FromResource("FenvoMex.Images.ReadyForDownload.png"),
                        };

                        // Starts invisible at "0%"; the tap fades it in and progress events update
                        // its text.
                        downloadProgress = new Label
                        {
                            ClassId = pu.ProductId.ToString(),
                            FontSize = 18,
                            TextColor = Color.White,
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            Text = "0%",
                            Opacity = 0
                        };

                        // In offline mode the label is layered over the circle in the same cell,
                        // with the circle added first.
                        if (OfflineToggle.IsToggled)
                        {
                            // load circle as to tell user they can download the course.
                            downStatusGrid.Children.Add(imgCirc, 0, 0);
                            downStatusGrid.Children.Add(downloadProgress, 0, 0);// this is for displaying the progress text of the download.
                            g.Children.Add(downStatusGrid, 0, 0);
                        }
                        else
                        {
                            g.Children.Add(
                                    new CachedImage
                                    {
                                        WidthRequest = 100,
                                        DownsampleWidth = 100,
                                        HeightRequest = 10.2,
                                        DownsampleHeight = 100,
                                        // Custom course images come from a different directory.
                                        Source = HelperMethods.GetUrl(product.CustomCourseId > 0 ? product.ImageUrl : product.IconUrl)
                                    }, 0, 0);
                        }



                        g.Children.Add(
                            new Label
                            {
                                Text = product.Title,
                                TextColor = DataManager.Options.DarkText,
                                HorizontalOptions = LayoutOptions.Start,
                                VerticalOptions = LayoutOptions.Center,
                                FontSize = 14
                            }, 1, 0);
                        // ClassId joins the two ids: product 12 with no custom course gives
                        // "12-0". Row 0 holds the icon and the 25-unit row 1 holds the action
                        // text.
                        var g_Btn = new Grid()
                        {
                            ClassId = pu.ProductId + "-" + pu.CustomCourseId,
                            Padding = 0,
                            ColumnSpacing = 0,
                            RowSpacing = 0,
                            BackgroundColor = DataManager.Options.DarkGrey,
                            RowDefinitions =
                            {
                                new RowDefinition { Height = new GridLength( 1, GridUnitType.Star) },
                                new RowDefinition { Height = new GridLength( 25, GridUnitType.Absolute) },
                            }
                        };

                        #region Item Tap Download/Save Database Record

                        imgCirc.GestureRecognizers.Add
                        (
                            new TapGestureRecognizer
                            {
                                Command = new Command
                                (
                                    async (e) =>
                                    {
                                        // Only one download at a time; the flag is shared by all
                                        // rows of the page.
                                        if (DownloadInProgress)
                                        {
                                            await DisplayAlert("Oops", "There is currently an item downloading, please wait for it to finish", "OK");
                                            return;
                                        }
                                        DownloadInProgress = true;
                                        // Disable the image so that the user cannot tap more than once.
                                        imgCirc.IsEnabled = false;
                                        // Shrink-and-bounce feedback. The image is then cleared to
                                        // a plain coloured circle for the progress display.
                                        await imgCirc.ScaleTo(.5, 750, Easing.CubicOut);
                                        await imgCirc.ScaleTo(1, 750, Easing.BounceOut);
                                        imgCirc.Source = null;
                                        imgCirc.BackgroundColor = Color.FromRgb(22, 152, 199);
                                        Grid curGrid = (Grid)imgCirc.Parent;
                                        downStat = (Grid)imgCirc.Parent;
                                        // The parent is the row's status grid; its first child
                                        // whose type name ends in "Label" is the percent label.
                                        lblDown = (Label)curGrid.Children.FirstOrDefault(f => f.GetType().ToString().EndsWith("Label"));

                                        await lblDown.FadeTo(1, 1000, Easing.CubicOut);

                                        // Hands off to the media lookup; the flow continues in
                                        // ProductMediaReturned.
                                        GetProductMedia(pu.ProductId,(Grid)imgCirc.Parent);
                                    }
                                )
                            }
                        );
                        #endregion
                        gDownload = new Grid();

                        // Matched on ProductId only; its status picks the icon and the action text
                        // below.
                        var validProduct = DataManager.l_ValidProducts.FirstOrDefault(f => f.ProductId == pu.ProductId);

                        // Every row is drawn, also when no course is left to complete.
                        {
                            // firstProductId is 0 when every valid product is Complete. The row
                            // with that id supplies currentCourseTitle.
                            int firstProductId = first != null ? first.ProductId : 0;
                            if (pu.ProductId == firstProductId)
                            {
                                currentCourseTitle = product.Title;
                            }
                            currentCourseProductID = firstProductId;
                            // Rows without a valid product fall through the switch below and show
                            // Start.
                            if (validProduct == null)
                            {
                                validProduct = new ValidProduct();
                                validProduct.PercentageComplete = 0;
                                validProduct.CurrentStatus = "";
                            }
                            string sIcon = "StartCourseIcon.png";
                            string sAction = "Start";
                            // Complete and Pass show Pass, Fail shows Fail, and Part Complete and
                            // Incomplete show Resume. Any other status, such as Not Started or
                            // empty, keeps Start.
                            switch (validProduct.CurrentStatus)
                            {
                                case "Complete":
                                case "Pass":
                                    sIcon = "PassedCourseIcon.png";
                                    sAction = "Pass";
                                    break;
                                case "Fail":
                                    sIcon = "FailedCourseIcon.png";
                                    sAction = "Fail";
                                    break;
                                case "Part Complete":
                                case "Incomplete":
                                    // Resume icon by progress band. Up to 20 keeps the 10 icon,
                                    // and each band of ten above that picks the next icon: 35
                                    // gives ResumeCourseIcon30.png and 95 gives
                                    // ResumeCourseIcon90.png.
                                    sIcon = "ResumeCourseIcon10.png";
                                    if (validProduct.PercentageComplete > 20 && validProduct.PercentageComplete <= 30) { sIcon = "ResumeCourseIcon20.png"; }
                                    if (validProduct.PercentageComplete > 30 && validProduct.PercentageComplete <= 40) { sIcon = "ResumeCourseIcon30.png"; }
                                    if (validProduct.PercentageComplete > 40 && validProduct.PercentageComplete <= 50) { sIcon = "ResumeCourseIcon40.png"; }
                                    if (validProduct.PercentageComplete > 50 && validProduct.PercentageComplete <= 60) { sIcon = "ResumeCourseIcon50.png"; }
                                    if (validProduct.PercentageComplete > 60 && validProduct.PercentageComplete <= 70) { sIcon = "ResumeCourseIcon60.png"; }
                                    if (validProduct.PercentageComplete > 70 && validProduct.PercentageComplete <= 80) { sIcon = "ResumeCourseIcon70.png"; }
                                    if (validProduct.PercentageComplete > 80 && validProduct.PercentageComplete <= 90) { sIcon = "ResumeCourseIcon80.png"; }
                                    if (validProduct.PercentageComplete > 90) { sIcon = "ResumeCourseIcon90.png"; }
                                    sAction = "Resume";
                                    break;
                            }

                            var img = new Image
                            {
                                WidthRequest = 24,
                                HeightRequest = 24,
                                Aspect = Aspect.Fill,
                                Source = ImageSource.FromResource("Bravatec.Xamarin.Shell.Images." + sIcon),
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.End
                            };

                            g_Btn.Children.Add(img);

                            g_Btn.Children.Add(
                                new Label
                                {
                                    Text = sAction,
                                    TextColor = DataManager.Options.LightText,
                                    FontSize = 12,
                                    HorizontalOptions = LayoutOptions.Center,
                                    VerticalOptions = LayoutOptions.Center
                                }, 0, 1);
                            g_Btn.GestureRecognizers.Add(new TapGestureRecognizer
                            {
                                Command = new Command(x =>
                                {
                                    // Dims and fades back as tap feedback, then picks the launch.
                                    // HTML5Live 1 launches without SCORM; otherwise a SCORM launch
                                    // URL launches as SCORM; otherwise the attempt is recorded and
                                    // an alert is shown.
                                    g_Btn.Opacity = .5;
                                    g_Btn.FadeTo(1, 250);
                                    if (product.HTML5Live == 1)
                                    {
                                        CheckConnectionBeforeLaunch(pu.ProductId, product.CustomCourseId, product.Title, false);
                                    }
                                    else if (!string.IsNullOrWhiteSpace(product.ScormLaunchUrl))
                                    {
                                        CheckConnectionBeforeLaunch(pu.ProductId, product.CustomCourseId, product.Title, true);
                                    }
                                    else
                                    {
                                        DataManager.RecordActivity((int)DataManager.enumActions.ProductLaunchAttempt, "Courses - Attempted Launch ProductId:" + product.ProductId.ToString());
                                        DisplayAlert("This course is not yet available on this platform.", "You need to take this course on a Silverlight enabled computer.", "OK");
                                    }
                                })
                            });
                            
                            g.Children.Add(g_Btn, 2, 0);

                            // For one branding name only, a line in MenuButtonText spans all three
                            // columns of the 1-unit bottom row.
                            if (DataManager.Options.BrandingName == "Loungers")
                            {
                                var bx_YellowLine = new BoxView
                                {
                                    BackgroundColor = DataManager.Options.MenuButtonText
                                };
                                g.Children.Add(bx_YellowLine, 0, 1);
                                Grid.SetColumnSpan(bx_YellowLine, 3);
                            }
                            sl_CourseList.Children.Add(g);
                        }
                    }
                }
            }

            sl_CourseList.FadeTo(1, 250);
            // Checked after all rows are added, so a search with no match also shows it.
            lbl_NoCourses.IsVisible = sl_CourseList.Children.Count == 0;
        }

        public object ElementParent { get; private set; }
        /// <summary>
        /// Stores the product for the save step and passes the status grid through to the callback.
        /// The catch covers only a failure while starting the call.
        /// </summary>
        private void GetProductMedia(int productID, Grid parent)
        {
            try
            {
                ProductID = productID;
                DataManager.DataAccess.CallProcedure(DataManager.SessionId, "Get_Offline_Product_Media",
                new List<Param>()
                {
                    new Param("ProductId", productID),
                }, (ar =>
                {
                    ProductMediaReturned(ar, parent);
                }));
            }
            catch (Exception ex)
            {
                DownloadInProgress = false;
                gDownload.IsEnabled = true;
                DataManager.GenericFaultHandling(ex);
            }
        }
        /// <summary>
        /// Branches on the media count. More than one entry goes straight to the multi-file
        /// download, with no overwrite check or size prompt. No entries clear the flag and
        /// re-enable the grid's first child, the circle. Exactly one entry checks for an existing
        /// download, asks whether to overwrite, fetches the size and shows DownloadPrompt.
        /// </summary>
        async void ProductMediaReturned(IAsyncResult ar, Grid parent)
        {
            productMedia = DataManager.DataAccess.GetList<ProductMedia>(ar, true);
            if (productMedia != null && productMedia.Count > 1)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await InitiateDownloadAndSaveMultipleFiles(productMedia);
                });
            }
            else
            {
                if (productMedia == null || productMedia.Count == 0)
                {
                    DownloadInProgress = false;
                    Device.BeginInvokeOnMainThread(() => parent.Children.FirstOrDefault().IsEnabled = true);
                    return;
                }
                // Any saved VideoData with this ProductID counts as an existing download.
                if(videoDataAccess.GetVideoData().Where(w => w.ProductID == productMedia.FirstOrDefault().ProductId).Count() > 0)
                {
                    var response = await DisplayAlert("Notice", "It seems like the this course already exists, if you would like to overwrite please continue", "Continue", "Cancel");
                    if (response == false)
                    {
                        DownloadInProgress = false;
                        Device.BeginInvokeOnMainThread(() => parent.Children.FirstOrDefault().IsEnabled = true);
                        return;
                    }
                }
                // The size comes from the same media address the download uses, built from MediaId
                // and FileName.
                string downloadSize = await DataManager.GetDownloadSize("http://media.example/5console/course/AzureMedia.ashx?fn=" + productMedia.FirstOrDefault().MediaId + "_" + productMedia.FirstOrDefault().FileName + "&ams=true"); 
                DownloadPrompt(parent,downloadSize);
            }
        }

        /// <summary>
        /// Downloads the entries one after another into the MIRIVOVideos folder under local
        /// storage, saving a VideoData for each that finished. DownloadInProgress clears only after
        /// the loop.
        /// </summary>
        private async Task<bool> InitiateDownloadAndSaveMultipleFiles(List<ProductMedia> productMedia)
        {
            foreach (ProductMedia pm in productMedia)
            {
                ProductMedia pma = productMedia.FirstOrDefault();
              
                pma.ProductId = ProductID;
                IFolder folder = await FileSystem.Current.GetFolderFromPathAsync(VideoManager.GetLocalStorageDir());
                var folderMirivo = await folder.CreateFolderAsync("MIRIVOVideos", CreationCollisionOption.OpenIfExists);
                var saveLoc = await DataManager.DownloadFileAsync(folderMirivo, "http://media.example/5console/course/AzureMedia.ashx?fn=" + pm.MediaId + "_" + pm.FileName + "&ams=true", pm.FileName, cts, downStat);
                // AssociatedCourse keeps the file name up to two characters past its first
                // underscore: "AB_12xyz.mp4" gives "AB_12". A name without an underscore keeps its
                // first two characters.
                VideoData vd = new VideoData()
                {
                    MultiUserId = DataManager.MultiUser?.MultiUserId ?? 0,
                    AssociatedCourse = pm.FileName.Remove(pm.FileName.IndexOf("_") + 3),
                    MediaId = pm.MediaId,
                    Order = pm.Order,
                    PageId = pm.PageId,
                    ProductID = ProductID,
                    FileLocation = saveLoc,
                    VideoName = pm.FileName,
                    Watched = 0,
                    VideoPosition = 0.0,
                    VideoDuration = 0.0,
                    Synched = 0
                };
                // Only a completed download has a path; a cancelled one returns null and leaves no
                // record.
                if (!string.IsNullOrWhiteSpace(saveLoc))
                {
                    videoDataAccess.SaveVideoData(ref vd);
                }
                gDownload.IsEnabled = true;
            }
            DownloadInProgress = false;
            return true;
        }

        /// <summary>
        /// Runs on the UI thread, and the continuation runs on the captured UI context. Cancel
        /// restores the ready-for-download image, re-adds the circle and label to the cleared grid
        /// and frees the flag. Confirm starts the single-file download.
        /// </summary>
        public void DownloadPrompt(Grid parent,string downloadSize)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                DisplayAlert("Confirm Download", productMedia.FirstOrDefault().FileName + " will take up " + downloadSize, "Confirm", "Cancel").ContinueWith(c =>
                {
                    if (!c.Result)
                    {
                        Grid curGrid = parent;
                        ImageCircle imgCirc = (ImageCircle)curGrid.Children.FirstOrDefault();
                        Label lblPercent = (Label)curGrid.Children.FirstOrDefault(f => f.GetType().ToString().EndsWith("Label"));
                        imgCirc.Source = ImageSource.FromResource("FenvoMex.Images.ReadyForDownload.png");
                        imgCirc.ReloadImage();
                        imgCirc.IsEnabled = true;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            curGrid.Children.Clear();
                            curGrid.Children.Add(imgCirc, 0, 0);
                            curGrid.Children.Add(lblPercent, 0, 0);
                        });
                        DownloadInProgress = false;

                        return;
                    }
                    InitiateDownloadAndSave(parent);
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }
        /// <summary>
        /// Downloads the first media entry into the MIRIVOVideos folder. An exception there goes to
        /// GenericFaultHandling and leaves SavedLocation null, so no record is saved. The flag is
        /// cleared on every path, and false is returned only when there was no media.
        /// </summary>
        private async Task<bool> InitiateDownloadAndSave(Grid parent)
        {
            if (productMedia != null && productMedia.Count > 0)
            {
                ProductMedia product = productMedia.FirstOrDefault();
                product.ProductId = ProductID;
                IFolder folder = await FileSystem.Current.GetFolderFromPathAsync(VideoManager.GetLocalStorageDir());
                var folderMirivo = await folder.CreateFolderAsync("MIRIVOVideos", CreationCollisionOption.OpenIfExists);
                try
                {
                    SavedLocation = await DataManager.DownloadFileAsync(folderMirivo, "http://media.example/5console/course/AzureMedia.ashx?fn=" + product.MediaId + "_" + product.FileName + "&ams=true", product.FileName, cts, downStat);
                }
                catch (Exception err)
                {
                    SavedLocation = null;
                    DataManager.GenericFaultHandling(err);
                }
                VideoData vd = new VideoData()
                {
                    MultiUserId = DataManager.MultiUser?.MultiUserId ?? 0,
                    AssociatedCourse = product.FileName.Remove(product.FileName.IndexOf("_") + 3),
                    MediaId = product.MediaId,
                    Order = product.Order,
                    PageId = product.PageId,
                    ProductID = ProductID,
                    FileLocation = SavedLocation,
                    VideoName = product.FileName,
                    Watched = 0,
                    VideoPosition = 0.0,
                    VideoDuration = 0.0,
                    Synched = 0
                };
                DownloadInProgress = false;
                gDownload.IsEnabled = true;
                if (!string.IsNullOrWhiteSpace(SavedLocation))
                {
                    videoDataAccess.SaveVideoData(ref vd);
                }
                DownloadInProgress = false;
                gDownload.IsEnabled = true;
                return true;

            }
            DownloadInProgress = false;
            gDownload.IsEnabled = true;
            return false;
        }
        /// <summary>
        /// With no connection, only an alert is shown. On cellular the user is asked first and the
        /// course launches on Continue. On wifi or any other status the course launches at once.
        /// </summary>
        void CheckConnectionBeforeLaunch(int ProductId, int CustomCourseId, string Title, bool Scorm)
        {
            if (DependencyService.Get<ISettingsManager>(DependencyFetchTarget.GlobalInstance).InternetConnectionStatus() == "no connection")
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DisplayAlert ("No internet connection" , "You must have an internet connection to use this app", "OK"); 
                });
            }
            else if (DependencyService.Get<ISettingsManager>(DependencyFetchTarget.GlobalInstance).InternetConnectionStatus() == "cellular")
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool response = await DisplayAlert ("Warning" , "We recommend courses are taken on a WiFi connection as they may use a large amount of data", "Continue", "Cancel");
                    if(response)
                    {
                        LaunchCourse(ProductId, CustomCourseId, Title, Scorm);
                    }
                });
            }
            else
            {
                LaunchCourse(ProductId, CustomCourseId, Title, Scorm);
            }
        }
        /// <summary>
        /// Progress events whose DataObject is not a Grid are ignored. A cancel event hides the
        /// tapped row's label and fades the ready-for-download image back in. Every event writes
        /// the percent, and at 100 or more the checked image replaces the circle.
        /// </summary>
        void HandleDownloadEvent(object sender, DownloadEventArgs e)
        {
            
            Grid statusGrid = e.DataObject as Grid;
            if (statusGrid == null)
            {
                return;
            }

            Label percentLabel = (Label)statusGrid.Children.FirstOrDefault(f => f.GetType().ToString().EndsWith("Label"));
            if (e.DownloadCancelled)
            {
                lblDown.IsVisible = false;
                var imgcirc = (ImageCircle)statusGrid.Children.FirstOrDefault();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    DownloadInProgress = false;
                    if (!isTransitioning)
                    {
                        isTransitioning = true;
                        imgcirc.FadeAnimationEnabled = true;
                        imgcirc.Source = ImageSource.FromResource("FenvoMex.Images.ReadyForDownload.png");
                        await imgcirc.FadeTo(1, 1500, Easing.SpringIn);
                        imgcirc.ReloadImage();
                        isTransitioning = false;
                    }
                });
            }
            percentLabel.Text = Convert.ToString(e.CurrentPercentage) + "%";

            // Reached by the last chunk's event once the bytes read equal Content-Length:
            // 4,194,304 of 4,194,304 gives 100.
            if (e.CurrentPercentage >= 100)
            {
                lblDown.IsVisible = false;
                var imgCirc = (ImageCircle)statusGrid.Children.FirstOrDefault();

                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (!isTransitioning)
                    {
                        isTransitioning = true;
                        imgCirc.FadeAnimationEnabled = true;
                        imgCirc.Source = ImageSource.FromResource("FenvoMex.Images.checked.png");
                        await imgCirc.FadeTo(1, 1500, Easing.SpringIn);
                        imgCirc.ReloadImage();
                        isTransitioning = false;
                    }
                });
            }
        }

        void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            DataManager.RecordActivity((int)DataManager.enumActions.SearchEntered, "Courses - Search Text Changed - " + e_Search.Text);
            DrawCourses();
        }

    }
}
