/*
 * Shows a list of course videos and controls which ones may be opened. The constructor loads the
 * video, product and lesson-order tables, orders the products by their place in the lesson order,
 * and takes the first product not marked "Complete" as the current course. GetList turns the video
 * rows into the list items, and each child item calls ItemClicked when tapped. ItemClicked checks
 * the viewing rules against the loaded tables, then opens the locally stored video file.
 */
using Bravatec.Xamarin.Forms;
using Bravatec.Xamarin.Forms.Menu;
using Bravatec.Xamarin.Shell;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using PCLStorage;
using SQLite;

namespace FenvoMex
{
    public class CourseResourcesPage : MenuContainerPage
    {
        Bravatec.Xamarin.Shell.DataManager DataManager;
        IVideoManager VideoManager { get; set; }

        VideoDataAccess vidDataAccess;

        private IList<VideoData> DBItems;

        DBManager dbManager { get; set; }
        /// <summary>
        /// Static, so it is shared by every instance and replaced each time a page is constructed.
        /// </summary>
        static List<string> localVideos;

        IList<VideoData> allUserDocs;
        IList<string> vidLocationsInDir;

        IEnumerable<VideoData> vidDataTable;
        IEnumerable<LessonOrder> vidOrderTable;
        IEnumerable<ValidProductsSQ> vidProductTable;

        /// <summary>
        /// Running id for child items. It is never reset, so a second call to GetList continues
        /// numbering where the last one stopped.
        /// </summary>
        int num = 1;

        public ValidProductsSQ CurrentCourse { get; private set; }

        public CourseResourcesPage(Bravatec.Xamarin.Shell.DataManager dataManager) : base(false)
        {
            vidDataAccess = new VideoDataAccess();

            this.DataManager = dataManager;
            VideoManager = DependencyService.Get<IVideoManager>();
            localVideos = VideoManager.LocalVideoLocations;

            var courseContent = new ExtendedListView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            vidDataTable = vidDataAccess.GetVideoData();
            vidProductTable = vidDataAccess.GetValidProducts();
            vidOrderTable = vidDataAccess.GetLessonOrder();
            var productIDs = vidProductTable.Select(s => s.ProductID);
            var order = vidOrderTable.ToList();
            var reorder = vidProductTable.ToList();
            // FindIndex returns -1 for a product with no matching lesson-order entry, so such
            // products sort ahead of every listed one.
            var sortedCourses = reorder.OrderBy(b => order.FindIndex(a => a.Order == b.ProductID.ToString()));
            // Stays null when every product is "Complete", which turns off the first check in
            // ItemClicked.
            CurrentCourse = sortedCourses.FirstOrDefault(f => f.CourseStatus != "Complete");
            courseContent.Items = GetList();

            var layout = new StackLayout();
            layout.Children.Add(courseContent);
            this.Content = layout;

        }

        /// <summary>
        /// Checks the rules in order and stops at the first failure. The tapped item must belong to
        /// CurrentCourse. Its product must have video rows. From the third video on, the previous
        /// one must be watched. Only then is the video opened.
        /// </summary>
        private void ItemClicked(EntityClass obj)
        {
            if (CurrentCourse != null && CurrentCourse.ProductID != obj.ProductID)
            {
                Device.BeginInvokeOnMainThread(() => DisplayAlert("Oops", "Please complete " + CurrentCourse.Title + " before attempting to view this course", "OK"));
                return;
            }
            // Every row here has the tapped item's ProductID, in ascending Order.
            var sortCourses = vidDataTable.Where(f => f.ProductID == obj.ProductID).OrderBy(f => f.Order);
            if (sortCourses == null || sortCourses.Count() == 0)
                return;

            ValidProductsSQ currentCourseAssigned = null;
            foreach (var items in sortCourses)
            {
                var match = vidProductTable.FirstOrDefault(p => p.ProductID == items.ProductID);
                if (match != null) { 
                    if (items.Watched != 1 && match.CourseStatus != "Complete")
                    {
                        currentCourseAssigned = match;
                        break;
                    }
                }
            }
            if (currentCourseAssigned != null)
                if (obj.ProductID != currentCourseAssigned.ProductID)
                {
                    Device.BeginInvokeOnMainThread(() => DisplayAlert("Oops", "Please ensure you have fully watched " + currentCourseAssigned.Title + " before attemting to view this item", "OK"));
                    return;
                }
            // The first two videos of a course are never gated. For example, ItemOrder 3 needs the
            // row with Order 2 to be watched.
            if (obj.ItemOrder > 2)
            {
                var precedingItem = sortCourses.FirstOrDefault(w => (w.Order == obj.ItemOrder - 1));
                if (precedingItem.Watched == 0)
                {
                    DisplayAlert("Oops", "Please ensure you have fully watched " + precedingItem.VideoName + " before attemting to view this item", "OK");
                    return;
                }
            }
            // Resolves the stored name to a file in the local video directory before handing it to
            // the player page.
            Navigation.PushAsync(new CourseVideos(VideoManager.SearchLocalDirForFile(obj.FileLocation)));
        }

        public List<EntityClass> GetList()
        {
            var list = new List<EntityClass>();

            // Every row advances num, including rows skipped for a blank FileLocation, so child
            // ids can have gaps.
            foreach (var course in vidDataTable)
            {
                if (!string.IsNullOrWhiteSpace(course.FileLocation))
                {
                    // Keeps the text after the last '/'. With no '/', LastIndexOf gives -1 and the
                    // whole name is kept.
                    string trimVidName = course.VideoName.Substring(course.VideoName.LastIndexOf('/') + 1);

                    list.Add
                        (new EntityClass
                        {
                            Id = 1,
                            Title = course.VideoName.Substring(0, course.VideoName.IndexOf('_') + 3),
                            IsSelected = false,
                            SelectedStateIcon = "download-2.png",
                            ChildItems = new List<EntityClass>
                        {
                            new EntityClass
                            {
                                Id = num,
                                Title = trimVidName,
                                IsSelected = false,
                                FileLocation = course.VideoName,
                                OnClickListener = ItemClicked,
                                ProductID = course.ProductID,
                                ItemOrder = course.Order
                            }
                        }
                        });
                }
                num++;
            }
            
            return list;
        }

    }
}
