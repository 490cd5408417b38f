/*
 * Defines one SQLite row type whose columns come from its public properties, with the table
 * created by the VideoDataAccess constructor. Every property setter stores its value in a private
 * field and then raises PropertyChanged with the property's name, so bound views refresh on each
 * change. The Id is the auto-incremented key: it reads 0 until the row is first inserted, and the
 * data-access save methods use that 0 to choose between insert and update.
 */
using SQLite;

namespace FenvoMex {
    /// <summary>
    /// One stored row per downloaded video, tracking playback for one user.
    /// </summary>
    public class VideoData : System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// Backing fields, each written only through its property setter so that a change
        /// notification always follows.
        /// </summary>
        private int _id;
        private string _videoName;
        private string _associatedCourse;
        private string _fileLocation;
        private int _multiuserId;
        private int _productID;
        private int _pageId;
        private int _mediaId;
        private int _order;
        private byte _watched;
        private double _videoDuration;
        private double _videoPosition;
        private byte _synched;

        /// <summary>
        /// AutoIncrement leaves Id at 0 in new objects; Insert assigns the real key, and a nonzero
        /// Id makes SaveVideoData update instead of insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id {
            get { return _id; }
            set {
                _id = value;
                // The string passed must match the property name exactly, or bound views listening
                // for that name are not refreshed.
                OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Matched against the last '/' segment of the play location when a page opens.
        /// </summary>
        [NotNull]
        public string VideoName {
            get { return _videoName; }
            set {
                _videoName = value;
                OnPropertyChanged("VideoName");
            }
        }

        [NotNull]
        public string AssociatedCourse {
            get { return _associatedCourse; }
            set {
                _associatedCourse = value;
                OnPropertyChanged("AssociatedCourse");
            }
        }

        [NotNull]
        public string FileLocation {
            get { return _fileLocation; }
            set {
                _fileLocation = value;
                OnPropertyChanged("FileLocation");
            }
        }

        [NotNull]
        public int MultiUserId {
            get { return _multiuserId; }
            set {
                _multiuserId = value;
                OnPropertyChanged("MultiUserId");
            }
        }

        [NotNull]
        public int ProductID {
            get { return _productID; }
            set {
                _productID = value;
                OnPropertyChanged("ProductID");
            }
        }

        [NotNull]
        public int PageId {
            get { return _pageId; }
            set {
                _pageId = value;
                OnPropertyChanged("PageId");
            }
        }

        [NotNull]
        public int MediaId {
            get { return _mediaId; }
            set {
                _mediaId = value;
                OnPropertyChanged("MediaId");
            }
        }

        /// <summary>
        /// Set to 0 in the placeholder row that VideoDataAccess adds to its collection when the
        /// table is empty.
        /// </summary>
        [NotNull]
        public int Order {
            get { return _order; }
            set {
                _order = value;
                OnPropertyChanged("Order");
            }
        }

        /// <summary>
        /// A 0/1 flag, set to 1 when playback reaches the exact end.
        /// </summary>
        [NotNull]
        public byte Watched {
            get { return _watched; }
            set {
                _watched = value;
                OnPropertyChanged("Watched");
            }
        }

        [NotNull]
        public double VideoDuration {
            get { return _videoDuration; }
            set {
                _videoDuration = value;
                OnPropertyChanged("VideoDuration");
            }
        }

        /// <summary>
        /// Last playback position in seconds.
        /// </summary>
        [NotNull]
        public double VideoPosition {
            get { return _videoPosition; }
            set {
                _videoPosition = value;
                OnPropertyChanged("VideoPosition");
            }
        }

        /// <summary>
        /// A 0/1 flag; rows with Watched 1 and Synched 0 are the ones waiting to sync.
        /// </summary>
        [NotNull]
        public byte Synched {
            get { return _synched; }
            set {
                _synched = value;
                OnPropertyChanged("Synched");
            }
        }

        /// <summary>
        /// Raised once per property assignment, even when the new value equals the old one.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName) {
            // With no subscribers the event is null, and the null-conditional call makes the
            // notification a no-op.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

    }
}
