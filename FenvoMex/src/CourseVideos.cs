/*
 * Plays one course video and records viewing progress in a local SQLite database. VideoDataAccess
 * gets its connection from the platform's IDatabaseConnection, makes sure the VideoData,
 * ValidProductsSQ and LessonOrder tables exist, and runs reads and writes under one static lock.
 * CourseVideos finds the VideoData row whose VideoName matches the file name at the end of its
 * location, and the ValidProductsSQ row with the same ProductID. Each TimeChanged event from the
 * MediaView goes to UpdateLocalDB. When the position reaches the duration, UpdateLocalDB saves the
 * video as watched and marks the product Complete.
 */
using FenvoMex.Cs_Folder.XamarinForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenvoMex {
    /// <summary>
    /// CourseVideos reads both values as seconds and passes them to TimeSpan.FromSeconds.
    /// </summary>
    public class TimeChangedArgs : EventArgs {
        public double CurrentTime { get; set; }
        public double Duration { get; set; }
    }  

    public class VideoDataAccess {
        SQLite.SQLiteConnection database;
        /// <summary>
        /// Static, so every VideoDataAccess instance shares this one lock around its database
        /// calls.
        /// </summary>
        static object collisionLock = new object();

        /// <summary>
        /// These collections are copies of the table contents, taken when the object is built. The
        /// Add methods below change only the collections and write nothing to the database.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<VideoData> VidData {get; set;}
        public System.Collections.ObjectModel.ObservableCollection<ValidProductsSQ> CoursesVP {get; set;}
        public System.Collections.ObjectModel.ObservableCollection<LessonOrder> LOrder {get; set;}
        public VideoDataAccess() {
            // The tables are created before they are read, so the Table queries below also work
            // against a new, empty database.
            database = DependencyService.Get<IDatabaseConnection>().DbConnection();
            database.CreateTable<VideoData>();
            database.CreateTable<ValidProductsSQ>();
            database.CreateTable<LessonOrder>();

            VidData = new System.Collections.ObjectModel.ObservableCollection<VideoData>(database.Table<VideoData>());
            CoursesVP = new System.Collections.ObjectModel.ObservableCollection<ValidProductsSQ>(database.Table<ValidProductsSQ>());
            LOrder = new System.Collections.ObjectModel.ObservableCollection<LessonOrder>(database.Table<LessonOrder>());

            // Placeholders are added only to the in-memory collections, so the tables stay empty
            // and each new instance adds its placeholders again.
            if (!database.Table<ValidProductsSQ>().Any()) AddNewValidProduct();
            if (!database.Table<VideoData>().Any()) AddNewVideoData();
            if (!database.Table<LessonOrder>().Any()) AddNewLessonOrder();
        }

        public void AddNewVideoData(VideoData vid) {
            VidData.Add(vid);
        }

        public void AddNewValidProduct(ValidProductsSQ vps) {
            CoursesVP.Add(vps);
        }

        public void AddNewLessonOrder(LessonOrder lo) {
            LOrder.Add(lo);
        }

        public void AddNewValidProduct() {
            CoursesVP.Add(new ValidProductsSQ { CourseStatus = "Empty", MultiUserId = 0, ProductID = 0, Synched = 0, Title = "Empty Row IGNORE" });
        }

        public void AddNewVideoData() {
            VidData.Add(new VideoData { AssociatedCourse = "", FileLocation = "", VideoName = "", MediaId = 0, MultiUserId = 0, Order = 0, PageId = 0, ProductID = 0, VideoDuration = 0.0, VideoPosition = 0.0, Watched = 0, Synched = 0 });
        }

        public void AddNewLessonOrder() {
            LOrder.Add(new LessonOrder { Order = "9999", Course = 9999 });
        }
        
        //for synchronization
        public IEnumerable<VideoData> LookForReadyToSyncItems(int multiUserID) {
            lock (collisionLock) {
                // ToList runs the query while the lock is held, so the caller gets a finished list
                // of the user's rows with Watched 1 and Synched 0.
                return database.Table<VideoData>().Where(w => w.MultiUserId == multiUserID && w.Watched == 1 && w.Synched == 0).ToList();
            }
        }

        public IEnumerable<VideoData> GetVideoData() {
            lock (collisionLock) {
                return database.Table<VideoData>().ToList();
            }
        }

        public VideoData GetVideoData(int id) {
            lock (collisionLock) {
                return database.Table<VideoData>().FirstOrDefault(v => v.Id == id);
            }
        }

        public IEnumerable<ValidProductsSQ> GetValidProducts() {
            lock (collisionLock) {
                return database.Table<ValidProductsSQ>().ToList();
            }
        }

        public ValidProductsSQ GetValidProductsSQ(int id) {
            lock (collisionLock) {
                return database.Table<ValidProductsSQ>().FirstOrDefault(v => v.Id == id);
            }
        }

        public LessonOrder GetLessonOrder(int id) {
            lock (collisionLock) {
                return database.Table<LessonOrder>().FirstOrDefault(v => v.Id == id);
            }
        }

        public IEnumerable<LessonOrder> GetLessonOrder() {
            lock (collisionLock) {
                return database.Table<LessonOrder>().ToList();
            }
        }

        public int SaveValidProduct(ref ValidProductsSQ vpInstance) {
            lock (collisionLock) {
                // An Id of 0 marks an object that has not been stored, so it is inserted. Any
                // other Id goes through InsertOrReplace, which writes the row under that key
                // whether or not it already exists.
                if (vpInstance.Id != 0) {
                    database.InsertOrReplace(vpInstance);
                    return vpInstance.Id;
                } else {
                    database.Insert(vpInstance); // Insert sets the new Id; it returns the row count
                    return vpInstance.Id;
                }
            }
        }

        public int SaveLessonOrder(ref LessonOrder loInstance) {
            lock (collisionLock) {
                if (loInstance.Id != 0) {
                    database.InsertOrReplace(loInstance);
                    return loInstance.Id;
                } else {
                    database.Insert(loInstance);
                    return loInstance.Id;
                }
            }
        }

        public int SaveVideoData(ref VideoData vidDataInstance) {
            lock (collisionLock) {
              // Unlike the other Save methods, this one uses Update for a nonzero Id, and Update
              // rewrites only an existing row with that key.
              if (vidDataInstance.Id != 0) {
                database.Update(vidDataInstance);
                return vidDataInstance.Id;
              } else {
                database.Insert(vidDataInstance);
                return vidDataInstance.Id;
              }
            }
        }

        /// <summary>
        /// The table row is deleted only when the Id is nonzero, but VidData.Remove runs in both
        /// cases. A returned 0 means nothing was deleted from the table.
        /// </summary>
        public int DeleteVideoData(ref VideoData vidDataInstance) {
            var id = vidDataInstance.Id;
            if (vidDataInstance.Id != 0) {
                lock (collisionLock) {
                    database.Delete<VideoData>(id);
                }
            } 
            VidData.Remove(vidDataInstance);
            return id;
        }

        /// <summary>
        /// Dropping and recreating the table empties it. A new collection then replaces CoursesVP,
        /// so anything still holding the previous instance keeps the old items. The two methods
        /// below follow the same pattern.
        /// </summary>
        public void DeleteAllValidProducts() {
            lock (collisionLock) {
                database.DropTable<ValidProductsSQ>();
                database.CreateTable<ValidProductsSQ>();
            }
            CoursesVP = new System.Collections.ObjectModel.ObservableCollection<ValidProductsSQ>(database.Table<ValidProductsSQ>());
        }

        public void DeleteAllVideoData() {
            lock (collisionLock) {
                database.DropTable<VideoData>();
                database.CreateTable<VideoData>();
            }
            VidData = new System.Collections.ObjectModel.ObservableCollection<VideoData>(database.Table<VideoData>());
        }

        public void DeleteAllLessonOrders() {
            lock (collisionLock) {
                database.DropTable<LessonOrder>();
                database.CreateTable<LessonOrder>();
            }
            LOrder = new System.Collections.ObjectModel.ObservableCollection<LessonOrder>(database.Table<LessonOrder>());
        }
    }

    public class CourseVideos : Bravatec.Xamarin.Forms.Menu.MenuContainerPage {
        public IList<VideoData> vidData;
        List<BrandingProducts> brandingProducts;
        List<ProductMedia> productMedia;
        public Dictionary<int, string> CourseList;
        MediaView mediaView;
        VideoData _videoData;
        Button btn;
        string location;
        private IVideoManager VideoManager { get; set; }
        VideoDataAccess videoDataAccess; //**Save the instance for reuse during constructor calls
        ValidProductsSQ validProduct; //**Save the instance for reuse during constructor calls
        public Grid g_Downloaded, g_CourseVideos;

        /// <summary>
        /// loc is both the address given to the MediaView and the source of the file name used to
        /// find the VideoData row.
        /// </summary>
        public CourseVideos(string loc) : base(false) {
            _videoData = new VideoData();
            videoDataAccess = new VideoDataAccess();
            location = loc;

            // The text after the last '/' is compared with VideoName. For example,
            // "courses/12/intro.mp4" gives "intro.mp4", and a loc with no '/' is compared whole.
            // Every row is loaded and filtered in memory.
            var matches = from v in videoDataAccess.GetVideoData()
                    where v.VideoName == loc.Split('/').Last()
                    select v;

            // If nothing matches, _videoData becomes null and validProduct stays null, so
            // UpdateLocalDB saves nothing.
            _videoData = matches.FirstOrDefault();
            if (_videoData != null)
                validProduct = videoDataAccess.GetValidProducts().Where(f => f.ProductID == _videoData.ProductID).FirstOrDefault(); 

            VideoManager = DependencyService.Get<IVideoManager>();
            btn = new Button();

            btn.Clicked += (sender, args) => {
                mediaView.Url = loc;
            };

            mediaView = new MediaView();
            mediaView.VerticalOptions = LayoutOptions.FillAndExpand;
            mediaView.HorizontalOptions = LayoutOptions.FillAndExpand;
            mediaView.Message = "Loading!";

            mediaView.TimeChanged += (sender, e) => {
                UpdateLocalDB(TimeSpan.FromSeconds(e.CurrentTime), TimeSpan.FromSeconds(e.Duration));
            };

            //Page Content
            var layout = new StackLayout();
            layout.HorizontalOptions = LayoutOptions.FillAndExpand;
            layout.VerticalOptions = LayoutOptions.FillAndExpand;
            layout.Children.Add(mediaView);

            Content = layout;

            // The address is set half a second after this call is posted to the main thread, so
            // Url is assigned only after the page content is in place.
            Device.BeginInvokeOnMainThread(() => DelayedShow());
        }

        private async Task DelayedShow() {
            await Task.Delay(500);
            mediaView.Url = location;
        }

        /// <summary>
        /// Each call replaces the btn field, so btn refers to the button created most recently.
        /// </summary>
        private View CreatePlayButton(string title, string localUrl) {
            btn = new Button {
                Text = title
            };

            btn.Clicked += (sender, args) => {
                mediaView.Url = localUrl;
            };

            return btn;
        }

        /// <summary>
        /// Every call updates the in-memory position, but the database is written only when the
        /// position equals the length exactly.
        /// </summary>
        private void UpdateLocalDB(TimeSpan watchedTime, TimeSpan videoLength) {
            if (_videoData != null) {
                _videoData.VideoPosition = watchedTime.TotalSeconds;

                // The ticks are compared exactly. CurrentTime 120.0 with Duration 120.0 saves the
                // row with Watched 1 and sets the product to "Complete". At 119.9, only
                // VideoPosition changes, in memory.
                if (watchedTime.Ticks == videoLength.Ticks) {
                    _videoData.Watched = 1;
                    videoDataAccess.SaveVideoData(ref _videoData);
                    if (validProduct != null) {
                        validProduct.CourseStatus = "Complete";
                        videoDataAccess.SaveValidProduct(ref validProduct);
                    }
                }
            }
        }

        public void Dispose() => mediaView.Url = null; // leaving the page stops playback

        void CourseVideos_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
        }
	}
}
