// What Silverlight's build generates from MainPage.xaml's x:Class and x:Name.
namespace silverlightDragNDrop
{
    public partial class MainPage : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.DataGrid GridView1;
        internal Telerik.Windows.Controls.RadTreeView Tree;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/silverlightDragNDrop;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.GridView1 = ((System.Windows.Controls.DataGrid)(this.FindName("GridView1")));
            this.Tree = ((Telerik.Windows.Controls.RadTreeView)(this.FindName("Tree")));
        }
    }
}
