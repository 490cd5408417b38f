/*
 * A view that holds a bindable, one-way list of EntityClass items and reports selection through
 * ItemSelected. Callers pass the chosen item to NotifyItemSelected, which raises the event only
 * when a handler is attached.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenvoMex {
    // listview
    public class ExtendedListView : View {
        public static readonly BindableProperty ItemsProperty =
          BindableProperty.Create("Items", typeof(List<EntityClass>), typeof(ExtendedListView), new List<EntityClass>(), BindingMode.OneWay);

        public List<EntityClass> Items {
            get { return (List<EntityClass>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public void NotifyItemSelected(object item) {
            if (ItemSelected != null)
                ItemSelected(this, new SelectedItemChangedEventArgs(item));
        }
    }
}
