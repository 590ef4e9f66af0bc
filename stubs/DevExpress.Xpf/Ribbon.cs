// Stand-in for DevExpress WPF (ribbon): the library is not served here. Plain WPF panels, tabs and
// buttons doing the same work; only the types and members this project uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Ribbon
{
    /// <summary>The ribbon's pages, with a "File" button that drops down the application menu.</summary>
    public class RibbonControl : DockPanel
    {
        readonly Popup menu = new Popup { StaysOpen = false };

        public RibbonControl()
        {
            var file = new Button { Content = "File", VerticalAlignment = VerticalAlignment.Top };
            file.Click += (s, e) => menu.IsOpen = true;
            menu.PlacementTarget = file;
            SetDock(file, Dock.Left);
            Children.Add(file);
        }

        public object ApplicationMenu
        {
            get { return menu.Child; }
            set { menu.Child = new Border { Child = (UIElement)value, Background = SystemColors.WindowBrush }; }
        }
    }

    public class BackstageViewControl : StackPanel
    {
    }

    /// <summary>Content is the caption; ControlPane is shown under it.</summary>
    public class BackstageTabItem : ContentControl
    {
        public static readonly DependencyProperty ControlPaneProperty =
            DependencyProperty.Register("ControlPane", typeof(object), typeof(BackstageTabItem));

        public object ControlPane
        {
            get { return GetValue(ControlPaneProperty); }
            set { SetValue(ControlPaneProperty, value); }
        }

        public BackstageTabItem()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var pane = new FrameworkElementFactory(typeof(ContentPresenter));
            pane.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ControlPaneProperty));
            panel.AppendChild(pane);
            Template = new ControlTemplate(typeof(BackstageTabItem)) { VisualTree = panel };
        }
    }

    public class BackstageButtonItem : ContentControl
    {
        public event EventHandler Click;

        public BackstageButtonItem() { Cursor = Cursors.Hand; Padding = new Thickness(20, 5, 20, 5); }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RibbonDefaultPageCategory : TabControl
    {
    }

    [ContentProperty("Groups")]
    public class RibbonPage : TabItem
    {
        readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };

        public RibbonPage() { Content = panel; }

        public string Caption { get { return Header as string; } set { Header = value; } }

        public UIElementCollection Groups => panel.Children;
    }

    [ContentProperty("Items")]
    public class RibbonPageGroup : GroupBox
    {
        readonly WrapPanel panel = new WrapPanel();

        public RibbonPageGroup() { Content = panel; }

        public string Caption { get { return Header as string; } set { Header = value; } }

        public UIElementCollection Items => panel.Children;
    }

    public class RibbonStatusBarControl : StatusBar
    {
        public ItemCollection LeftItems => Items;
    }
}
