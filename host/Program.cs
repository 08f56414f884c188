// Plays the Silverlight plug-in's part: creates and starts the App, prints what the page shows,
// and is the user's mouse: selects rows and drags them onto the folder tree.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using silverlightDragNDrop;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

// Starts the App through the stub host, prints the grid's employees and the folder tree, selects
// the first and last rows, and plays three drags of them over tree items found by '|'-separated
// text paths, printing each status and cue image. It then prints the one selected folder and drags
// over the tree control itself. Each drag runs inside Dispatcher.Run, so a handler's exception
// reaches the App's UnhandledException and actions queued with BeginInvoke run afterwards.
var app = new App();
app.Start();
var page = (MainPage)app.RootVisual;
var grid = (DataGrid)page.FindName("GridView1");
var tree = (RadTreeView)page.FindName("Tree");

foreach (Employee employee in grid.ItemsSource)
    Console.WriteLine($"{employee.id} {employee.Name} {employee.Company}");

// Depth-first, each item before its children: the root comes at depth 0, its folders at depth 1.
IEnumerable<(RadTreeViewItem item, int depth)> Folders(List<RadTreeViewItem> level, int depth) =>
    level.SelectMany(item => Folders(item.Items, depth + 1).Prepend((item, depth)));
string NameOf(RadTreeViewItem item) => ((TreeViewFolder)item.Item).Name;
foreach (var (item, depth) in Folders(tree.Items, 0))
    Console.WriteLine(new string(' ', 2 * depth) + NameOf(item));

grid.SelectedItems.Add(grid.ItemsSource.Cast<Employee>().First());
grid.SelectedItems.Add(grid.ItemsSource.Cast<Employee>().Last());
DragDropOptions DragOver(UIElement destination)
{
    DragDropOptions options = null;
    Deployment.Current.Dispatcher.Run(() => options = RadDragAndDropManager.DragOver(grid, destination));
    return options;
}
void DragOnto(string path, DropPosition position)
{
    RadTreeViewItem item = tree.GetItemByPath(path, "|");
    item.DropPosition = position;
    DragDropOptions options = DragOver(item);
    Console.WriteLine($"{NameOf(item)} ({position}): {options.Status}, cue {((Image)options.DragCue).Source.UriSource}");
}
DragOnto("1|2", DropPosition.Inside);
DragOnto("1|3", DropPosition.Inside);
DragOnto("1|2", DropPosition.Before);

// Single throws unless exactly one folder is selected.
Console.WriteLine("Selected folder: " + NameOf(Folders(tree.Items, 0).Single(folder => folder.item.IsSelected).item));

Console.WriteLine("Drag onto the tree itself: " + DragOver(tree).Status);
