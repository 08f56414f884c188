// Stand-in for the Silverlight plug-in (the host): only what src/ and its XAML use, plus the
// host's calls Start, Dispatcher.Run and the user's selection. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows.Ink { internal class InkPlaceholder { } }
namespace System.Windows.Media.Animation { internal class AnimationPlaceholder { } }
namespace System.Windows.Documents { internal class DocumentsPlaceholder { } }

namespace System.Windows
{
    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception) { ExceptionObject = exception; }
        public Exception ExceptionObject { get; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        static readonly List<UIElement> built = new List<UIElement>();

        public Application() { Current = this; }
        public static Application Current { get; private set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual { get; set; }

        /// <summary>Host: the plug-in starts the app, then each element the XAML built is loaded.</summary>
        public void Start()
        {
            // Loaded is raised only here, after Startup returns, for the elements LoadComponent
            // built since the last Start, whereas Silverlight raises Loaded as elements join the
            // live visual tree.
            Deployment.Current.Dispatcher.Run(() =>
            {
                Startup?.Invoke(this, new StartupEventArgs());
                UIElement[] loaded = built.ToArray();
                built.Clear();
                foreach (UIElement element in loaded) element.RaiseLoaded();
            });
        }

        internal void RaiseUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);

        /// <summary>Reads "/assembly;component/name" from the assembly's embedded resources into the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
                Fill(component, XElement.Load(stream), component);
        }

        static void Fill(object target, XElement element, object component)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                int dot = name.IndexOf('.');
                EventInfo handler = type.GetEvent(name);
                PropertyInfo property = type.GetProperty(name);
                // A "{Binding X}" value becomes a Binding whose path is everything between the
                // prefix and the closing brace, and any other value stays a string; unlike
                // Silverlight's XAML parser, no type converter runs, so a property is set only
                // when its type accepts the string or Binding as is.
                object setting = value.StartsWith("{Binding ") ? new Binding(value[9..^1]) : value;
                if (attribute.Name.Namespace == Xaml)
                {
                    if (name == "Name" && component is FrameworkElement scope) scope.names[value] = target;
                }
                else if (dot > 0)
                    TypeNamed(name[..dot])?.GetMethod("Set" + name[(dot + 1)..])?.Invoke(null, new[] { target, value });
                else if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, value));
                else if (property != null && property.PropertyType.IsInstanceOfType(setting))
                    property.SetValue(target, setting);
            }
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                int dot = name.IndexOf('.');
                if (dot > 0)
                {
                    PropertyInfo property = type.GetProperty(name[(dot + 1)..]);
                    XElement inner = child.Elements().FirstOrDefault();
                    if (property != null && inner != null) property.SetValue(target, Build(inner, target, component));
                }
                else if (type.GetProperty("Children")?.GetValue(target) is IList children)
                    children.Add(Build(child, target, component));
                else
                    type.GetProperty("Content")?.SetValue(target, Build(child, target, component));
            }
        }

        static object Build(XElement element, object parent, object component)
        {
            object instance = Activator.CreateInstance(TypeNamed(element.Name.LocalName));
            if (instance is UIElement uiElement)
            {
                uiElement.Parent = parent as UIElement;
                built.Add(uiElement);
            }
            Fill(instance, element, component);
            return instance;
        }

        static Type TypeNamed(string name) => typeof(Application).Assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name);
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Dispatcher
    {
        readonly Queue<Action> queued = new Queue<Action>();

        /// <summary>
        /// Queued actions run only at the end of the next Dispatcher.Run, after its user action,
        /// unlike Silverlight's UI dispatcher, which runs them from its own message loop.
        /// </summary>
        public void BeginInvoke(Action action) => queued.Enqueue(action);

        /// <summary>Host: runs one user action; what it throws goes to Application.UnhandledException.</summary>
        public void Run(Action userAction)
        {
            try
            {
                userAction();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs(exception);
                Application.Current?.RaiseUnhandledException(e);
                if (!e.Handled) throw;
            }
            while (queued.Count > 0) queued.Dequeue()();
        }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public UIElement Parent { get; internal set; }
        public event RoutedEventHandler Loaded;
        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();
        public object FindName(string name) => names.GetValueOrDefault(name);
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { }
    public class UserControl : Control { public UIElement Content { get; set; } }
    public class Grid : FrameworkElement { public List<UIElement> Children { get; } = new List<UIElement>(); }
    public class Image : FrameworkElement { public Media.Imaging.BitmapImage Source { get; set; } }
    public class TextBlock : FrameworkElement { public string Text { get; set; } }

    public class DataGrid : Control
    {
        public IEnumerable ItemsSource { get; set; }
        /// <summary>The user's selection: the host fills it.</summary>
        public IList SelectedItems { get; } = new List<object>();
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; }
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        public Binding(string path) { Path = path; }
        public string Path { get; }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    /// <summary>The page's script engine: the script is written to standard output.</summary>
    public class HtmlWindow
    {
        /// <summary>
        /// Writes the script and returns null, where a browser would run it and return its result.
        /// </summary>
        public object Eval(string code)
        {
            Console.WriteLine(code);
            return null;
        }
    }
}
