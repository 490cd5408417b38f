using System.ComponentModel;
using SQLite;

namespace FenvoMex
{
	public class ValidProductsSQ : INotifyPropertyChanged
	{
		private int _id;
		[AutoIncrement]
		[PrimaryKey]
		public int Id
		{
			get { return _id; }
			set
			{
				_id = value;
				OnPropertyChanged("Id");
			}
		}

		private string _title;
		[NotNull]
		public string Title {
			get { return _title; }
			set
			{
				_title = value;
				OnPropertyChanged("Title");
			}
		}

		private string _courseStatus;

		[NotNull]
		public string CourseStatus {
			get { return _courseStatus; }
			set
			{
				_courseStatus = value;
				OnPropertyChanged("CourseStatus");
			}
		}

		private int _multiuserId;
		[NotNull]
		public int MultiUserId {
			get { return _multiuserId; }
			set
			{
				_multiuserId = value;
				OnPropertyChanged("MultiUserId");
			}
		}

		private int _productID;
		[NotNull]
		public int ProductID
		{
			get { return _productID; }
			set
			{
				_productID = value;
				OnPropertyChanged("ProductID");
			}
		}

		private byte _synched;
		public byte Synched
		{
			get { return _synched; }
			set
			{
				_synched = value;
				OnPropertyChanged("Synched");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

}
