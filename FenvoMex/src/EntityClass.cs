// EntityClass: a group or child row of ExtendedListView.
using System;
using System.Collections.Generic;

namespace FenvoMex
{
    public class EntityClass
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public bool IsSelected { get; set; }
        public string SelectedStateIcon { get; set; }
        public List<EntityClass> ChildItems { get; set; }
        public string FileLocation { get; set; }
        /// <summary>Called when the row is tapped.</summary>
        public Action<EntityClass> OnClickListener { get; set; }
        public int ProductID { get; set; }
        public int ItemOrder { get; set; }
    }
}
