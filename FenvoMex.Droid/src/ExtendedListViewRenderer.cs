/*
 * Binds the element's Items list to a native expandable list through a small adapter. A new
 * adapter is built whenever a new element arrives or the Items property is given a new value, and
 * each adapter keeps the list instance it was handed. A child tap is mapped back, by group and
 * child position, to the same Element.Items entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using View = Android.Views.View;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using FenvoMex;
using FenvoMex.Droid;

[assembly: ExportRenderer(typeof(ExtendedListView), typeof(ExtendedListViewRenderer))]
namespace FenvoMex.Droid
{
    /// <summary>
    /// Shows ExtendedListView.Items in an ExpandableListView: groups with their title and state icon,
    /// children with their title. A child tap calls the child's OnClickListener and NotifyItemSelected.
    /// </summary>
    public class ExtendedListViewRenderer : ViewRenderer<ExtendedListView, ExpandableListView>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ExtendedListView> e)
        {
            base.OnElementChanged(e);

            // The native view and its click handler are created only once, so a later element
            // change does not subscribe the handler twice.
            if (Control == null)
            {
                var listView = new ExpandableListView(Context);
                listView.ChildClick += OnChildClick;
                SetNativeControl(listView);
            }

            // A null Items list is shown as an empty list, because the adapter swaps null for one.
            if (e.NewElement != null)
                Control.SetAdapter(new EntityListAdapter(Context, e.NewElement.Items));
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only assigning a new Items value triggers a rebuild; adding or removing entries in
            // the current list raises no property change here.
            if (e.PropertyName == ExtendedListView.ItemsProperty.PropertyName)
                Control.SetAdapter(new EntityListAdapter(Context, Element.Items));
        }

        void OnChildClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            // Indexes Element.Items directly with the native positions, which match the adapter as
            // long as both read the same list.
            var child = Element.Items[e.GroupPosition].ChildItems[e.ChildPosition];

            if (child.OnClickListener != null)
                child.OnClickListener(child);

            Element.NotifyItemSelected(child);
            // Marks the click as consumed so the list takes no default action of its own.
            e.Handled = true;
        }
    }

    /// <summary>
    /// The adapter works only from positions. GetGroup and GetChild return null, and row views are
    /// built straight from the items list.
    /// </summary>
    class EntityListAdapter : BaseExpandableListAdapter
    {
        readonly Context context;
        readonly List<EntityClass> items;

        public EntityListAdapter(Context context, List<EntityClass> items)
        {
            this.context = context;
            this.items = items ?? new List<EntityClass>();
        }

        public override int GroupCount => items.Count;
        /// <summary>
        /// Ids are simply positions, so they are not stable across changes to the list.
        /// </summary>
        public override bool HasStableIds => false;

        /// <summary>
        /// A group whose ChildItems is null counts as having no children.
        /// </summary>
        public override int GetChildrenCount(int groupPosition) => items[groupPosition].ChildItems?.Count ?? 0;
        public override Java.Lang.Object GetGroup(int groupPosition) => null;
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) => null;
        public override long GetGroupId(int groupPosition) => groupPosition;
        public override long GetChildId(int groupPosition, int childPosition) => childPosition;
        public override bool IsChildSelectable(int groupPosition, int childPosition) => true;

        /// <summary>
        /// Builds a fresh row on every call and ignores convertView. SelectedStateIcon is placed
        /// only in the image's ContentDescription.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var item = items[groupPosition];
            var row = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            row.AddView(new TextView(context) { Text = item.Title });
            row.AddView(new ImageView(context) { ContentDescription = item.SelectedStateIcon });
            return row;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            return new TextView(context) { Text = items[groupPosition].ChildItems[childPosition].Title };
        }
    }
}
