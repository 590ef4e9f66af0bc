// Stand-in for DevExpress WPF (grid): the library is not served here. A plain WPF DataGrid doing
// the same work; only the types and members this project uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew }

    public enum MultiSelectMode { None, Row }

    public class GridColumn : FrameworkContentElement
    {
        public string FieldName { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
    }

    public class TableView : FrameworkContentElement
    {
        public bool ShowCheckBoxSelectorColumn { get; set; }
    }

    /// <summary>
    /// Shows the rows of ItemsSource (a list or a DataTable). Row handles are the rows' positions;
    /// the check box column, when the view asks for it, keeps its own set of checked rows, apart
    /// from the DataGrid's row selection.
    /// </summary>
    public class GridControl : ContentControl
    {
        readonly DataGrid grid = new DataGrid { IsReadOnly = true, CanUserAddRows = false };
        readonly HashSet<object> checkedRows = new HashSet<object>();
        readonly TextBlock loadingPanel = new TextBlock { Text = "Loading...", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };

        public GridControl()
        {
            var host = new System.Windows.Controls.Grid();
            host.Children.Add(grid);
            host.Children.Add(loadingPanel);
            Content = host;
            grid.AutoGeneratingColumn += (s, e) =>
            {
                var declared = Columns.FirstOrDefault(c => c.FieldName == e.PropertyName);
                if (declared != null && declared.HeaderTemplate != null)
                    e.Column.HeaderTemplate = declared.HeaderTemplate;
            };
        }

        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public TableView View { get; set; }

        public AutoGenerateColumnsMode AutoGenerateColumns
        {
            get { return grid.AutoGenerateColumns ? AutoGenerateColumnsMode.AddNew : AutoGenerateColumnsMode.None; }
            set { grid.AutoGenerateColumns = value == AutoGenerateColumnsMode.AddNew; }
        }

        public MultiSelectMode SelectionMode
        {
            get { return grid.SelectionMode == DataGridSelectionMode.Extended ? MultiSelectMode.Row : MultiSelectMode.None; }
            set { grid.SelectionMode = value == MultiSelectMode.Row ? DataGridSelectionMode.Extended : DataGridSelectionMode.Single; }
        }

        public object ItemsSource
        {
            get { return grid.ItemsSource; }
            set
            {
                checkedRows.Clear();
                grid.ItemsSource = value is IListSource source ? source.GetList() : (IEnumerable)value;
            }
        }

        public bool ShowLoadingPanel
        {
            get { return loadingPanel.Visibility == Visibility.Visible; }
            set { loadingPanel.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            if (View != null && View.ShowCheckBoxSelectorColumn)
            {
                var box = new FrameworkElementFactory(typeof(CheckBox));
                box.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler((s, e) => checkedRows.Add(((CheckBox)s).DataContext)));
                box.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler((s, e) => checkedRows.Remove(((CheckBox)s).DataContext)));
                // A row built again (scrolled back into view, refreshed) shows whether it is checked.
                box.AddHandler(LoadedEvent, new RoutedEventHandler((s, e) => ((CheckBox)s).IsChecked = checkedRows.Contains(((CheckBox)s).DataContext)));
                grid.Columns.Add(new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = box } });
            }
        }

        public void RefreshData() { grid.Items.Refresh(); }

        public int[] GetSelectedRowHandles()
        {
            return Enumerable.Range(0, grid.Items.Count).Where(i => checkedRows.Contains(grid.Items[i])).ToArray();
        }

        /// <summary>Selection changes are applied at once, so there is nothing to hold back.</summary>
        public void BeginSelection() { }

        public void EndSelection() { }

        public object GetCellValue(int rowHandle, string fieldName)
        {
            var item = grid.Items[rowHandle];
            var row = item as DataRowView;
            return row != null ? row[fieldName] : item.GetType().GetProperty(fieldName).GetValue(item, null);
        }
    }
}
