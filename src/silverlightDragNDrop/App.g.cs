// What Silverlight's build generates from App.xaml's x:Class.
namespace silverlightDragNDrop
{
    public partial class App : System.Windows.Application
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/silverlightDragNDrop;component/App.xaml", System.UriKind.Relative));
        }
    }
}
