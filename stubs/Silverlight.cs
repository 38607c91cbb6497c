// Stand-in for the Silverlight 5 runtime: the System.Windows types that src/ and its XAML use, the UI
// thread's Dispatcher, and Application.LoadComponent building an element tree from the XAML.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
  public enum Visibility { Visible, Collapsed }

  public class RoutedEventArgs : EventArgs { }

  public class StartupEventArgs : EventArgs { }

  public class PropertyPath
  {
    public PropertyPath(string path)
    {
      Path = path;
    }

    public string Path { get; }
  }

  public class DependencyObject
  {
    public Dispatcher Dispatcher { get; } = Dispatcher.Current;
  }

  public class UIElement : DependencyObject
  {
    public Visibility Visibility { get; set; }
  }

  public class FrameworkElement : UIElement
  {
    internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

    public object FindName(string name)
    {
      return names.TryGetValue(name, out var element) ? element : null;
    }
  }

  public class Application
  {
    public Application()
    {
      Dispatcher.Current = new Dispatcher();
    }

    public UIElement RootVisual { get; set; }
    public event EventHandler<StartupEventArgs> Startup;

    // What the plug-in does once the application is created.
    public void Start()
    {
      Startup?.Invoke(this, new StartupEventArgs());
    }

    public static void LoadComponent(object component, Uri resourceLocator)
    {
      var path = resourceLocator.OriginalString.Split(new[] { ";component/" }, StringSplitOptions.None)[1];
      using (var stream = component.GetType().Assembly.GetManifestResourceStream(path))
        Load(component, XElement.Load(stream), component);
    }

    static void Load(object target, XElement element, object component)
    {
      var type = target.GetType();
      // Attribute values become an enum, a Binding that keeps only its Path, or the raw string;
      // Silverlight's XAML parser also converts other property types and reads the rest of a
      // binding.
      foreach (var attribute in element.Attributes())
      {
        var name = attribute.Name.LocalName;
        if (name == "Name" && attribute.Name.NamespaceName == "http://schemas.microsoft.com/winfx/2006/xaml")
          ((FrameworkElement)component).names[attribute.Value] = target;
        else if (attribute.Name.Namespace != XNamespace.None)
          continue;
        else if (type.GetEvent(name) is var e && e != null)
          e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, attribute.Value));
        else if (type.GetProperty(name) is var p && p != null)
          p.SetValue(target, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, attribute.Value)
            : p.PropertyType == typeof(Binding) ? new Binding { Path = new PropertyPath(Regex.Match(attribute.Value, @"Path=(\w+)").Groups[1].Value) }
            : attribute.Value);
      }
      foreach (var child in element.Elements())
      {
        var dot = child.Name.LocalName.IndexOf('.');
        if (dot < 0 && target is Panel panel)
          panel.Children.Add((UIElement)Create(child, component));
        else if (dot < 0)
          ((UserControl)target).Content = (UIElement)Create(child, component);
        else if (type.GetProperty(child.Name.LocalName.Substring(dot + 1))?.GetValue(target) is IList list)
          foreach (var item in child.Elements())
            list.Add(Create(item, component));
      }
    }

    static object Create(XElement element, object component)
    {
      var target = Activator.CreateInstance(typeof(Application).Assembly.GetTypes()
        .First(t => t.Name == element.Name.LocalName && t.Namespace.StartsWith("System.Windows")));
      Load(target, element, component);
      return target;
    }
  }
}

namespace System.Windows.Controls
{
  public class Control : FrameworkElement { }

  public class UserControl : Control
  {
    public UIElement Content { get; set; }
  }

  public class Panel : FrameworkElement
  {
    public List<UIElement> Children { get; } = new List<UIElement>();
  }

  public class Grid : Panel { }

  public class StackPanel : Panel { }

  public class Button : Control
  {
    public object Content { get; set; }
    public event EventHandler<RoutedEventArgs> Click;

    /// <summary>
    /// Public here so the host can press buttons; in Silverlight, OnClick is a protected method of
    /// ButtonBase.
    /// </summary>
    public void OnClick()
    {
      Click?.Invoke(this, new RoutedEventArgs());
    }
  }

  public class TextBox : Control
  {
    public string Text { get; set; }
  }

  public class TextBlock : FrameworkElement
  {
    public string Text { get; set; }
  }

  public class DataGrid : Control
  {
    public IEnumerable ItemsSource { get; set; }
    public List<DataGridColumn> Columns { get; } = new List<DataGridColumn>();
  }

  public class DataGridColumn : DependencyObject
  {
    public object Header { get; set; }
    public Binding Binding { get; set; }
  }

  public class DataGridCheckBoxColumn : DataGridColumn { }

  public class DataGridTextColumn : DataGridColumn { }
}

namespace System.Windows.Data
{
  public class Binding
  {
    public PropertyPath Path { get; set; }
  }
}

namespace System.Windows.Threading
{
  public class Dispatcher
  {
    internal static Dispatcher Current;
    readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

    public void BeginInvoke(Action a)
    {
      // The action is only queued until RunUntilIdle runs it; a Silverlight UI thread runs queued
      // work unprompted, and its BeginInvoke returns a DispatcherOperation.
      queue.Add(a);
    }

    // Runs the queued work on the calling thread, the UI thread, until none has come for two seconds.
    public void RunUntilIdle()
    {
      while (queue.TryTake(out var a, 2000))
        a();
    }
  }
}

namespace System.Windows.Documents { }

namespace System.Windows.Ink { }

namespace System.Windows.Media.Animation { }
