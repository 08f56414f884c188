// Plays the Silverlight plug-in's part: creates and starts the App, prints what the page shows.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using silverlightDragNDrop;
using Telerik.Windows.Controls;

var app = new App();
app.Start();
var page = (MainPage)app.RootVisual;
var grid = (DataGrid)page.FindName("GridView1");
var tree = (RadTreeView)page.FindName("Tree");

foreach (Employee employee in grid.ItemsSource)
    Console.WriteLine($"{employee.id} {employee.Name} {employee.Company}");

void PrintFolders(List<RadTreeViewItem> level, int depth)
{
    foreach (RadTreeViewItem item in level)
    {
        Console.WriteLine(new string(' ', 2 * depth) + ((TreeViewFolder)item.Item).Name);
        PrintFolders(item.Items, depth + 1);
    }
}
PrintFolders(tree.Items, 0);
