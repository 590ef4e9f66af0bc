/*
 * First step of a stock entry: lists commodities from the helper and records the chosen one in the
 * shared static Stock_Data model that the following pages fill in. Each Grid_Loaded clears all
 * five Stock_Data fields, so coming back to this page starts a fresh entry. The page's ListView is
 * published through the static lviewStock so its selection can be read from outside the page.
 */
using zalvovik.Classes;
using zalvovik.Model;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CommodityList = zalvovik.Model.FP_DataModel.CommodityList;
using Stock_Data = zalvovik.Model.FP_DataModel.Stock_Data;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_Stock_1.xaml
    /// </summary>
    public partial class FP_Stock_1 : Page
    {
        public static ListView lviewStock { get; set; }
        public ObservableCollection<CommodityList> myList { get; set; }
        SqliteHelper mySqliteHelper = new SqliteHelper();
        public FP_Stock_1()
        {
            InitializeComponent();
            // The list is loaded here and loaded again on each Grid_Loaded.
            myList = new ObservableCollection<CommodityList>();
            myList = mySqliteHelper.getCommodity();
            this.DataContext = this;
        }

        private void clear_data_cache()
        {
            Stock_Data.Page1_selectedCommodity = string.Empty;
            Stock_Data.Page2_radioSelection = string.Empty;
            Stock_Data.Page3_Quantity = string.Empty;
            Stock_Data.Page3_selectedOption = string.Empty;
            Stock_Data.Page3_StockDate = string.Empty;
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            clear_data_cache();
            myList = new ObservableCollection<CommodityList>();
            myList = mySqliteHelper.getCommodity();
            this.DataContext = this;
            lviewStock = listViewStock;
        }

        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The chosen commodity is stored in the shared static model for the later steps. A
            // cleared selection keeps it; Next checks the selection itself.
            if (listViewStock.SelectedValue == null) return;
            Stock_Data.Page1_selectedCommodity = listViewStock.SelectedValue.ToString();
            lviewStock = listViewStock;
        }
    }
}
