/*
 * Third step: copies the stock date, quantity and stock source into Stock_Data as the user edits
 * them. The static P3_backflag is what FP_Stock_2 reads on load to restore its selection. The
 * constructor prepares the log file used when the date text can't be parsed.
 */
using zalvovik.Classes;
using zalvovik.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using Stock_Data = zalvovik.Model.FP_DataModel.Stock_Data;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_Stock_3.xaml
    /// </summary>
    public partial class FP_Stock_3 : Page
    {
        public static bool P3_backflag { get; set; }
        App_log app = new App_log();
        public FP_Stock_3()
        {
            InitializeComponent();
            app.CreateLogFile();
            // Keeps dates after today out of the picker.
            Date.MaxValue = DateTime.Today;
        }

        private void Date_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
            try
            {
                // Expects the picker text as MM/dd/yyyy HH:mm:ss and stores dd-MM-yyyy, e.g.
                // "03/15/2024 00:00:00" becomes "15-03-2024". Any other text throws, is logged,
                // and leaves the earlier date in place.
                DateTime tdate = DateTime.ParseExact(Date.Text, "MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                Stock_Data.Page3_StockDate = tdate.ToString("dd-MM-yyyy");
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (FP_Stock 3 Date_PopClosed())=>  " + ex.Message);
            }
        }

        private void quantity_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Stored as raw text; no numeric check is made here.
            Stock_Data.Page3_Quantity = quantity.Text;
        }

        private void cbx_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string name = (cbx.SelectedItem as ComboBoxItem).Content.ToString();
            // Maps the shown stock source to the code stored with the entry. TALBEVIO STOCK
            // becomes "ghsstock" and NON TALBEVIO STOCK becomes "nonghsstock".
            switch (name)
            {
                case "TALBEVIO STOCK": Stock_Data.Page3_selectedOption = "ghsstock";
                    break;
                case "NON TALBEVIO STOCK":
                    Stock_Data.Page3_selectedOption = "nonghsstock";
                    break;
            }
        }
    }
}
