// Stand-in for DevExpress WPF (bars): the library is not served here. Plain WPF buttons doing the
// same work; only the types and members this project uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(ContentControl item) { Item = item; }
        public ContentControl Item { get; }
    }

    public class BarButtonItem : Button
    {
        public event ItemClickEventHandler ItemClick;

        protected override void OnClick()
        {
            base.OnClick();
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarSplitButtonItem : BarButtonItem
    {
    }

    public class BarCheckItem : ToggleButton
    {
        public event ItemClickEventHandler ItemClick;

        protected override void OnClick()
        {
            base.OnClick();
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    /// <summary>A button that opens its items in a drop-down; a click on an item closes it.</summary>
    [ContentProperty("Items")]
    public class BarSubItem : Button
    {
        readonly StackPanel panel = new StackPanel();
        readonly Popup popup = new Popup { StaysOpen = false };

        public BarSubItem()
        {
            popup.Child = new Border { Child = panel, Background = SystemColors.MenuBrush, BorderBrush = SystemColors.ActiveBorderBrush, BorderThickness = new Thickness(1) };
            popup.PlacementTarget = this;
            panel.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => popup.IsOpen = false));
        }

        public UIElementCollection Items => panel.Children;

        protected override void OnClick()
        {
            base.OnClick();
            popup.IsOpen = true;
        }
    }

    public class BarStaticItem : Label
    {
    }
}
