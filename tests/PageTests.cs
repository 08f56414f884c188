/*
 * Tests the page as the host drives it: xUnit makes a new instance for each test, so the
 * constructor starts a fresh App and takes the grid and tree by their XAML names, and every test
 * begins from the state Start leaves. Drags run through Dispatcher.Run like the host's, and tree
 * items are found by '|'-separated paths of their item text. The tests check the listed employees
 * and folders, which drops are allowed and their cue images, the folder selected after start, and
 * that an unhandled error goes to the page's script and leaves drags working.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using silverlightDragNDrop;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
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
        var page = (MainPage)app.RootVisual;
        grid = (DataGrid)page.FindName("GridView1");
        tree = (RadTreeView)page.FindName("Tree");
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

    /// <summary>
    /// Runs through the dispatcher as the host does, so a handler's exception goes to the App's
    /// UnhandledException and is rethrown only if left unhandled.
    /// </summary>
    DragDropOptions DragOnto(UIElement destination)
    {
        DragDropOptions options = null;
        Deployment.Current.Dispatcher.Run(() => options = RadDragAndDropManager.DragOver(grid, destination));
        return options;
    }

    DragDropOptions DragOnto(string path, DropPosition position)
    {
        RadTreeViewItem item = tree.GetItemByPath(path, "|");
        item.DropPosition = position;
        return DragOnto(item);
    }

    static string Cue(DragDropOptions options) => ((Image)options.DragCue).Source.UriSource.OriginalString;

    [Fact]
    public void SelectedRowsDropInsideInbox()
    {
        Employee[] rows = grid.ItemsSource.Cast<Employee>().ToArray();
        grid.SelectedItems.Add(rows[0]);
        grid.SelectedItems.Add(rows[2]);
        DragDropOptions options = DragOnto("1|2", DropPosition.Inside);
        Assert.Equal(DragStatus.DropPossible, options.Status);
        Assert.Equal(new[] { rows[0], rows[2] }, options.Payload);
        Assert.Equal("/images/person.png", Cue(options));
    }

    [Fact]
    public void DropsOutsideAStaffFolderAreRefused()
    {
        grid.SelectedItems.Add(grid.ItemsSource.Cast<Employee>().First());
        // Three refused drops: inside a different folder, before the item that accepts Inside, and
        // onto the tree control, which holds no folder item.
        foreach (DragDropOptions options in new[] { DragOnto("1|3", DropPosition.Inside), DragOnto("1|2", DropPosition.Before), DragOnto(tree) })
        {
            Assert.Equal(DragStatus.DropImpossible, options.Status);
            Assert.Equal("/images/close.png", Cue(options));
        }
    }

    [Fact]
    public void OutboxIsSelectedAfterStart()
    {
        RadTreeViewItem root = tree.Items[0];
        Assert.Equal(new[] { "Outbox" }, root.Items.Prepend(root).Where(i => i.IsSelected).Select(i => ((TreeViewFolder)i.Item).Name));
    }

    [Fact]
    public void UnhandledErrorIsReportedToThePage()
    {
        // Captures what HtmlWindow.Eval writes; the finally restores standard output even if Run
        // rethrows.
        TextWriter console = Console.Out;
        var page = new StringWriter();
        Console.SetOut(page);
        try
        {
            Deployment.Current.Dispatcher.Run(() => throw new InvalidOperationException("Lost \"row\""));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application Lost 'row'", page.ToString());
        // A drag after the handled error still succeeds, so the app keeps running.
        Assert.Equal(DragStatus.DropPossible, DragOnto("1|2", DropPosition.Inside).Status);
    }
}
