/*
 * Shows either the FP records or the stock log in a DevExpress grid and deletes the rows the user
 * selects. The static sval picks the data set: FPG loads GetAllFpData_Grid into GridData.GridTbl,
 * while FPS and DAILY load GetAllStockData_Grid into GridData.GridStock. Each load converts the
 * query result with ListtoDataTableConverter, copies the rows by position into a fresh GridData,
 * keeps the loading panel up for two seconds and then binds the new table. A delete reads DATAID
 * from each selected row, removes that row through SqliteHelper, reloads the same data set and
 * reports the count through the MetroWindow dialogs in ShowMessage.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Xpf.Grid;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Data;

using zalvovik.Model;

using zalvovik.Classes;
using System.Data.SQLite;
using System.Transactions;
using Microsoft.Win32;

using Newtonsoft.Json;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_Grid.xaml
    /// </summary>
    public partial class FP_Grid : Page
    {
        SqliteHelper sqlhelper = new SqliteHelper();
        /// <summary>
        /// Holds the answer to the confirm dialog; ShowMessage returns this field rather than the
        /// dialog result itself.
        /// </summary>
        bool confirmFlag;

        /// <summary>
        /// Static, so it is shared by every FP_Grid instance; it holds the most recent converted
        /// query result and every load overwrites it.
        /// </summary>
        public static System.Data.DataTable table
        {
            get; set;
        }

        /// <summary>
        /// Static selector read by every handler here. Any value other than FPG, FPS or DAILY,
        /// including null, falls to the default branches and leaves the grid as it was.
        /// </summary>
        public static String sval
        {
            get; set;
        }

        public FP_Grid()
        {
            InitializeComponent();
        }

        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
            switch (sval)
            {
                case "FPG":

                    // The query and the conversion run synchronously on the UI thread before the
                    // loading panel appears; only the two-second wait below is asynchronous.
                    var FpQ = sqlhelper.GetAllFpData_Grid();
                    ListtoDataTableConverter converter = new ListtoDataTableConverter();
                    table = converter.ToDataTable(FpQ);

                    GridData Gdata = new GridData();
                    // Clear on a DataSet removes the rows from all four tables but keeps their
                    // columns and primary keys.
                    Gdata.Clear();
                    foreach (DataRow dr in table.Rows)
                    {
                        // Values go into the GridTbl columns in order. A row with more fields than
                        // there are columns throws, and a repeated DATAID throws on the primary
                        // key.
                        Gdata.Tables["GridTbl"].Rows.Add(dr.ItemArray);
                    }

                    gridControl.ShowLoadingPanel = true;

                    // RefreshData acts on the source that is still bound, before the new table
                    // replaces it.
                    gridControl.RefreshData();
                    // Fixed pause while the loading panel shows; the data is already in Gdata, so
                    // this wait does not track any work.
                    await Task.Delay(2000);
                    gridControl.ItemsSource = Gdata.GridTbl;
                    gridControl.ShowLoadingPanel = false;
                    break;
                case "FPS":
                    var StockQ = sqlhelper.GetAllStockData_Grid();
                    ListtoDataTableConverter converter2 = new ListtoDataTableConverter();
                    table = converter2.ToDataTable(StockQ);


                    GridData Gdata2 = new GridData();
                    Gdata2.Clear();
                    foreach (DataRow dr in table.Rows)
                    {
                        Gdata2.Tables["GridStock"].Rows.Add(dr.ItemArray);
                    }

                    gridControl.ShowLoadingPanel = true;

                    gridControl.RefreshData();
                    await Task.Delay(2000);
                    gridControl.ItemsSource = Gdata2.GridStock;
                    gridControl.ShowLoadingPanel = false;
                    break;
                // "DAILY" is not handled when the page becomes visible again, so the grid is not
                // refreshed then.
                case "DAILY":
                    // DAILY uses the same stock query and GridStock table as FPS;
                    // GridDailyDownload is not bound anywhere in this page.
                    var StockQ2 = sqlhelper.GetAllStockData_Grid();
                    ListtoDataTableConverter converter22 = new ListtoDataTableConverter();
                    table = converter22.ToDataTable(StockQ2);


                    GridData Gdata22 = new GridData();
                    Gdata22.Clear();
                    foreach (DataRow dr in table.Rows)
                    {
                        Gdata22.Tables["GridStock"].Rows.Add(dr.ItemArray);
                    }

                    gridControl.ShowLoadingPanel = true;

                    gridControl.RefreshData();
                    await Task.Delay(2000);
                    gridControl.ItemsSource = Gdata22.GridStock;
                    gridControl.ShowLoadingPanel = false;
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// WPF raises IsVisibleChanged both when the page is shown and when it is hidden. This
        /// handler does not check e.NewValue, so it reloads on both changes.
        /// </summary>
        private async void Page_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            switch (sval)
            {
                case "FPG":

                    var FpQ = sqlhelper.GetAllFpData_Grid();
                    ListtoDataTableConverter converter=new ListtoDataTableConverter();
                    table = converter.ToDataTable(FpQ);

                    GridData Gdata = new GridData();
                    Gdata.Clear();
                    foreach (DataRow dr in table.Rows)
                    {
                        Gdata.Tables["GridTbl"].Rows.Add(dr.ItemArray);
                    }

                    gridControl.ShowLoadingPanel = true;
                  
                    gridControl.RefreshData();
                    await Task.Delay(2000);
                    gridControl.ItemsSource = Gdata.GridTbl;
                    gridControl.ShowLoadingPanel = false;
                    break;
                case "FPS":
                    var StockQ = sqlhelper.GetAllStockData_Grid();
                    ListtoDataTableConverter converter2 = new ListtoDataTableConverter();
                    table = converter2.ToDataTable(StockQ);


                    GridData Gdata2 = new GridData();
                    Gdata2.Clear();
                    foreach (DataRow dr in table.Rows)
                    {
                        Gdata2.Tables["GridStock"].Rows.Add(dr.ItemArray);
                    }

                    gridControl.ShowLoadingPanel = true;
                 
                    gridControl.RefreshData();
                    await Task.Delay(2000);
                    gridControl.ItemsSource = Gdata2.GridStock;
                    gridControl.ShowLoadingPanel = false;
                    break;
                default:
                    break;

            }
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first because the field keeps its value between clicks, so an earlier yes
            // cannot approve this delete.
            confirmFlag = false;
            bool valid = false;
            int chCount = 0;
            // Paired with EndSelection at the end of the method, which is reached whether nothing
            // is selected, the user declines, or the rows are deleted.
            gridControl.BeginSelection();
            // Counts the selected row handles, and valid turns true once any exists. For example,
            // three selected rows give chCount 3 and the prompt "You are about to delete 3
            // record(s)".
            foreach (int i in gridControl.GetSelectedRowHandles())
            {
                valid = true;
                chCount++;


            }

            if (valid==false)
            {
                // Not awaited, so the method goes on to EndSelection while this dialog is still
                // open.
                ShowMessage("Please check corresponding check box to delete row.", 1);
            }
            else if (await ShowMessage(String.Format("You are about to delete {0} record(s), Do you want to continue?", chCount), 2))
            {

                // The selection is read again after the dialog closes, but chCount was fixed
                // before it opened, so the reported count comes from the first pass.
                foreach (int i in gridControl.GetSelectedRowHandles())
                {
                    valid = true;
                    // DATAID is the key column that GridData defines for both grid tables; its
                    // value is passed as text to the delete calls.
                    var rowID = gridControl.GetCellValue(i, "DATAID");


                    // "DAILY" lists the stock log, as "FPS" does, so its rows are stock rows.
                    if (sval == "FPG")
                    {
                        sqlhelper.Delete_fplog_byID(rowID.ToString());
                    }
                    else if (sval == "FPS" || sval == "DAILY")
                    {
                        sqlhelper.Delete_Stocklog_byID(rowID.ToString());
                    }
                }

                // Reloads the same data set as Page_Loaded so that the deleted rows leave the
                // grid; here DAILY shares the FPS branch.
                switch (sval)
                {
                    case "FPG":

                        var FpQ = sqlhelper.GetAllFpData_Grid();
                        ListtoDataTableConverter converter = new ListtoDataTableConverter();
                        table = converter.ToDataTable(FpQ);

                        GridData Gdata = new GridData();
                        Gdata.Clear();
                        foreach (DataRow dr in table.Rows)
                        {
                            Gdata.Tables["GridTbl"].Rows.Add(dr.ItemArray);
                        }

                        gridControl.ShowLoadingPanel = true;
                        gridControl.RefreshData();
                        await Task.Delay(2000);
                        gridControl.ItemsSource = Gdata.GridTbl;
                        gridControl.ShowLoadingPanel = false;
                        break;
                    case "FPS":
                    case "DAILY":
                        var StockQ = sqlhelper.GetAllStockData_Grid();
                        ListtoDataTableConverter converter2 = new ListtoDataTableConverter();
                        table = converter2.ToDataTable(StockQ);


                        GridData Gdata2 = new GridData();
                        Gdata2.Clear();
                        foreach (DataRow dr in table.Rows)
                        {
                            Gdata2.Tables["GridStock"].Rows.Add(dr.ItemArray);
                        }

                        gridControl.ShowLoadingPanel = true;

                        gridControl.RefreshData();
                        await Task.Delay(2000);
                        gridControl.ItemsSource = Gdata2.GridStock;
                        gridControl.ShowLoadingPanel = false;
                        break;
                    default:
                        break;

                }

                // Not awaited, so EndSelection runs while this dialog is still showing.
                ShowMessage(String.Format("{0} record(s) deleted.", chCount), 1);

            }
            gridControl.EndSelection();
        }

        /// <summary>
        /// msid 1 shows an alert with only OK, and msid 2 shows a two-button confirm. The method
        /// returns confirmFlag, so with msid 1 it returns whatever the field already holds. Only an
        /// affirmative answer to msid 2 sets the field to true, and nothing in this method sets it
        /// back to false.
        /// </summary>
        async Task<bool> ShowMessage(String msg,int msid)
        {
            // The dialogs are hosted on the application's main window, which must be a MetroWindow
            // for this as-cast to give a non-null value.
            var metroWindow = (Application.Current.MainWindow as MetroWindow);
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            switch (msid)
            {
                case 1://normal msg
                    await metroWindow.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
                    break;
                case 2://confirm yes no
                    var result = await metroWindow.ShowMessageAsync("Alert", msg, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        confirmFlag = true;
                    }
                    break;
                default:
                    break;
            }
            return confirmFlag;

        }
    }
}
