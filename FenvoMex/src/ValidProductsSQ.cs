/*
 * Holds one product or course row stored in SQLite and reports each change to binding listeners.
 * Every property setter writes its backing field and then raises PropertyChanged with the
 * property's name, even when the value is unchanged.
 */
using SQLite;
using System.ComponentModel;

namespace FenvoMex {
    public class ValidProductsSQ : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private int _id;

        /// <summary>
        /// An Id of 0 means the object has not been stored. VideoDataAccess.SaveValidProduct
        /// inserts such objects, and the insert fills in the new key.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id {
            get { return _id; }
            set {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        private int _productid;

        [NotNull]
        public int ProductID {
            get { return _productid; }
            set {
                _productid = value;
                OnPropertyChanged("ProductID");
            }
        }

        private string _title;

        [NotNull]
        public string Title {
            get { return _title; }
            set {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        private int _multiuserId;

        [NotNull]
        public int MultiUserId {
            get { return _multiuserId; }
            set {
                _multiuserId = value;
                OnPropertyChanged("MultiUserId");
            }
        }

        private string _coursestatus;

        /// <summary>
        /// CourseVideos sets this to "Complete" when a video of the product has been watched to the
        /// end. The placeholder row uses "Empty".
        /// </summary>
        [NotNull]
        public string CourseStatus {
            get { return _coursestatus; }
            set {
                _coursestatus = value;
                OnPropertyChanged("CourseStatus");
            }
        }

        private byte _synched;

        /// <summary>
        /// Read as a 0/1 flag. The placeholder product is created with 0.
        /// </summary>
        [NotNull]
        public byte Synched {
            get { return _synched; }
            set {
                _synched = value;
                OnPropertyChanged("Synched");
            }
        }
    }
}
