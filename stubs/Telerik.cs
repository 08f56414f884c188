// Stand-in for the Telerik controls that the page uses: RadTreeView and RadDragAndDropManager,
// with routed drag-and-drop events. Nothing is drawn; the host's DragOver plays the user's mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows
{
    public class RoutedEvent { }

    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }

    public static class RoutedEventExtensions
    {
        static readonly ConditionalWeakTable<UIElement, List<(RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)>> handlers = new();

        public static void AddHandler(this UIElement element, RoutedEvent routedEvent, Delegate handler, bool handledEventsToo)
        {
            handlers.GetOrCreateValue(element).Add((routedEvent, handler, handledEventsToo));
        }

        /// <summary>Calls the handlers on the element, then on each Parent; once handled, only those added with handledEventsToo.</summary>
        internal static void Raise(UIElement element, RoutedEvent routedEvent, RadRoutedEventArgs e)
        {
            for (UIElement current = element; current != null; current = current.Parent)
                if (handlers.TryGetValue(current, out var list))
                    foreach (var entry in list)
                        if (entry.routedEvent == routedEvent && (entry.handledEventsToo || !e.Handled))
                            ((dynamic)entry.handler)(current, (dynamic)e);
        }
    }
}

namespace Telerik.Windows.Controls
{
    public enum DropPosition { Before, Inside, After }

    public class HierarchicalDataTemplate
    {
        public Binding ItemsSource { get; set; }
        public object Content { get; set; }
    }

    public static class TextSearch
    {
        public static void SetTextPath(RadTreeView element, string path) { element.TextPath = path; }
    }

    public class RadTreeView : Control
    {
        internal string TextPath;

        public HierarchicalDataTemplate ItemTemplate { get; set; }
        public List<RadTreeViewItem> Items { get; } = new List<RadTreeViewItem>();

        /// <summary>Makes a container for each item, and below it for the items that ItemTemplate.ItemsSource names.</summary>
        public IEnumerable ItemsSource
        {
            set
            {
                Items.Clear();
                AddContainers(Items, this, value);
            }
        }

        void AddContainers(List<RadTreeViewItem> level, UIElement parent, IEnumerable items)
        {
            string path = ItemTemplate?.ItemsSource?.Path;
            foreach (object item in items ?? Array.Empty<object>())
            {
                var container = new RadTreeViewItem { Item = item, Parent = parent };
                level.Add(container);
                if (path != null) AddContainers(container.Items, container, item.GetType().GetProperty(path)?.GetValue(item) as IEnumerable);
            }
        }

        /// <summary>Each part of the path matches the next level's item text; null when a part matches nothing.</summary>
        public RadTreeViewItem GetItemByPath(string path, string separator)
        {
            RadTreeViewItem found = null;
            List<RadTreeViewItem> level = Items;
            foreach (string part in path.Split(separator))
            {
                found = level.Find(container => TextOf(container.Item) == part);
                if (found == null) return null;
                level = found.Items;
            }
            return found;
        }

        string TextOf(object item) => (TextPath == null ? item : item.GetType().GetProperty(TextPath)?.GetValue(item))?.ToString();
    }

    public class RadTreeViewItem : Control
    {
        public object Item { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>Set by the host: where the pointer is over the item.</summary>
        public DropPosition DropPosition { get; set; }
        public List<RadTreeViewItem> Items { get; } = new List<RadTreeViewItem>();
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    /// <summary>
    /// Only the hover statuses exist here; Telerik's DragStatus also has completion and cancel
    /// values such as DropComplete, and DragOver never releases the pointer, so no drop is ever
    /// completed.
    /// </summary>
    public enum DragStatus { DragQuery, DropSourceQuery, DropDestinationQuery, DropPossible, DropImpossible }

    public class DragDropOptions
    {
        public object Source { get; set; }
        public object Destination { get; set; }
        public DragStatus Status { get; set; }
        public object Payload { get; set; }
        public object DragCue { get; set; }
        public object ArrowCue { get; set; }
    }

    public class DragDropEventArgs : RadRoutedEventArgs
    {
        public DragDropOptions Options { get; internal set; }
    }

    public class DragDropQueryEventArgs : DragDropEventArgs
    {
        public bool? QueryResult { get; set; }
    }

    public static class RadDragAndDropManager
    {
        public static readonly RoutedEvent DragQueryEvent = new RoutedEvent(), DragInfoEvent = new RoutedEvent(),
            DropQueryEvent = new RoutedEvent(), DropInfoEvent = new RoutedEvent();

        public static void AddDragQueryHandler(UIElement element, EventHandler<DragDropQueryEventArgs> handler) => element.AddHandler(DragQueryEvent, handler, false);
        public static void AddDragInfoHandler(UIElement element, EventHandler<DragDropEventArgs> handler) => element.AddHandler(DragInfoEvent, handler, false);
        public static Control GenerateArrowCue() => new Control();

        /// <summary>Host: the user presses on the source and holds the pointer over the destination.</summary>
        public static DragDropOptions DragOver(UIElement source, UIElement destination)
        {
            var options = new DragDropOptions { Source = source };
            if (!Query(source, DragQueryEvent, options, DragStatus.DragQuery)) return options;
            options.Destination = destination;
            bool destinationAgrees = Query(destination, DropQueryEvent, options, DragStatus.DropDestinationQuery);
            bool sourceAgrees = Query(source, DragQueryEvent, options, DragStatus.DropSourceQuery);
            options.Status = destinationAgrees && sourceAgrees ? DragStatus.DropPossible : DragStatus.DropImpossible;
            RoutedEventExtensions.Raise(destination, DropInfoEvent, new DragDropEventArgs { Options = options });
            RoutedEventExtensions.Raise(source, DragInfoEvent, new DragDropEventArgs { Options = options });
            return options;
        }

        static bool Query(UIElement element, RoutedEvent routedEvent, DragDropOptions options, DragStatus status)
        {
            options.Status = status;
            var e = new DragDropQueryEventArgs { Options = options };
            RoutedEventExtensions.Raise(element, routedEvent, e);
            return e.QueryResult == true;
        }
    }
}
