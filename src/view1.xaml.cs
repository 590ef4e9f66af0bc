/*
 * Lists providers read through SqliteHelper and records the chosen one for both the FP and STI
 * data models. Each time its grid loads, the page resets the FP daily log to defaults, reloads the
 * list and republishes the ListView through the static lview so other code can reach it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Classes;
using MessageBox = System.Windows.MessageBox;
using zalvovik.Model;

namespace zalvovik
{
    public partial class view1 : Page
    {
        public static ListView lview { get; set; }
        public ObservableCollection<FP_DataModel.ProviderList> myList { get; set; }
        SqliteHelper mySqliteHelper = new SqliteHelper();
        public view1()
        {

            InitializeComponent();
            myList = mySqliteHelper.get_ProviderList();
            // Bindings in the XAML resolve against the page itself, which is how they reach
            // myList.
            this.DataContext = this;

        }
        /// <summary>
        /// Only FP_DataModel.Daily_log is cleared; STI_DataModel values are left as they are.
        /// Quantity restarts at "1" rather than empty.
        /// </summary>
        private void clear_data_cache()
        {
            FP_DataModel.Daily_log.Page1_selectedProvider = string.Empty;
            FP_DataModel.Daily_log.Page2_radioSelection = 0;
            FP_DataModel.Daily_log.Page3_CheckSelection = 0;
            FP_DataModel.Daily_log.Page3_Age = string.Empty;
            FP_DataModel.Daily_log.Page3_clientID = string.Empty;
            FP_DataModel.Daily_log.Page4_selectedValueText = string.Empty;
            FP_DataModel.Daily_log.Page5_selectedValueText = string.Empty;
            FP_DataModel.Daily_log.Page6_selectedMethod = string.Empty;
            FP_DataModel.Daily_log.Page7_quantity = "1";
            FP_DataModel.Daily_log.Page8_date = string.Empty;
            FP_DataModel.Daily_log.Page8_stock = 0;
            FP_DataModel.Daily_log.Page8_comment = string.Empty;
        }
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            clear_data_cache();
            myList = mySqliteHelper.get_ProviderList(); 
            this.DataContext = this;
            lview = listView;
           
        }

        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedValue is the provider's pkid (Facility), through SelectedValuePath. A cleared
            // selection keeps the stored provider; Next checks the selection itself.
            object cont = listView.SelectedValue;
            if (cont == null) return;
            FP_DataModel.Daily_log.Page1_selectedProvider = cont.ToString();
            // Both models receive the same provider string.
            STI_DataModel.Page1_selectedProvider = cont.ToString();

            // This is refreshed here as well as on load, so lview points at this page's ListView
            // after any selection.
            lview = listView;

        }

    }
}
