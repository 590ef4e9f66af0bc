/*
 * Manages a list of email addresses in a grid: it adds a typed address, deletes the selected rows
 * and reloads the list from GetAll_Email after each change. Every reload converts the query result
 * with ListtoDataTableConverter, copies the rows by position into GridData.GridTblEmail, keeps the
 * loading panel up for two seconds and then binds the table. Loading is driven by IsVisibleChanged
 * rather than by Page_Loaded, whose body is empty. A delete asks for confirmation and then reads
 * the ID column of each selected row, and alerts appear as MetroWindow dialogs on the main window.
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
    /// Interaction logic for FP_GridEmail.xaml
    /// </summary>
    public partial class FP_GridEmail : Page
    {
        SqliteHelper sqlhelper = new SqliteHelper();
        /// <summary>
        /// Set to true only by ShowMessage when the confirm dialog is accepted; Button_Click clears
        /// it before each delete so an earlier yes cannot carry over.
        /// </summary>
        bool confirmFlag;

        /// <summary>
        /// Static and separate from FP_Grid.table; it holds the last converted email list and every
        /// reload replaces it.
        /// </summary>
        public static System.Data.DataTable table
        {
            get; set;
        }

        public static String sval
        {
            get; set;
        }

        public FP_GridEmail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty; the grid is filled by Page_IsVisibleChanged_1 instead.
        /// </summary>
        private async void Page_Loaded(object sender, RoutedEventArgs e)
        {
         
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            confirmFlag = false;
            bool valid = false;
            int chCount = 0;
            gridControl.BeginSelection();
            // Counts the selected handles. With two rows selected, chCount is 2 and the prompt
            // reads "You are about to delete 2 record(s)".
            foreach (int i in gridControl.GetSelectedRowHandles())
            {
                valid = true;
                chCount++;


            }

            if (valid==false)
            {
                ShowMessage("Please check corresponding check box to delete row.", 1);
            }
            else if (await ShowMessage(String.Format("You are about to delete {0} record(s), Do you want to continue?", chCount), 2))
            {

                foreach (int i in gridControl.GetSelectedRowHandles())
                {
                    valid = true;
                    // ID is the key column of GridTblEmail, and its value is passed as text to
                    // Delete_Email_byID.
                    var rowID = gridControl.GetCellValue(i, "ID");
                    sqlhelper.Delete_Email_byID(rowID.ToString());
                }

                // Reloads after the deletes so that the removed addresses leave the grid;
                // Page_IsVisibleChanged_1 and Add run the same sequence.
                var EmailQ = sqlhelper.GetAll_Email();
                ListtoDataTableConverter converter = new ListtoDataTableConverter();
                table = converter.ToDataTable(EmailQ);

                GridData Gdata = new GridData();
                Gdata.Clear();
                foreach (DataRow dr in table.Rows)
                {
                    // Rows go in by position, so ItemArray must hold ID and then EMAIL, and a
                    // repeated ID throws on the primary key.
                    Gdata.Tables["GridTblEmail"].Rows.Add(dr.ItemArray);
                }
                gridControl.ShowLoadingPanel = true;
                gridControl.RefreshData();
                // This pause only keeps the loading panel visible; the list was already fetched
                // synchronously above.
                await Task.Delay(2000);
                gridControl.ItemsSource = Gdata.GridTblEmail;
                gridControl.ShowLoadingPanel = false;


                ShowMessage(String.Format("{0} record(s) deleted.", chCount), 1);

            }
            gridControl.EndSelection();
        }

        /// <summary>
        /// Returns the confirmFlag field, which only an affirmative answer with msid 2 sets to
        /// true; with msid 1 the caller gets the field's current value.
        /// </summary>
        async Task<bool> ShowMessage(String msg, int msid)
        {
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

        /// <summary>
        /// Runs when the page becomes visible and again when it is hidden, since e.NewValue is not
        /// checked, so each change reloads the email list.
        /// </summary>
        private async void Page_IsVisibleChanged_1(object sender, DependencyPropertyChangedEventArgs e)
        {
            var EmailQ = sqlhelper.GetAll_Email();
            ListtoDataTableConverter converter = new ListtoDataTableConverter();
            table = converter.ToDataTable(EmailQ);

            GridData Gdata = new GridData();
            Gdata.Clear();
            foreach (DataRow dr in table.Rows)
            {
                Gdata.Tables["GridTblEmail"].Rows.Add(dr.ItemArray);
            }
            gridControl.ShowLoadingPanel = true;
            gridControl.RefreshData();
            await Task.Delay(2000);
            gridControl.ItemsSource = Gdata.GridTblEmail;
            gridControl.ShowLoadingPanel = false;
        }

        private async void Add(object sender, RoutedEventArgs e)
        {
            // An empty box asks for an address. Text of only spaces passes this check and is left
            // to IsValidEmail.
            if (!String.IsNullOrEmpty(emailTxt.Text))
            {
                if (this.IsValidEmail(emailTxt.Text))
                {
                    // Validation used the untrimmed text, but the trimmed text is stored. The box
                    // is cleared only after this insert.
                    sqlhelper.InsertEmail(emailTxt.Text.Trim());

                    emailTxt.Text = String.Empty;
                    var EmailQ = sqlhelper.GetAll_Email();
                    ListtoDataTableConverter converter = new ListtoDataTableConverter();
                    table = converter.ToDataTable(EmailQ);

                    GridData Gdata = new GridData();
                    Gdata.Clear();
                    foreach (DataRow dr in table.Rows)
                    {
                        Gdata.Tables["GridTblEmail"].Rows.Add(dr.ItemArray);
                    }
                    gridControl.ShowLoadingPanel = true;
                    gridControl.RefreshData();
                    await Task.Delay(2000);
                    gridControl.ItemsSource = Gdata.GridTblEmail;
                    gridControl.ShowLoadingPanel = false;
                }
                else
                {
                    msgDisplayE("Email Address is Invalid!");
                }
            }
            else
            {
                msgDisplayE("Please provide an Email Address(s)!");
            }
        }

        /// <summary>
        /// MailAddress throws on text it cannot parse, and that maps to false. The equality check
        /// also rejects input with a display name before an address in angle brackets: such text
        /// parses, but Address holds only the bare address, so the comparison fails.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// async void, so callers go on without waiting for the dialog to close.
        /// </summary>
        private async void msgDisplayE(String msg)
        {
            var metroWindow = (Application.Current.MainWindow as MetroWindow);
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            await metroWindow.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
        }
    }
}
