/*
 * Sets up a page where employees are dragged from a grid onto a folder tree. The constructor fills
 * both collections, registers drag handlers on the grid and drop handlers on the tree, then binds
 * the grid. When a drag starts, OnDragQuery packs the grid's selected employees as the payload and
 * sets an image cue. While hovering, OnDropQuery decides whether the tree item under the pointer
 * accepts the drop, and OnDropInfo swaps the cue image to match that outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows;
using Telerik.Windows.Controls.DragDrop;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace silverlightDragNDrop 
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Items source for GridView1; filled by LoadEmployee before the binding is set.
        /// </summary>
        private ObservableCollection<Employee> _employee = new ObservableCollection<Employee>();
        private ObservableCollection<object> folders = new ObservableCollection<object>();
        /// <summary>
        /// Stays 0 and is read only for the first employee, so the sample ids come out as 0, 2 and
        /// 3.
        /// </summary>
        private int tempid = 0;
        public MainPage()
        {
            InitializeComponent();

            LoadEmployee();
            LoadTreeFolders();

            // Drag-side handlers go on the grid, making it the drag source.
            RadDragAndDropManager.AddDragQueryHandler(GridView1, new EventHandler<DragDropQueryEventArgs>(this.OnDragQuery));
            RadDragAndDropManager.AddDragInfoHandler(GridView1, new EventHandler<DragDropEventArgs>(this.OnDragInfo));
            // Passing true as the last argument lets these handlers run even when a nested tree
            // element has already marked the routed event handled.
            Tree.AddHandler(RadDragAndDropManager.DropQueryEvent, new EventHandler<DragDropQueryEventArgs>(this.OnDropQuery), true);
            Tree.AddHandler(RadDragAndDropManager.DropInfoEvent, new EventHandler<DragDropEventArgs>(this.OnDropInfo), true);
            GridView1.ItemsSource = _employee;
            

        }

        private void OnDropInfo(object sender, DragDropEventArgs e)
        {
            Image dragCue = e.Options.DragCue as Image;
            if (dragCue != null)
            {
                // DropPossible follows a true QueryResult from OnDropQuery, so the person image
                // shows over an accepted folder and the close image shows anywhere else.
                if (e.Options.Status == DragStatus.DropPossible)
                {
                    dragCue.Source = new BitmapImage(new Uri("/images/person.png", UriKind.RelativeOrAbsolute));
                }

                else
                {
                    dragCue.Source = new BitmapImage(new Uri("/images/close.png", UriKind.RelativeOrAbsolute));
                }
            }
        }

        private void OnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            RadTreeViewItem destinationItem = e.Options.Destination as RadTreeViewItem;
            System.Windows.Controls.Control source = e.Options.Source as System.Windows.Controls.Control;
            IList<Employee> payload = e.Options.Payload as IList<Employee>;
            if (e.Options.Status == DragStatus.DropDestinationQuery)
            {
                if (destinationItem != source)
                {
                    e.QueryResult = true;
                    e.Handled = true;
                }
                else
                {
                    e.QueryResult = false;
                }
                    // Whatever QueryResult the branch above set is replaced here, so only the
                    // folder check decides; e.Handled set above stays. A null destination yields a
                    // null folder through ?. and so a false result.
                    TreeViewFolder folder = destinationItem?.Item as TreeViewFolder;
                    if (folder == null)
                    {
                        e.QueryResult = false;
                    }
                    else
                    {
                        // For example, dropping inside Inbox gives true, inside Outbox gives false
                        // because its flag was never set, and dropping before or after Inbox gives
                        // false because the position is not Inside.
                        e.QueryResult = folder.CanContainEmployees && destinationItem.DropPosition == DropPosition.Inside;
                    }
            }
        }
        private void OnDragInfo(object sender, DragDropEventArgs e)
        {
        }

        private void OnDragQuery(object sender, DragDropQueryEventArgs e)
        {
            // DragQuery fires as the drag starts. ToList takes a snapshot of the current
            // selection, and the List<Employee> it returns satisfies the IList<Employee> cast in
            // OnDropQuery.
            if (e.Options.Status == DragStatus.DragQuery)
            {
                e.QueryResult = true;
                e.Options.Payload = GridView1.SelectedItems.Cast<Employee>().ToList();
                e.Options.ArrowCue = RadDragAndDropManager.GenerateArrowCue();
                Image image = new Image { Source = new BitmapImage(new Uri("/images/person.png", UriKind.RelativeOrAbsolute)) };
                e.Options.DragCue = image;
            }

            // Confirms the grid as a valid drag source so the drag can continue.
            if (e.Options.Status == DragStatus.DropSourceQuery)
            {
                e.QueryResult = true;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds three sample employees in a fixed order, which is the order the grid shows them.
        /// </summary>
        private void LoadEmployee()
        {
            Employee obj = new Employee();
            obj.id = tempid;
            obj.Name = "alex";
            obj.Company = "Example Co";

            Employee obj2 = new Employee();
            obj2.id = 2;
            obj2.Name = "Jordan";
            obj2.Company = "Example Co";

            Employee obj3 = new Employee();
            obj3.id = 3;
            obj3.Name = "Robin";
            obj3.Company = "Example Co";

            this._employee.Add(obj);
            this._employee.Add(obj2);
            this._employee.Add(obj3);


        }
        /// <summary>
        /// Builds one root folder with four children. Only the root and Inbox set
        /// CanContainEmployees; the other three keep the default false and so reject drops.
        /// </summary>
        private void LoadTreeFolders()
        {
            TreeViewFolder root = new TreeViewFolder();
            root.Id = 1;
            root.Name = "Personal Folder";
            root.CanContainEmployees = true;

            TreeViewFolder inbox = new TreeViewFolder();
            inbox.Id = 2;
            inbox.Name = "Inbox";
            // Inbox is added before its flag is set; this order is harmless because the collection
            // holds the same object.
            root.Children.Add(inbox);
            inbox.CanContainEmployees = true;

            TreeViewFolder outbox = new TreeViewFolder();
            outbox.Id = 3;
            outbox.Name = "Outbox";
            root.Children.Add(outbox);

            TreeViewFolder sentItems = new TreeViewFolder();
            sentItems.Id = 4;
            sentItems.Name = "SentItems";
            root.Children.Add(sentItems);

            TreeViewFolder deletedItems = new TreeViewFolder();
            deletedItems.Id = 5;
            deletedItems.Name = "DeletedItems";
            root.Children.Add(deletedItems);

            folders.Add(root);

            // The tree is given only the root in its top-level list; the four subfolders are
            // reachable only through root.Children.
            Tree.ItemsSource = folders;
        }

        private void OnSelect(object sender, RoutedEventArgs e) 
        { 
            // The path is built from folder Ids joined by "|", and the call's result is used
            // without a null check.
            RadTreeViewItem tvi = Tree.GetItemByPath("1|3", "|"); 
            tvi.IsSelected = true; 
        }
    }
}
