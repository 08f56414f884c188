using System.Linq;
using System.Windows.Controls;
using silverlightDragNDrop;
using Telerik.Windows.Controls;
using Xunit;

// Each test starts the App as the host does; one class, so they run one at a time.
public class PageTests
{
    readonly App app = new App();
    readonly DataGrid grid;
    readonly RadTreeView tree;

    public PageTests()
    {
        app.Start();
        grid = (DataGrid)((MainPage)app.RootVisual).FindName("GridView1");
        tree = (RadTreeView)((MainPage)app.RootVisual).FindName("Tree");
    }

    [Fact]
    public void StartShowsStaffAndFolders()
    {
        Assert.IsType<MainPage>(app.RootVisual);
        Assert.Equal(new[] { "0 alex Example Co", "2 Jordan Example Co", "3 Robin Example Co" },
            grid.ItemsSource.Cast<Employee>().Select(e => $"{e.id} {e.Name} {e.Company}"));
        RadTreeViewItem root = Assert.Single(tree.Items);
        Assert.Equal("Personal Folder", ((TreeViewFolder)root.Item).Name);
        Assert.Equal(new[] { "Inbox", "Outbox", "SentItems", "DeletedItems" }, root.Items.Select(i => ((TreeViewFolder)i.Item).Name));
    }
}
