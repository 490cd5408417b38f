/*
 * SQLite row linking an order string to a course number, raising PropertyChanged on every property
 * set, even when the value is unchanged.
 */
using System.ComponentModel;
using SQLite;

namespace FenvoMex
{
	public class LessonOrder : INotifyPropertyChanged
	{
		private int _id;
		/// <summary>
		/// SQLite assigns the key on insert.
		/// </summary>
		[PrimaryKey]
		[AutoIncrement]
		public int Id {
			get { return _id; }
			set 
			{
				_id = value;
				OnPropertyChanged("Id");
			}
		}
		private string _order;
		/// <summary>
		/// NotNull makes SQLite refuse rows whose Order is null.
		/// </summary>
		[NotNull]
		public string Order {
			get { return _order; }
			set
			{
				_order = value;
				OnPropertyChanged("Order");
			}
		}
		private int _course;
		[NotNull]
		public int Course {
			get { return _course; }
			set
			{
				_course = value;
				OnPropertyChanged("Course");
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// Skips raising the event when nobody subscribes.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

}
