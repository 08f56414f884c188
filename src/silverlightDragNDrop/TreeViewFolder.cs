/*
 * Describes one node of the folder tree: an id, a display name, a flag read by the page's drop
 * check, and a list of child nodes. The children are typed as object, so nodes of any kind can be
 * nested under a folder.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace silverlightDragNDrop
{
    /// <summary>
    /// A folder node in the tree; only folders with CanContainEmployees set accept dropped staff.
    /// </summary>
    public class TreeViewFolder
    {
        private int _id;
        private string _Name;         
        /// <summary>
        /// Created once in the constructor; Children hands out this same collection, so callers add
        /// nodes to it directly.
        /// </summary>
        private ObservableCollection<object> children;     
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool canContainEmployees;
     
        public TreeViewFolder()
        { 
            children = new ObservableCollection<object>();
        }
 
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public bool CanContainEmployees
        {
            get { return canContainEmployees; }
            set { canContainEmployees = value; }
        }
 
        public IList<object> Children
        {
            get { return children; }
        }
    }
}
