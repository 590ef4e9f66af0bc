/*
 * Builds a page of the family planning entry flow that writes the user's comment, the visit date
 * and a stock code into the shared Model.FP_DataModel.Daily_log record, which earlier pages also
 * fill. The constructor reads flags and answers stored by earlier pages to pick a starting stock
 * code and to decide whether the stock check box may be used. These inputs are re_regtab,
 * main.cRegistration_selected, the Page4, Page4a, Page5 and Page6 values, and
 * FP_6.selected_methodCheck. When re-registering a long or permanent method, the constructor also
 * builds a re-registration ID into the static tempRRID. After construction, the check box, comment
 * editor and date popup events keep the record in step with the controls.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Classes;
using System.Data.SQLite;
using System.Globalization;

namespace zalvovik
{
    public partial class FP_8 : Page
    {
        zalvovik.Classes.App_log app = new zalvovik.Classes.App_log();
        public static bool back_flag { get; set; }
        /// <summary>
        /// Set from outside before the page is created; the constructor reads it once, so changing
        /// it later does not affect a page already built.
        /// </summary>
        public static bool re_regtab { get; set; }
        /// <summary>
        /// Static, so it keeps the ID built by the last page instance; a method code with no
        /// matching case leaves the earlier value in place.
        /// </summary>
        public static string tempRRID { get; set; } = string.Empty;

        public FP_8()
        {
            
            InitializeComponent();
            // Stops the date editor from offering days after today.
            Date.MaxValue = DateTime.Today;
            back_flag = true;
            app.CreateLogFile();
            // Resets the stock code so a value left by an earlier visit to this page does not
            // carry over; the branches below may replace it.
            Model.FP_DataModel.Daily_log.Page8_stock = 0;//init Value
            #region 'Form Switch for ReEntry Ops'

            if (re_regtab)
            {
                check_switch.IsEnabled = false;
                // Code 2 marks a re-registration and replaces the reset value above.
                Model.FP_DataModel.Daily_log.Page8_stock = 2; //RE-REGISTRATION //3 if counselling

                RRRIDlbl.Visibility = Visibility.Visible;//shows Re-registration ID if true
                // The ID is built only for a registration of a long or permanent method; otherwise
                // tempRRID and the label content are left unchanged.
                if (main.cRegistration_selected == true && (Model.FP_DataModel.Daily_log.Page5_selectedValueText.Equals("long") || Model.FP_DataModel.Daily_log.Page5_selectedValueText.Equals("permanent")))
                {
                    #region 'Generate Re-registration ID'
                    string facID = Model.FP_DataModel.Daily_log.Page3_RRID;

                    string selFormId = Model.FP_DataModel.Daily_log.Page6_selectedMethod;

                    // Method codes map to suffixes: 30 and 31 give 11, 43 and 45 give 04, 37 and
                    // 38 give 03, 53 gives 02 and 32 gives 10.
                    switch (selFormId)
                    {
                        case "30":
                        {
                            // Pads the numeric facility value to at least two digits and appends
                            // the suffix, so a facility value of 7 with method 30 gives "07/11";
                            // Convert.ToInt32 throws on text that is not a whole number.
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/11";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                        case "31":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/11";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                        case "43":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/04";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                        case "38":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/03";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }                       
                        case "53":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/02";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                        case "45":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/04";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                        case "37":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/03";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                        case "32":
                        {
                            tempRRID = $"{Convert.ToInt32(facID).ToString("D2")}/10";
                            RRRIDlbl.Content = $"RRID : {tempRRID}";
                            break;
                        }
                    #endregion All cases of TempRRID
                        default: break;
                    }
                }
            }
            #endregion
            #region 'form switch'
            else//form switch
            {
                // The tests run in order and the first match wins, so a counselling visit gets
                // code 3 even when a later test would also match; Equals is called on the stored
                // texts, so they must not be null here.
                if (Model.FP_DataModel.Daily_log.Page4_selectedValueText.Equals("Counselling"))//Counselling
                {   
                    check_switch.IsEnabled = false;
                    Model.FP_DataModel.Daily_log.Page8_stock = 3;
                    
                }
                else if (Model.FP_DataModel.Daily_log.Page5_selectedValueText.Equals("natural") || Model.FP_DataModel.Daily_log.Page5_selectedValueText.Equals("permanent"))
                {
                    check_switch.IsEnabled = false;
                    Model.FP_DataModel.Daily_log.Page8_stock = 0;//false 
                    
                }
                else if (FP_6.selected_methodCheck.Contains("Removal")) //Removals
                {
                    check_switch.IsEnabled = false;
                    Model.FP_DataModel.Daily_log.Page8_stock = 0; //false

                    
                }
                else if (Model.FP_DataModel.Daily_log.Page4a_selectedValueText.Equals("visiting no commodity")) //no commodity/visiting
                {
                    check_switch.IsEnabled = false;
                    // Code 4 marks a visit with no commodity given. When no test matches, the
                    // check box stays enabled and the stock code stays 0 until the user ticks it.
                    Model.FP_DataModel.Daily_log.Page8_stock = 4;
                }   
            }
            #endregion
        }

        #region "Textbox Events"
        private void cmtTxt_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Copies the text on every edit, so the record holds the latest comment.
            Model.FP_DataModel.Daily_log.Page8_comment = cmtTxt.Text;
        }
        #endregion

        #region "Calender Events"
        private void Date_PopupClosed(object sender, DevExpress.Xpf.Editors.ClosePopupEventArgs e)
        {
            try
            {
                string date = Date.Text;
                // An empty editor leaves Page8_date as it was.
                if (date != "")
                {

                    var culture = System.Globalization.CultureInfo.InvariantCulture;
                    // The editor text must match the month/day/year plus 24-hour time pattern
                    // exactly and is stored as year-month-day without the time; text in any other
                    // shape throws, and the empty catch leaves the previous date in the record.
                    Model.FP_DataModel.Daily_log.Page8_date = DateTime.ParseExact(date, "MM/dd/yyyy HH:mm:ss", culture).ToString("yyyy-MM-dd");

                }
            }
            catch (Exception) { }
        }
        #endregion

        #region "Check Events"
        private void CheckEdit_Checked(object sender, RoutedEventArgs e)
        {
            // Ticking sets code 1 and unticking sets code 0, replacing whatever code the
            // constructor chose; every constructor branch that sets code 2, 3 or 4 disables the
            // box.
            if ((sender as DevExpress.Xpf.Editors.CheckEdit).IsChecked == true)
            {
                Model.FP_DataModel.Daily_log.Page8_stock = 1;
            }
        }
        private void CheckEdit_Unchecked(object sender, RoutedEventArgs e)
        {
            if ((sender as DevExpress.Xpf.Editors.CheckEdit).IsChecked == false)
            {
                Model.FP_DataModel.Daily_log.Page8_stock = 0;

            }
        }
        #endregion
    }
}
