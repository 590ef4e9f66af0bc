/*
 * Main window of a desktop app. It collects entries through five tabbed wizards (dLog_tab,
 * registration_tab, stock_tab, CAC_D_log_tab and STI_D_log_tab), stores them through SqliteHelper
 * and uploads pending rows to a server. Ribbon handlers make one wizard or grid visible, hide the
 * rest and set ViewSource to that panel's CollectionViewSource key; most of them also clear the
 * shared static page state. The Next, Back and Submit handlers branch on which wizard IsVisible
 * and on the static fields of FP_Daily_Log, FP_Stock_Data and STI_DataModel, which the wizard
 * pages fill. Each step calls MoveView with an index and selects the matching tab, and the two
 * must stay paired. Sync runs fp_sync on a worker thread, and push reports back through the static
 * sync_flag and count fields.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;

using zalvovik.Model;
using zalvovik.Classes;
using Newtonsoft.Json.Linq;
using System.Data;
using Newtonsoft.Json;
using System.Windows.Media.Animation;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Resources;

using FP_Daily_Log = zalvovik.Model.FP_DataModel.Daily_log;
using FP_Stock_Data = zalvovik.Model.FP_DataModel.Stock_Data;


namespace zalvovik
{
    /// <summary>
    /// Interaction logic for main.xaml
    /// </summary>
    public partial class main : MetroWindow
    {
        /// <summary>
        /// Resource key of the CollectionViewSource that MoveView steps through. The ribbon
        /// handlers set it before their MoveView(0) call: "ViewSource" is shared by the daily-log
        /// and registration wizards, then "ViewSource_Stock", "ViewSource2" for CAC, "ViewSource3"
        /// for STI, and "ViewSource4" to "ViewSource9" for the grid panels. If it named the wrong
        /// collection, the wizard buttons would move a view other than the one on screen.
        /// </summary>
        string ViewSource;
        DataTable table;
        bool skipFlag;
        /// <summary>
        /// One SqliteHelper serves every handler here. During a sync, push also calls count and the
        /// delete methods on it from a worker thread.
        /// </summary>
        SqliteHelper sqlhelper = new SqliteHelper();
        Connection_Client connectionClient = new Connection_Client();
        /// <summary>
        /// Logger for the catch blocks. The constructor calls CreateLogFile on it before anything
        /// else runs, so it is ready before any handler can log.
        /// </summary>
        App_log app = new App_log();
        /// <summary>
        /// Window_Activated sets mMain to this window and lLogin to a new loginWindow on every
        /// activation. It blurs mMain while lLogin is shown modally.
        /// </summary>
        public static Window mMain { get; set; }
        /// <summary>
        /// Holds the result of checkUserExistence from the latest activation. When it is false,
        /// Window_Activated shows the login dialog.
        /// </summary>
        public bool userExist { get; private set; }
        public static loginWindow lLogin { get; set; }
       /// <summary>
       /// Set by push when the server confirms an upload. sync_table and logout_sync read it after the sync and
       /// reset it to false, so each sync starts from false.
       /// </summary>
       public static bool sync_flag { get; set; }
       /// <summary>
       /// True while the registration wizard is open. C_registration_ItemClick sets it true, and
       /// D_log_ItemClick and C_stock_ItemClick set it false. Submit has one branch for both the
       /// daily-log and registration wizards, and this flag decides which of them reopens after
       /// saving.
       /// </summary>
       public static bool cRegistration_selected { get; set; }
       /// <summary>
       /// D_log_ItemClick sets this true and C_registration_ItemClick sets it false. The other
       /// ribbon handlers leave it as it was.
       /// </summary>
       public static bool FlagIsDaily_log { get; set; }

        private static HttpClient client = new HttpClient();
   
        /// <summary>
        /// Builds the window with no wizard or grid visible, so the user must pick one from the
        /// ribbon first. Only the ribbon handlers set ViewSource, which MoveView needs before it
        /// can run.
        /// </summary>
        public main()
        {
            InitializeComponent();
            // Runs first, before any handler can reach a catch block that calls MyLogFile.
            app.CreateLogFile();

            // Every wizard tab control and grid panel starts hidden. Until a ribbon item makes one
            // panel visible, the IsVisible chains in the button handlers match no branch, so those
            // buttons do nothing.
            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;

            //check eligibility
            SqliteHelper eligibility = new SqliteHelper();
            // Presult keeps this value for the whole session, and every later Presult test
            // compares it with "1". The value "1" keeps the Pilot_ navigation controls and hides
            // the nonePilot ones. Any other value, including null, hides the Pilot_ controls
            // instead and blanks the tab4b to tab4e headers.
            Presult = eligibility.getEligibility();
            if (Presult != "1")
            {
                // These four headers show only "..." in this mode. btnFourth_click sets the same
                // headers again each time it runs without eligibility.
                tab4b.Header = "...";
                tab4c.Header = "...";
                tab4d.Header = "...";
                tab4e.Header = "...";

                Pilot_back.Visibility = Visibility.Hidden;
                Pilot_next.Visibility = Visibility.Hidden;
                Pilot_methodtype.Visibility = Visibility.Hidden;
                pilotVisitType.Visibility = Visibility.Hidden;
                pilotClientType.Visibility = Visibility.Hidden;
            }
            else
            {
                nonePilot_back.Visibility = Visibility.Hidden;
                nonePilot_next.Visibility = Visibility.Hidden;
                nonePilot_methodtype.Visibility = Visibility.Hidden;
                nonePilotVisitType.Visibility = Visibility.Hidden;
                nonePilotClienttype.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Resets the static state shared by the daily-log, registration and stock wizard pages, so
        /// a new entry starts blank: the listed back flags become false and the FP_Daily_Log and
        /// FP_Stock_Data fields become empty. Ribbon handlers call it before showing a wizard, and
        /// Submit calls it after saving. It does not touch STI_DataModel, FP_8.tempRRID,
        /// FP_4.P4_backflag or the flags of FP_4a, FP_4b, FP_4c and FP_4e.
        /// </summary>
        private void clear_data_cache()
        {
             // While View3.P2_backflag is false, btnThirdPage_Click will not leave page 2 of the
             // daily-log or registration wizard.
             View3.P2_backflag = false;

         FP_4.P3_backflag = false;
         FP_6.P6_backflag = false;
         FP_5.P4_backflag = false;
         FP_5.P5_backFlag = false;
         FP_8.back_flag = false;
         FP_8.re_regtab = false;
         FP_4d.P4d_backflag = false;
         FP_Daily_Log.Page1_selectedProvider = string.Empty;
         // 0 is not the value 1 that the handlers treat as a new client, so a cleared entry
         // follows the repeat-client routes until page 2 sets the value again.
         FP_Daily_Log.Page2_radioSelection = 0;
         FP_Daily_Log.Page3_CheckSelection = 0;
         FP_Daily_Log.Page3_maritalstatus = "";
         FP_Daily_Log.Page3_Age = string.Empty;
         FP_Daily_Log.Page3_clientID = string.Empty;
         FP_Daily_Log.Page4_selectedValueText = string.Empty;
         FP_Daily_Log.Page3_cardNumber = string.Empty;
         FP_Daily_Log.Page3_ContactNumber = string.Empty;
         FP_Daily_Log.Page3_firstName = string.Empty;
         FP_Daily_Log.Page3_LastName = string.Empty;
         FP_Daily_Log.Page3_DOB = string.Empty;
         FP_Daily_Log.Page3_Day = string.Empty;
         FP_Daily_Log.Page3_Month = string.Empty;
         FP_Daily_Log.Page3_Year = string.Empty;
         FP_Daily_Log.Page3_ccCode = string.Empty;
         FP_Daily_Log.Page3_Gender = string.Empty;
         FP_Daily_Log.Page3_RRID = string.Empty;
         FP_Daily_Log.Page4a_selectedValueText = string.Empty ;
         FP_Daily_Log.Page4b_selectedMethod = string.Empty;
         FP_Daily_Log.Page4c_selectedValueText = string.Empty;      
         FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
         FP_Daily_Log.Page4e_selectedValueText = string.Empty;
         FP_Daily_Log.Page5_selectedValueText = string.Empty;
         FP_Daily_Log.Page6_selectedMethod = string.Empty;
         // Quantity is reset to "1", not to empty. The field therefore holds one unless the
         // quantity page changes it.
         FP_Daily_Log.Page7_quantity = "1";
         FP_Daily_Log.Page8_date = string.Empty;
         FP_Daily_Log.Page8_stock = 0;
         FP_Daily_Log.Page8_comment = string.Empty;

         FP_Stock_Data.Page1_selectedCommodity = string.Empty;
         FP_Stock_Data.Page2_radioSelection = string.Empty;
         FP_Stock_Data.Page3_Quantity = string.Empty;
         FP_Stock_Data.Page3_selectedOption = string.Empty;
         FP_Stock_Data.Page3_StockDate = string.Empty;

         // The nine Page4d check texts are the same set that btnDurationReason_back_click,
         // btnClientDetails_next_Click and btnPilotClientType_Click empty when their routes
         // discard the duration reasons.
         FP_Daily_Log.Page4d_Check1_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check2_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check3_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check4_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check5_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check6_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check7_selectedvalueText = "";
         FP_Daily_Log.Page4d_Check8_selectedvalueText = "";
         FP_Daily_Log.Page4d_otherText_selectedvalueText = "";
        }
 
    /// <summary>
    /// One Submit handler serves all four wizards. It decides what to save from whichever tab
    /// control is visible.
    /// </summary>
    private void btn_FP_submit_Click(object sender, RoutedEventArgs e)
	{
            // Page8_date is the only field checked before saving here. All other rules must
            // already have been enforced by the Next handlers before the last page was reached.
            // Both wizards save through fp_data_insert and are counted under "FP".
            if (dLog_tab.IsVisible || registration_tab.IsVisible)
            {
                if (!string.IsNullOrEmpty(FP_Daily_Log.Page8_date))
                {
                    // A sub-type chosen on tab4a replaces the client type before the insert. For
                    // example, client type "visiting" with sub-type "visiting no commodity" means
                    // Page4_selectedValueText holds "visiting no commodity" when fp_data_insert
                    // runs.
                    if (FP_Daily_Log.Page4a_selectedValueText != string.Empty)
                    {
                        FP_Daily_Log.Page4_selectedValueText = FP_Daily_Log.Page4a_selectedValueText;
                    }
                    // The re-registration count waits in FP_8.tempRRID until now. It is copied
                    // into Page3_RRID before the insert, and the temporary is then emptied here,
                    // because clear_data_cache leaves tempRRID alone.
                    FP_Daily_Log.Page3_RRID = FP_8.tempRRID;
                    FP_8.tempRRID = String.Empty;
                    sqlhelper.fp_data_insert();

                    sqlhelper.count("FP");
                    // Clearing happens after the insert and before reopening, so the next entry
                    // starts from empty page state. The ribbon handler called next clears again,
                    // rebuilds the first page and refreshes the pending counts.
                    clear_data_cache();
                    // Both wizards share this branch, so cRegistration_selected decides which one
                    // reopens at its first page.
                    if (cRegistration_selected)
                        C_registration_ItemClick(null, null);
                    else
                        D_log_ItemClick(null, null);
                }
                else
                {
                    msgDisplay("Please select Date!");
                }
            }
            else if (stock_tab.IsVisible)
            {
                // Stock submit has four outcomes. With both date and quantity present it saves.
                // With only the date it asks for the quantity, with only the quantity it asks for
                // the date, and with neither it shows the combined message.
                bool stockDate_empty = string.IsNullOrEmpty(FP_Stock_Data.Page3_StockDate);
                bool quantity_empty = string.IsNullOrEmpty(FP_Stock_Data.Page3_Quantity);
                if (!stockDate_empty && !quantity_empty)
                {

                    // After saving, C_stock_ItemClick reopens the stock wizard at its first page.
                    // That call also clears state and updates the counts.
                    sqlhelper.Stock_data_insert();
                    sqlhelper.count("FP_Stock");
                    clear_data_cache();
                    C_stock_ItemClick(null, null);
                }
                else if (!stockDate_empty && quantity_empty)
                {
                    msgDisplay("Please provide Quantity!");
                }
                else if (!quantity_empty && stockDate_empty)
                {
                    msgDisplay("Please provide Date!");
                }
                else
                {
                    msgDisplay("Both quantity and Date are mandatory!");
                }

            }
            else if (STI_D_log_tab.IsVisible)
            {
                // The STI branch saves with no checks here, because btnThirdPage_Click already
                // required a date, age and client ID before page 3. Reopening through
                // STI_D_log_ItemClick runs clear_sti_data. When the CAC wizard is visible, no
                // branch matches and Submit does nothing.
                sqlhelper.STI_insert();
                STI_D_log_ItemClick(null, null);
            }

	}

        /// <summary>
        /// Moves to the last page: index 12 (tab8) in the daily-log wizard or index 7 (ctab8) in
        /// registration. Both eligibility branches take the same step. Registration also sets
        /// FP_8.re_regtab to true, while the daily-log route leaves it unchanged.
        /// </summary>
        private void btnEight_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult != "1")
                {
                    MoveView(12);
                    tab8.IsSelected = true;
                }
                else
                {
                    MoveView(12);
                    tab8.IsSelected = true;
                }
            }
            else if (registration_tab.IsVisible)
            {
                if (Presult != "1")
                {
                    MoveView(7);
                    ctab8.IsSelected = true;
                   
                    FP_8.re_regtab = true;
                }
                else
                {
                    MoveView(7);
                    ctab8.IsSelected = true;
                   
                    FP_8.re_regtab = true;
                }
            }
        }

        /// <summary>
        /// Next from the method page. It needs a selection in FP_6.llview. FP_5.FP_5_selecteditem,
        /// the client type and FP_6.selected_methodCheck decide whether the quantity page comes
        /// next. When it does not, the button toggles on FP_8.back_flag: false moves forward to the
        /// last page and sets the flag, true returns to the method page and clears it. For example,
        /// the first press reaches tab8 and a second press returns to tab6.
        /// </summary>
        private void btnSeventh_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult != "1")
                {
                    if (!skipFlag)
                    {
                        if (FP_6.llview.SelectedItems.Count > 0)
                        {
                            // Only the "SHORT TERM" group can reach the quantity page. Any other
                            // group goes straight to the forward/back toggle below.
                            if (FP_5.FP_5_selecteditem == "SHORT TERM")
                            {
                                // Counselling clients and visits with "visiting no commodity"
                                // never see the quantity page. If back_flag is set, the button
                                // returns to tab6 and also clears skipFlag. Otherwise the listed
                                // short-term names go directly to tab8.
                                if (FP_Daily_Log.Page4_selectedValueText == "Counselling" || FP_Daily_Log.Page4a_selectedValueText=="visiting no commodity")
                                {
                                    if (FP_8.back_flag)
                                    {
                                        MoveView(10);
                                        tab6.IsSelected = true;
                                        skipFlag = false;
                                        FP_8.back_flag = false;
                                    }
                                    else
                                    {
                                        // The seven names listed here lead to tab8, and any other
                                        // name uses the back_flag toggle. This eligibility branch
                                        // lists "Microlut". The Presult "1" branch below does not,
                                        // so there "Microlut" takes the default route.
                                        switch (FP_6.selected_methodCheck)
                                        {
                                            case "Lofemenal":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Micronor":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Microgynon":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Ovrette":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Male Condom":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Female Condom":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Microlut":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            default:
                                                // The default case toggles. With back_flag true it
                                                // returns to tab6 (index 10) and clears the flag.
                                                // With back_flag false it moves to tab8 (index 12),
                                                // sets the flag and clears re_regtab.
                                                if (FP_8.back_flag)
                                                {
                                                    MoveView(10);
                                                    tab6.IsSelected = true;
                                                    FP_8.back_flag = false;
                                                }
                                                else
                                                {
                                                    MoveView(12);
                                                    tab8.IsSelected = true;
                                                    FP_8.back_flag = true;
                                                    FP_8.re_regtab = false;
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Other short-term clients with a listed method go to the
                                    // quantity page tab7 at index 11. Unlisted methods use the
                                    // same back_flag toggle as above.
                                    switch (FP_6.selected_methodCheck)
                                    {
                                        case "Lofemenal":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Micronor":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Microgynon":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Ovrette":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Male Condom":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Female Condom":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Microlut":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        default:
                                            if (FP_8.back_flag)
                                            {
                                                MoveView(10);
                                                tab6.IsSelected = true;
                                                FP_8.back_flag = false;
                                            }
                                            else
                                            {
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                FP_8.back_flag = true;
                                                FP_8.re_regtab = false;
                                            }
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // Groups other than "SHORT TERM" skip the quantity page. The
                                // button toggles between tab8 and tab6 on back_flag and clears
                                // re_regtab when it moves forward.
                                if (FP_8.back_flag)
                                {
                                    MoveView(10);
                                    tab6.IsSelected = true;
                                    FP_8.back_flag = false;
                                }
                                else
                                {
                                    MoveView(12);
                                    tab8.IsSelected = true;
                                    FP_8.back_flag = true;
                                    FP_8.re_regtab = false;
                                }
                            }
                        }
                        else
                        {
                            msgDisplay("Please select Method!");
                        }
                    }
                    else
                    {

                        MoveView(3);
                        tab4.IsSelected = true;

                        skipFlag = false;
                    }
                }
                else
                {
                    if (!skipFlag)
                    {
                        // This is the same routing as the branch above, but for Presult "1".
                        // Neither switch here lists "Microlut", so that name falls to the default
                        // toggle.
                        if (FP_6.llview.SelectedItems.Count > 0)
                        {
                            if (FP_5.FP_5_selecteditem == "SHORT TERM")
                            {
                                if (FP_Daily_Log.Page4_selectedValueText == "Counselling" || FP_Daily_Log.Page4a_selectedValueText == "visiting no commodity")
                                {
                                    if (FP_8.back_flag)
                                    {
                                        MoveView(10);
                                        tab6.IsSelected = true;
                                        skipFlag = false;
                                        FP_8.back_flag = false;
                                    }
                                    else
                                    {
                                        switch (FP_6.selected_methodCheck)
                                        {
                                            case "Lofemenal":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Micronor":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Microgynon":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Ovrette":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Male Condom":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            case "Female Condom":
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                break;
                                            default:
                                                if (FP_8.back_flag)
                                                {
                                                    MoveView(10);
                                                    tab6.IsSelected = true;
                                                    FP_8.back_flag = false;
                                                }
                                                else
                                                {
                                                    MoveView(12);
                                                    tab8.IsSelected = true;
                                                    FP_8.back_flag = true;
                                                    FP_8.re_regtab = false;
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    switch (FP_6.selected_methodCheck)
                                    {
                                        case "Lofemenal":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Micronor":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Microgynon":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Ovrette":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Male Condom":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        case "Female Condom":
                                            MoveView(11);
                                            tab7.IsSelected = true;
                                            break;
                                        default:
                                            if (FP_8.back_flag)
                                            {
                                                MoveView(10);
                                                tab6.IsSelected = true;
                                                FP_8.back_flag = false;
                                            }
                                            else
                                            {
                                                MoveView(12);
                                                tab8.IsSelected = true;
                                                FP_8.back_flag = true;
                                                FP_8.re_regtab = false;
                                            }
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                if (FP_8.back_flag)
                                {
                                    MoveView(10);
                                    tab6.IsSelected = true;
                                    FP_8.back_flag = false;
                                }
                                else
                                {
                                    MoveView(12);
                                    tab8.IsSelected = true;
                                    FP_8.back_flag = true;
                                    FP_8.re_regtab = false;
                                }
                            }
                        }
                        else
                        {
                            msgDisplay("Please select Method!");
                        }
                    }
                    else
                    {

                        MoveView(3);
                        tab4.IsSelected = true;

                        skipFlag = false;
                    }
                }
            }
            else if (registration_tab.IsVisible)
            {
                // Registration routing has no counselling test. The six listed short-term names go
                // to ctab7 (index 6). Any other method toggles between ctab6 (index 5) and ctab8
                // (index 7) on back_flag, and sets re_regtab true when it moves forward.
                // "Microlut" is not listed here.
                if (FP_6.llview.SelectedItems.Count > 0)
                {
                    if (FP_5.FP_5_selecteditem == "SHORT TERM")
                    {
                        switch (FP_6.selected_methodCheck)
                        {
                            case "Lofemenal":
                                MoveView(6);
                                ctab7.IsSelected = true;
                                break;
                            case "Micronor":
                                MoveView(6);
                                ctab7.IsSelected = true;
                                break;
                            case "Microgynon":
                                MoveView(6);
                                ctab7.IsSelected = true;
                                break;
                            case "Ovrette":
                                MoveView(6);
                                ctab7.IsSelected = true;
                                break;
                            case "Male Condom":
                                MoveView(6);
                                ctab7.IsSelected = true;
                                break;
                            case "Female Condom":
                                MoveView(6);
                                ctab7.IsSelected = true;
                                break;
                            default:
                                if (FP_8.back_flag)
                                {
                                    MoveView(5);
                                    ctab6.IsSelected = true;
                                    FP_8.back_flag = false;
                                }
                                else
                                {
                                    MoveView(7);
                                    ctab8.IsSelected = true;
                                    FP_8.back_flag = true;
                                    FP_8.re_regtab = true;
                                }
                                break;
                        }

                    }
                    else
                    {
                        if (FP_8.back_flag)
                        {
                            MoveView(5);
                            ctab6.IsSelected = true;
                            FP_8.back_flag = false;
                        }
                        else
                        {
                            MoveView(7);
                            ctab8.IsSelected = true;
                            FP_8.back_flag = true;
                            FP_8.re_regtab = true;
                        }

                    }
                }
                else
                {
                    msgDisplay("Please select Method!");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                // The CAC wizard moves to its sixth page with no checks.
                MoveView(5);
                CAC_tab6.IsSelected = true;
            }
        }

        /// <summary>
        /// Next on tab4e, used only in the daily-log wizard when Presult is "1". A value in Page4e
        /// is required. A new client (Page2_radioSelection equal to 1) goes to tab5 with the client
        /// type forced to "first" and the sub-type emptied. A repeat client goes to the client-type
        /// page tab4 at index 7 and has FP_4.P4_backflag cleared.
        /// </summary>
        private void btnLastFacility_next_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (!string.IsNullOrEmpty(FP_Daily_Log.Page4e_selectedValueText))
                    {
                        // Only the value 1 takes the route marked "new". Any other value,
                        // including the 0 that clear_data_cache leaves, takes the repeat route.
                        if (FP_Daily_Log.Page2_radioSelection.Equals(1))//new
                        {
                            FP_Daily_Log.Page4_selectedValueText = "first";
                            MoveView(9);
                            FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                            tab5.IsSelected = true;//new
                        }
                        else
                        {
                            MoveView(7);
                            FP_4.P4_backflag = false;
                            tab4.IsSelected = true;//repeat
                        }
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
            }
        }

        /// <summary>
        /// Back from tab4e. With FP_4d.P4d_backflag set it returns to the reasons page tab4d and
        /// clears both back flags. Otherwise it returns to tab4b for method code "56", which
        /// btnLastmethod_Next_click sends straight to tab4e, or to tab4c for any other method. Each
        /// route empties the answers of the pages it leaves behind.
        /// </summary>
        private void btnLastFacility_back_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (!FP_4d.P4d_backflag)
                    {
                        if (FP_Daily_Log.Page4b_selectedMethod.Equals("56"))
                        {
                            // Method "56" skipped the duration pages on the way forward, so Back
                            // returns to tab4b. It also empties the method, so the user must
                            // choose it again.
                            MoveView(3);
                            tab4b.IsSelected = true;
                            FP_4e.P4e_backflag = false;

                            FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                            FP_Daily_Log.Page4b_selectedMethod= string.Empty;
                        }
                        else
                        {
                            // The other methods came through tab4c and did not go through tab4d on
                            // this route, so only the reasons text is emptied and the chosen
                            // duration is kept.
                            MoveView(4);
                            tab4c.IsSelected = true;
                            FP_4e.P4e_backflag = false;

                            FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                        }
                    }
                    else
                    {
                        if (FP_4d.P4d_backflag)
                        {
                            MoveView(5);
                            tab4d.IsSelected = true;
                            FP_4d.P4d_backflag = false;
                            FP_4e.P4e_backflag = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Next on the reasons page tab4d, for the daily-log wizard with Presult "1" only. A value
        /// in Page4d_selectedvalueText is required before it moves to tab4e at index 6.
        /// </summary>
        private void btnDurationReason_Next_click(object sender, RoutedEventArgs e)
        {
           
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (!string.IsNullOrEmpty(FP_Daily_Log.Page4d_selectedvalueText))
                    {
                        MoveView(6);
                        tab4e.IsSelected = true;
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
            }
        }

        /// <summary>
        /// Back from tab4d, which acts only when FP_4d.P4d_backflag is set. It empties the nine
        /// check texts and the other-text, so reasons picked for one duration do not remain after a
        /// different duration is chosen on tab4c.
        /// </summary>
        private void btnDurationReason_back_click(object sender, RoutedEventArgs e)
        {
           
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (FP_4d.P4d_backflag)
                    {
                        FP_Daily_Log.Page4d_Check1_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check2_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check3_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check4_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check5_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check6_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check7_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check8_selectedvalueText = "";
                        FP_Daily_Log.Page4d_otherText_selectedvalueText = "";

                        MoveView(4);
                        tab4c.IsSelected = true;
                        FP_4d.P4d_backflag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Next on the duration page tab4c. The method code in Page4b_selectedMethod and the
        /// duration text decide whether the reasons page tab4d comes next. Codes "3", "5", "6", "8"
        /// and "47" go to tab4e only for "1 Month", codes "7" and "55" also for "3 Month", and
        /// "37", "38", "43", "45", "53" and "56" always go to tab4e. For example, code "7" with "3
        /// Month" goes to tab4e, while code "3" with "3 Month" goes to tab4d.
        /// </summary>
        private void btnDuration_Next_Click(object sender, RoutedEventArgs e)
        {
           
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (!string.IsNullOrEmpty(FP_Daily_Log.Page4c_selectedValueText))
                    {
                        string page4c_dText = FP_Daily_Log.Page4c_selectedValueText;
                        string method_selected4b = FP_Daily_Log.Page4b_selectedMethod;
                        // An unlisted code, or a duration text that no case lists, matches
                        // nothing. The wizard then stays on tab4c and shows no message.
                        switch (method_selected4b)
	                    {
                            case "3":
                            if (page4c_dText.Equals("3 Month") || page4c_dText.Equals("3 Month") || page4c_dText.Equals("6 Month") || page4c_dText.Equals("1 year") || page4c_dText.Equals("More than a year") || page4c_dText.Equals("Do not remember"))
                            {
                                MoveView(5);
                                tab4d.IsSelected = true;
                            }
                            else if (page4c_dText.Equals("1 Month"))
                            {
                                MoveView(6);
                                tab4e.IsSelected = true;
                            }
                            break;
                            case "7":
                            if (page4c_dText.Equals("6 Month") || page4c_dText.Equals("1 year") || page4c_dText.Equals("More than a year") || page4c_dText.Equals("Do not remember"))
                            {
                                MoveView(5);
                                tab4d.IsSelected = true;
                            }
                            else if (page4c_dText.Equals("1 Month") || page4c_dText.Equals("3 Month"))
                            {
                                MoveView(6);
                                tab4e.IsSelected = true;
                            }
                            break;
                            case "5":
                            case "6":
                            case "8":
                            if (page4c_dText.Equals("3 Month") || page4c_dText.Equals("3 Month") || page4c_dText.Equals("6 Month") || page4c_dText.Equals("1 year") || page4c_dText.Equals("More than a year") || page4c_dText.Equals("Do not remember"))
                            {
                                MoveView(5);
                                tab4d.IsSelected = true;
                            }
                            else if (page4c_dText.Equals("1 Month"))
                            {
                                MoveView(6);
                                tab4e.IsSelected = true;
                            }
                            break;
                            case "37":
                                MoveView(6);
                                tab4e.IsSelected = true;
                            break;
                            case "53":
                                MoveView(6);
                                tab4e.IsSelected = true;
                            break;
                            case "43":
                                MoveView(6);
                                tab4e.IsSelected = true;
                            break;
                            case "38":
                                MoveView(6);
                                tab4e.IsSelected = true;
                            break;
                            case "45":
                                MoveView(6);
                                tab4e.IsSelected = true;
                            break;
                            case "56":
                                MoveView(6);
                                tab4e.IsSelected = true;
                            break;
                            case "47":
                            if (page4c_dText.Equals("3 Month") || page4c_dText.Equals("3 Month") || page4c_dText.Equals("6 Month") || page4c_dText.Equals("1 year") || page4c_dText.Equals("More than a year") || page4c_dText.Equals("Do not remember"))
                            {
                                MoveView(5);
                                tab4d.IsSelected = true;
                            }
                            else if (page4c_dText.Equals("1 Month"))
                            {
                                MoveView(6);
                                tab4e.IsSelected = true;
                            }
                                
                            break;
                            case "55":
                            if (page4c_dText.Equals("6 Month") || page4c_dText.Equals("1 year") || page4c_dText.Equals("More than a year") || page4c_dText.Equals("Do not remember"))
                            {
                                MoveView(5);
                                tab4d.IsSelected = true;
                            }
                            else if (page4c_dText.Equals("1 Month") || page4c_dText.Equals("3 Month"))
                            {
                                MoveView(6);
                                tab4e.IsSelected = true;
                            }
                                
                            break;
                            default:
                            break;
	                    }
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
            }
        }

        /// <summary>
        /// Back from tab4c, which acts only when FP_4c.P4c_backFlag is set. It returns to tab4b and
        /// empties the method and the reasons text, so the duration route is worked out again from
        /// a fresh choice.
        /// </summary>
        private void btnDuration_Back_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (FP_4c.P4c_backFlag)
                    {
                        MoveView(3);
                        tab4b.IsSelected = true;
                        FP_4c.P4c_backFlag = false;
 
                        FP_Daily_Log.Page4b_selectedMethod= string.Empty;

                        FP_Daily_Log.Page4d_selectedvalueText = string.Empty;

                    }
                }
            }
        }

        /// <summary>
        /// Next on tab4b, the last-method page, which needs a method code. The new-client test
        /// comes first, so a new client goes to tab5 whatever the code. For repeat clients, code
        /// "0" goes to the client-type page tab4, "56" skips the duration pages to tab4e, and any
        /// other code goes to tab4c.
        /// </summary>
        private void btnLastmethod_Next_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (!string.IsNullOrEmpty(FP_Daily_Log.Page4b_selectedMethod))
                    {
                        if (FP_Daily_Log.Page2_radioSelection.Equals(1))
                        {
                            MoveView(9);
                            tab5.IsSelected = true;
                            FP_Daily_Log.Page4_selectedValueText = "first";
                        }
                        else if (FP_Daily_Log.Page4b_selectedMethod == "0")
                        {
                            MoveView(7);
                            tab4.IsSelected = true;
                        }
                        else if (FP_Daily_Log.Page4b_selectedMethod == "56")
                        {
                            MoveView(6);
                            tab4e.IsSelected = true;

                            // This route never visits tab4c or tab4d, so their answers are emptied
                            // here rather than left over from an earlier pass.
                            FP_Daily_Log.Page4c_selectedValueText = string.Empty;
                            FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                        }
                        else                    //repeat
                        {
                            MoveView(4);
                            tab4c.IsSelected = true;
                        }
                    }
                    else
                    {
                        msgDisplay("Please select Last method used!");
                    }
                }
            }
        }

        /// <summary>
        /// Back from tab4b to tab3, which acts only when FP_4b.P4b_backflag is set. It empties the
        /// method and every client-detail field, so tab3 must be filled in again from scratch.
        /// </summary>
        private void btnLastmethod_Back_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (FP_4b.P4b_backflag)
                    {
                        MoveView(2);
                        tab3.IsSelected = true;

                        FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                        FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                        FP_Daily_Log.Page3_Age = string.Empty;
                       
                        FP_Daily_Log.Page3_clientID = string.Empty;
                        FP_Daily_Log.Page3_cardNumber = string.Empty;
                        FP_Daily_Log.Page3_firstName = string.Empty;
                        FP_Daily_Log.Page3_LastName = string.Empty;
                        FP_Daily_Log.Page3_maritalstatus = string.Empty;
                        FP_Daily_Log.Page3_Day = string.Empty;
                        FP_Daily_Log.Page3_Month = string.Empty;
                        FP_Daily_Log.Page3_Year = string.Empty;
                        FP_Daily_Log.Page3_ccCode = string.Empty;
                        FP_Daily_Log.Page3_Gender = string.Empty;
                        FP_4b.P4b_backflag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Next on tab5, which needs a value in Page5_selectedValueText. It sets FP_5.P4_backflag
        /// and FP_6.P6_backflag, and btn_fith_Click later reads P6_backflag as a sign of coming
        /// back from the method page. Both eligibility branches do the same thing. Registration
        /// moves to ctab6 at index 5, and CAC moves to CAC_tab6 with no check.
        /// </summary>
        private void btnSith_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult != "1")
                {
                    if (!string.IsNullOrEmpty(FP_Daily_Log.Page5_selectedValueText))
                    {
                        FP_5.P4_backflag = true;
                        FP_6.P6_backflag = true;
                        MoveView(10);
                        tab6.IsSelected = true;
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(FP_Daily_Log.Page5_selectedValueText))
                    {
                        FP_5.P4_backflag = true;
                        FP_6.P6_backflag = true;
                        MoveView(10);
                        tab6.IsSelected = true;
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
            }
            else if (registration_tab.IsVisible)
            {
                if (!string.IsNullOrEmpty(FP_Daily_Log.Page5_selectedValueText))
                {
                    FP_5.P4_backflag = true;
                    FP_6.P6_backflag = true;
                    MoveView(5);
                    ctab6.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select an option!");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(5);
                CAC_tab6.IsSelected = true;
            }
        }

        /// <summary>
        /// In the daily-log wizard, FP_6.P6_backflag decides the role of this button. When the flag
        /// is set, the button returns to tab5 at index 9 and clears the flag. When it is not set, a
        /// sub-type in Page4a is required before moving to tab5. With Presult "1", the back route
        /// also empties the tab5 choice. Registration requires a client type and goes to ctab5, and
        /// CAC goes to CAC_tab5.
        /// </summary>
        private void btn_fith_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                
                if (Presult != "1")
                {
                    // subType_empty is computed first but matters only when P6_backflag is false.
                    bool subType_empty = string.IsNullOrEmpty(FP_Daily_Log.Page4a_selectedValueText);


                    if (FP_6.P6_backflag)
                    {
                        MoveView(9);
                        tab5.IsSelected = true;
                        FP_8.re_regtab = false;
                        FP_6.P6_backflag = false;
                    }
                    else if (!subType_empty)
                    {
                        MoveView(9);
                        tab5.IsSelected = true;//new
                        FP_8.re_regtab = false;
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
                else
                {
                    bool subType_empty = string.IsNullOrEmpty(FP_Daily_Log.Page4a_selectedValueText);

                    if (FP_6.P6_backflag)
                    {
                        MoveView(9);
                        tab5.IsSelected = true;
                        FP_8.re_regtab = false;
                        FP_6.P6_backflag = false;
                        // Only the eligible route empties the tab5 answer when returning, so tab5
                        // must be answered again.
                        FP_Daily_Log.Page5_selectedValueText=string.Empty;
                    }
                    else if (!subType_empty)
                    {
                        MoveView(9);
                        tab5.IsSelected = true;//new
                        FP_8.re_regtab = false;
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
            }
            else if (registration_tab.IsVisible)
            {
                // The registration branch checks the client type in Page4, not the sub-type, and
                // sets the same two back flags as btnSith_Click.
                if (!string.IsNullOrEmpty(FP_Daily_Log.Page4_selectedValueText))
                {
                    FP_5.P4_backflag = true;
                    FP_6.P6_backflag = true;
                    MoveView(4);
                    ctab5.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select an option!");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(4);
                CAC_tab5.IsSelected = true;
            }
        }
        /// <summary>
        /// Next on the client-type page. In the daily-log wizard, a type equal to "visiting"
        /// (compared ignoring case) goes to the sub-type page tab4a at index 8, and any other type
        /// goes to tab5 at index 9. Both eligibility branches are identical. The registration and
        /// CAC branches match those of btn_fith_Click.
        /// </summary>
        private void btnFourtha_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult != "1")
                {
                    bool clientType_empty = string.IsNullOrEmpty(FP_Daily_Log.Page4_selectedValueText);    

                    if (!clientType_empty)
                    {
                        if (FP_Daily_Log.Page4_selectedValueText.Equals("visiting", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!clientType_empty)
                            {
                                MoveView(8);
                                tab4a.IsSelected = true;
                                FP_8.re_regtab = false;
                            }
                            else
                            {
                                msgDisplay("Please select an option!");
                            }
                        }
                        else
                        {
                            MoveView(9);
                            tab5.IsSelected = true;
                            FP_8.re_regtab = false;
                        }
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
                else
                {
                    bool clientType_empty = string.IsNullOrEmpty(FP_Daily_Log.Page4_selectedValueText);    

                    if (!clientType_empty)
                    {
                        if (FP_Daily_Log.Page4_selectedValueText.Equals("visiting", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (!clientType_empty)
                            {
                                MoveView(8);
                                tab4a.IsSelected = true;
                                FP_8.re_regtab = false;
                            }
                            else
                            {
                                msgDisplay("Please select an option!");
                            }
                        }
                        else
                        {
                            MoveView(9);
                            tab5.IsSelected = true;
                            FP_8.re_regtab = false;
                        }
                    }
                    else
                    {
                        msgDisplay("Please select an option!");
                    }
                }
            }
            else if (registration_tab.IsVisible)
            {
                if (!string.IsNullOrEmpty(FP_Daily_Log.Page4_selectedValueText))
                {
                    FP_5.P4_backflag = true;
                    FP_6.P6_backflag = true;
                    MoveView(4);
                    ctab5.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select an option!");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(4);
                CAC_tab5.IsSelected = true;
            }
        }

        /// <summary>
        /// Back from tab3 to tab2 when View3.P3_backflag is set. It empties the method and every
        /// client-detail field and then clears the flag.
        /// </summary>
        private void btnClientDetails_back_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (View3.P3_backflag)
                    {
                        MoveView(1);
                        tab2.IsSelected = true;

                        FP_Daily_Log.Page4b_selectedMethod = string.Empty;

                        FP_Daily_Log.Page3_Age = string.Empty;
                        FP_Daily_Log.Page3_clientID = string.Empty;
                        FP_Daily_Log.Page3_cardNumber = string.Empty;
                        FP_Daily_Log.Page3_firstName = string.Empty;
                        FP_Daily_Log.Page3_LastName = string.Empty;
                        FP_Daily_Log.Page3_maritalstatus = string.Empty;
                        FP_Daily_Log.Page3_Day = string.Empty;
                        FP_Daily_Log.Page3_Month = string.Empty;
                        FP_Daily_Log.Page3_Year = string.Empty;
                        FP_Daily_Log.Page3_ccCode = string.Empty;
                        FP_Daily_Log.Page3_Gender = string.Empty;

                        View3.P3_backflag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Next on the client-details page when Presult is "1". It does not check which wizard is
        /// visible. Age, client ID and marital status are required. Without a card number, the
        /// detail and later-page fields are emptied and the client moves on. With a card number,
        /// first name, last name, DOB day, month and year, marital status and gender are required
        /// in that order, and only the first missing one is reported.
        /// </summary>
        private void btnClientDetails_next_Click(object sender, RoutedEventArgs e)
        {
            if (Presult == "1")
            {
                bool age_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Age);
                bool clientID_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_clientID);
                bool cardNumber_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_cardNumber);
                bool firstName_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_firstName);
                bool lastName_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_LastName);
                bool gender_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Gender);
                bool maritalStatus_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_maritalstatus);
                // Only the DOB parts are trimmed, so a day, month or year made only of spaces
                // counts as missing. The other fields are not trimmed.
                bool day_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Day.Trim());
                bool month_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Month.Trim());
                bool year_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Year.Trim());

                if (!age_empty && !clientID_empty && !maritalStatus_empty)
                {
                    if (FP_Daily_Log.Page2_radioSelection.Equals(1))//new client
                    {
                        // New clients get client type "first" here, as btnLastFacility_next_click
                        // and btnLastmethod_Next_click also set it.
                        FP_Daily_Log.Page4_selectedValueText = "first";

                        // Without a card number, the entered name, DOB, code and marital status
                        // are wiped along with every page-4 answer, even though marital status was
                        // required above. A new client then jumps to tab5.
                        if (cardNumber_empty)
                        {
                            {
                                FP_Daily_Log.Page3_firstName = string.Empty;
                                FP_Daily_Log.Page3_LastName = string.Empty;
                                FP_Daily_Log.Page3_Gender = string.Empty;
                            
                                FP_Daily_Log.Page3_Day = string.Empty;
                                FP_Daily_Log.Page3_Month = string.Empty;
                                FP_Daily_Log.Page3_Year = string.Empty;
                                FP_Daily_Log.Page3_ccCode = string.Empty;
                                FP_Daily_Log.Page3_maritalstatus = string.Empty;

                                FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                                FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                                FP_Daily_Log.Page4c_selectedValueText = string.Empty;
                                FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                                FP_Daily_Log.Page4e_selectedValueText = string.Empty;
                                FP_Daily_Log.Page4d_Check1_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check2_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check3_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check4_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check5_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check6_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check7_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check8_selectedvalueText = "";
                                FP_Daily_Log.Page4d_otherText_selectedvalueText = "";

                                FP_Daily_Log.Page4a_selectedValueText = string.Empty;

                                MoveView(9);//new
                                tab5.IsSelected = true;
                                return;
                            }
                        }
                        else
                        {
                            if (!cardNumber_empty && firstName_empty)
                            {
                                msgDisplay("Please provide Client First Name!");
                            }
                            else if (!cardNumber_empty && lastName_empty)
                            {
                                msgDisplay("Please provide Client Last Name!");
                            }
                            else if (!cardNumber_empty && day_empty)
                            {
                                msgDisplay("Please provide DOB Day!");
                            }
                            else if (!cardNumber_empty && month_empty)
                            {
                                msgDisplay("Please provide DOB Month!");
                            }
                            else if (!cardNumber_empty && year_empty)
                            {
                                msgDisplay("Please provide DOB Year!");
                            }
                            else if (!cardNumber_empty && maritalStatus_empty)
                            {
                                msgDisplay("Please select Client Marital Status!");
                            }
                            else if (!cardNumber_empty && gender_empty)
                            {
                                msgDisplay("Please select Gender!");
                            }
                            else
                            {

                                if (!day_empty && !month_empty && !year_empty)
                                {
                                    // The DOB is joined in day-month-year order with hyphens, with
                                    // no padding and no date check. For example, Day "5", Month
                                    // "3" and Year "1990" give "5-3-1990".
                                    FP_Daily_Log.Page3_DOB = FP_Daily_Log.Page3_Day + "-" + FP_Daily_Log.Page3_Month + "-" + FP_Daily_Log.Page3_Year;

                                    MoveView(3);
                                    tab4b.IsSelected = true;
                                }
                                else
                                {
                                    msgDisplay("Please fill all required entries!");
                                }
                            }

                        }
                    }
                    else //repeat client
                    {
                        // A repeat client without a card number gets the same clearing, but goes
                        // to tab4b at index 3 instead of tab5, so the last method is still asked.
                        if (cardNumber_empty)
                        {
                            {
                                FP_Daily_Log.Page3_firstName = string.Empty;
                                FP_Daily_Log.Page3_LastName = string.Empty;
                                FP_Daily_Log.Page3_Gender = string.Empty;
                                FP_Daily_Log.Page3_maritalstatus = string.Empty;
                                FP_Daily_Log.Page3_Day = string.Empty;
                                FP_Daily_Log.Page3_Month = string.Empty;
                                FP_Daily_Log.Page3_Year = string.Empty;
                                FP_Daily_Log.Page3_ccCode = string.Empty;
                                FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                                FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                                FP_Daily_Log.Page4c_selectedValueText = string.Empty;
                                FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                                FP_Daily_Log.Page4e_selectedValueText = string.Empty;

                                FP_Daily_Log.Page4d_Check1_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check2_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check3_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check4_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check5_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check6_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check7_selectedvalueText = "";
                                FP_Daily_Log.Page4d_Check8_selectedvalueText = "";
                                FP_Daily_Log.Page4d_otherText_selectedvalueText = "";

                                FP_Daily_Log.Page4a_selectedValueText = string.Empty;

                                MoveView(3);
                                tab4b.IsSelected = true;
                            }
                        }
                        else
                        {
                            if (!cardNumber_empty && firstName_empty)
                            {
                                msgDisplay("Please provide Client First Name!");
                            }
                            else if (!cardNumber_empty && lastName_empty)
                            {
                                msgDisplay("Please provide Client Last Name!");
                            }
                            else if (!cardNumber_empty && day_empty)
                            {
                                msgDisplay("Please provide DOB Day!");
                            }
                            else if (!cardNumber_empty && month_empty)
                            {
                                msgDisplay("Please provide DOB Month!");
                            }
                            else if (!cardNumber_empty && year_empty)
                            {
                                msgDisplay("Please provide DOB Year!");
                            }
                            else if (!cardNumber_empty && maritalStatus_empty)
                            {
                                msgDisplay("Please select Client Marital Status!");
                            }
                            else if (!cardNumber_empty && gender_empty)
                            {
                                msgDisplay("Please select Gender!");
                            }
                            else
                            {
                                // The repeat path returns early when a DOB part is missing, so
                                // tab4b is reached only with a built DOB.
                                if (!day_empty && !month_empty && !year_empty)
                                {
                                    FP_Daily_Log.Page3_DOB = FP_Daily_Log.Page3_Day + "-" + FP_Daily_Log.Page3_Month + "-" + FP_Daily_Log.Page3_Year;
                                }
                                else
                                {
                                    msgDisplay("Please fill all required entries!");
                                    return;
                                }
                            
                                MoveView(3);
                                tab4b.IsSelected = true;
                            }
                        }
                    }
                }
                else if (!age_empty && clientID_empty)
                {
                    // These messages run when the three required fields are not all present. For
                    // example, age and ID empty with marital status empty show the marital
                    // message, because that test comes before the combined one. Age and ID empty
                    // with marital status set show "Both Age and Client ID are mandatory!".
                    msgDisplay("Please provide Client ID!");
                }
                else if (!clientID_empty && age_empty)
                {
                    msgDisplay("Please provide Age!");
                }
                else if (maritalStatus_empty)
                {
                    msgDisplay("Please select Client Marital Status!");
                }
                else
                {
                    msgDisplay("Both Age and Client ID are mandatory!");
                }
            }
        }

        /// <summary>
        /// Back from tab5 when Presult is "1", acting only if FP_5.P5_backFlag is set. New clients
        /// return to tab3 with the method and reasons emptied. Repeat clients return to the
        /// client-type page tab4 with the sub-type emptied. Both routes clear the flag.
        /// </summary>
        private void btnMethodtype_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (FP_5.P5_backFlag)
                    {
                        if (FP_Daily_Log.Page2_radioSelection.Equals(1))
                        {
                            FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                            FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                            MoveView(2);
                            tab3.IsSelected = true;
                            FP_5.P5_backFlag = false;
                        }
                        else //repeat
                        {
                            MoveView(7);
                            tab4.IsSelected = true;
                            FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                            FP_5.P5_backFlag = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Back from tab4a to the client-type page tab4 when FP_4a.P4a_backFlag is set. Both that
        /// flag and FP_5.P5_backFlag are cleared, so neither back route fires again by mistake.
        /// </summary>
        private void btnVisitType_back_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {

                if (Presult == "1")
                {
                    if (FP_4a.P4a_backFlag)
                    {
                        MoveView(7);
                        tab4.IsSelected = true;
                        FP_5.P5_backFlag = false;
                        FP_4a.P4a_backFlag = false;
                    }
                }
            }           
        }

        /// <summary>
        /// Back from the client-type page when Presult is "1". The route back matches how the
        /// client arrived. No card number leads to tab3, method code "0" leads to tab4b, and any
        /// other method leads to tab4e. The first two routes empty every page-4 answer first.
        /// </summary>
        private void btnPilotClientType_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    if (string.IsNullOrEmpty(FP_Daily_Log.Page3_cardNumber))
                    {
                        FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                        FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                        FP_Daily_Log.Page4c_selectedValueText = string.Empty;
                        FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                        FP_Daily_Log.Page4e_selectedValueText = string.Empty;
                        FP_Daily_Log.Page4d_Check1_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check2_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check3_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check4_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check5_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check6_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check7_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check8_selectedvalueText = "";
                        FP_Daily_Log.Page4d_otherText_selectedvalueText = "";

                        MoveView(2);
                        tab3.IsSelected = true;

                        FP_4.P4_backflag = false;
                    }
                    else if (FP_Daily_Log.Page4b_selectedMethod == "0")
                    {
                        // btnLastmethod_Next_click sends code "0" straight to tab4, so going back
                        // reopens tab4b with the method itself emptied.
                        FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                        FP_Daily_Log.Page4b_selectedMethod = string.Empty;
                        FP_Daily_Log.Page4c_selectedValueText = string.Empty;
                        FP_Daily_Log.Page4d_selectedvalueText = string.Empty;
                        FP_Daily_Log.Page4e_selectedValueText = string.Empty;
                        FP_Daily_Log.Page4d_Check1_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check2_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check3_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check4_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check5_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check6_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check7_selectedvalueText = "";
                        FP_Daily_Log.Page4d_Check8_selectedvalueText = "";
                        FP_Daily_Log.Page4d_otherText_selectedvalueText = "";

                        MoveView(3);
                        tab4b.IsSelected = true;
                    }
                    else
                    {
                        MoveView(6);
                        tab4e.IsSelected = true;

                        FP_4.P4_backflag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shared Next on the client-details stage. With Presult "1", a card number is required
        /// once age, ID and marital status are set, and the client moves to tab4b. Without
        /// eligibility, FP_5.P5_backFlag and FP_4a.P4a_backFlag first select a route back. With
        /// neither flag set, the page validates and moves forward. Registration also requires
        /// Page3_RRID, while CAC and STI move on without checks.
        /// </summary>
        private void btnFourth_click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (Presult == "1")
                {
                    bool age_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Age);
                    bool clientID_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_clientID);
                    bool cardNumber_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_cardNumber);
                    bool maritalStatus_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_maritalstatus);
                    if (Presult == "1")
                    {
                        if (!age_empty && !clientID_empty && !maritalStatus_empty)
                        {
                            if (cardNumber_empty)
                            {
                                msgDisplay("Please provide NHIA Card Number!");
                                return;
                            }
                        }
                    }

                    // The message order here differs from btnClientDetails_next_Click, because a
                    // missing marital status is reported before a missing age. For example, age
                    // empty, ID filled and marital status empty give the marital message here, but
                    // the age message there.
                    if (!age_empty && !clientID_empty && !maritalStatus_empty)
                    {
                        FP_4.P3_backflag = true;
                        int check = FP_Daily_Log.Page2_radioSelection;
                        if (check.Equals(1))
                        {
                            FP_Daily_Log.Page4_selectedValueText = "first";
                            MoveView(3);
                            tab4b.IsSelected = true;
                        }
                        else
                        {
                            MoveView(3);
                            tab4b.IsSelected = true;
                        }
                    }
                    else if (!age_empty && clientID_empty)
                    {
                        msgDisplay("Please provide Client ID!");
                    }
                    else if (maritalStatus_empty)
                    {
                        msgDisplay("Please select Client Marital Status!");
                    }
                    else if (!clientID_empty && age_empty)
                    {
                        msgDisplay("Please provide Age!");
                    }
                    else
                    {
                        msgDisplay("Both Age and Client ID are mandatory!");
                    }
                }
                else
                {
                    tab4b.Header = "...";
                    tab4c.Header = "...";
                    tab4d.Header = "...";
                    tab4e.Header = "...";

                    // Routes back taken when P5_backFlag is set. New clients return to tab3.
                    // Otherwise P4a_backFlag leads to tab4a, P4_backflag leads to tab4, and with
                    // neither flag the route goes to tab3. Each route clears P5_backFlag and the
                    // flags it tested.
                    if (FP_5.P5_backFlag)
                    {
                        if (FP_Daily_Log.Page2_radioSelection.Equals(1))
                        {
                            tab3.IsSelected = true;
                            FP_5.P5_backFlag = false;
                            FP_4a.P4a_backFlag = false;
                            MoveView(2);
                        }
                        else if (FP_4a.P4a_backFlag)
                        {
                            tab4a.IsSelected = true;
                            FP_5.P5_backFlag = false;
                            FP_4a.P4a_backFlag = false;
                            MoveView(8);
                        }
                        else if (FP_4.P4_backflag)
                        {
                            tab4.IsSelected = true;
                            FP_5.P5_backFlag = false;
                            FP_4.P4_backflag = false;
                            FP_4a.P4a_backFlag = false;
                            MoveView(7);
                        }
                        else
                        {
                            tab3.IsSelected = true;
                            FP_5.P5_backFlag = false;
                            MoveView(2);
                        }
                    }
                    else if (FP_4a.P4a_backFlag)
                    {
                        // With only P4a_backFlag set, new clients move on to tab5 and repeat
                        // clients return to tab4. Both routes clear the two flags.
                        if (FP_Daily_Log.Page2_radioSelection.Equals(1))
                        {
                            tab5.IsSelected = true;
                            FP_5.P5_backFlag = false;
                            FP_4a.P4a_backFlag = false;
                            MoveView(9);
                        }
                        else
                        {
                            tab4.IsSelected = true;
                            FP_4a.P4a_backFlag = false;
                            FP_5.P5_backFlag = false;
                            MoveView(7);
                        }
                    }
                    else
                    {
                        // Forward route with neither flag set. It needs the same three fields as
                        // above. New clients go to tab5 with type "first", and repeat clients go
                        // to the client-type page tab4. The sub-type is emptied on both routes.
                        bool age_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Age);
                        bool clientID_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_clientID);
                        bool cardNumber_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_cardNumber);
                        bool maritalStatus_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_maritalstatus);
                        if (Presult == "1")
                        {
                            if (!age_empty && !clientID_empty && !maritalStatus_empty)
                            {
                                if (cardNumber_empty)
                                {
                                    msgDisplay("Please provide NHIA Card Number!");
                                    return;
                                }
                            }
                        }

                        if (!age_empty && !clientID_empty && !maritalStatus_empty)
                        {
                            FP_4.P3_backflag = true;
                            int check = FP_Daily_Log.Page2_radioSelection;
                            if (check.Equals(1))
                            {
                                FP_Daily_Log.Page4_selectedValueText = "first";
                                FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                                MoveView(9);
                                tab5.IsSelected = true;
                            }
                            else
                            {
                                FP_4a.P4a_backFlag = false;
                                FP_Daily_Log.Page4a_selectedValueText = string.Empty;
                                MoveView(7);
                                tab4.IsSelected = true;
                            }
                        }
                        else if (!age_empty && clientID_empty)
                        {
                            msgDisplay("Please provide Client ID!");
                        }
                        else if (!clientID_empty && age_empty)
                        {
                            msgDisplay("Please provide Age!");
                        }
                        else if (maritalStatus_empty)
                        {
                            msgDisplay("Please select Client Marital Status!");
                        }
                        else
                        {
                            msgDisplay("Both Age and Client ID are mandatory!");
                        }
                    }
                }
            }
            else if (registration_tab.IsVisible)
            {
                // Registration also needs a re-registration count in Page3_RRID. The RRID messages
                // appear only when the earlier tests all fail. For example, age, ID and marital
                // status filled with RRID empty fail the first test and reach "Please provide
                // Re-registration Count!".
                bool age_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_Age);
                bool clientID_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_clientID);
                bool rrid_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_RRID);
                bool maritalStatus_empty = string.IsNullOrEmpty(FP_Daily_Log.Page3_maritalstatus);

                if (!age_empty && !clientID_empty && !rrid_empty && !maritalStatus_empty)
                {
                    FP_4.P3_backflag = true;
                    FP_5.P4_backflag = true;

                    MoveView(3);
                    ctab4.IsSelected = true;
                }
                else if (!age_empty && clientID_empty)
                {
                    msgDisplay("Please provide Client ID!");
                }
                else if (maritalStatus_empty)
                {
                    msgDisplay("Please select Client Marital Status!");
                }
                else if (!clientID_empty && age_empty)
                {
                    msgDisplay("Please provide Age!");
                }
                else if (!clientID_empty && rrid_empty)
                {
                    msgDisplay("Please provide Re-registration Count!");
                }
                else if (!age_empty && rrid_empty)
                {
                    msgDisplay("Please provide Re-registration Count!");
                }
                else
                {
                    msgDisplay("Both Age and Client ID are mandatory!");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(3);
                CAC_tab4.IsSelected = true;
            }
            else if (STI_D_log_tab.IsVisible)
            {
                MoveView(3);
                STI_tab4.IsSelected = true;
            }
        }

        /// <summary>
        /// Next from page 2 in every wizard. The daily-log and registration wizards need
        /// View3.P2_backflag, which btnFirstPage_Click and clear_data_cache set to false. The stock
        /// wizard needs a type in Page2_radioSelection. The STI wizard needs a date, age and client
        /// ID. CAC moves on with no check.
        /// </summary>
        private void btnThirdPage_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (View3.P2_backflag)
                {
                    View3.P2_backflag = true;
                    FP_4.P3_backflag = true;
                    // Marital status is emptied on each entry to tab3, so it must be chosen again
                    // even when the user returns to that page.
                    FP_Daily_Log.Page3_maritalstatus = "";
                    MoveView(2);
                    tab3.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select an option!");
                }
            }
            else if (registration_tab.IsVisible)
            {
                if (View3.P2_backflag)
                {
                    // Registration empties the RRID, age, client ID and tempRRID, so ctab3 starts
                    // blank and Submit cannot pick up an old count.
                    FP_Daily_Log.Page3_RRID = string.Empty;
                    FP_Daily_Log.Page3_Age = String.Empty;
                    FP_Daily_Log.Page3_clientID = String.Empty;
                    FP_8.tempRRID = String.Empty;
                    View3.P2_backflag = true;
                    FP_4.P3_backflag = true;

                    MoveView(2);
                    ctab3.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select an option!");
                }
            }
            else if (stock_tab.IsVisible)
            {
                // The type is compared with string.Empty, which is the value clear_data_cache
                // sets.
                if (FP_Stock_Data.Page2_radioSelection != string.Empty)
                {
                    FP_Stock_3.P3_backflag = true;
                    MoveView(2);
                    stab3.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please specify type!");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(2);
                CAC_tab3.IsSelected = true;
            }
            else if (STI_D_log_tab.IsVisible)
            {
                // Each STI message covers the cases where that field is empty and at least one of
                // the other two is filled. The date is tested first, then the age, then the ID.
                // For example, date filled with age and ID empty gives the age message, and all
                // three empty gives "Please provide entry data!".
                bool sti_date_empty = string.IsNullOrEmpty(STI_DataModel.Page2_vcDate);
                bool sti_age_empty = string.IsNullOrEmpty(STI_DataModel.Page2_vcAge);
                bool sti_id_empty = string.IsNullOrEmpty(STI_DataModel.Page2_vcPatientID);

                if (!sti_date_empty && !sti_age_empty && !sti_id_empty)
                {
                    MoveView(2);
                    STI_tab3.IsSelected = true;
                }
                else if (sti_date_empty && !sti_id_empty && !sti_age_empty || sti_date_empty && sti_id_empty && !sti_age_empty || sti_date_empty && !sti_id_empty && sti_age_empty)
                {
                    msgDisplay("Please provide date!");
                }
                else if (sti_age_empty && !sti_date_empty && !sti_id_empty || sti_age_empty && sti_date_empty && !sti_id_empty || sti_age_empty && !sti_date_empty && sti_id_empty)
                {
                    msgDisplay("Please provide age!");
                }
                else if (sti_id_empty && !sti_date_empty && !sti_age_empty || sti_id_empty && sti_date_empty && !sti_age_empty || sti_id_empty && !sti_date_empty && sti_age_empty)
                {
                    msgDisplay("Please provide client ID!");
                }
                else
                {
                    msgDisplay("Please provide entry data!");
                }
            }
        }

        /// <summary>
        /// Next from page 1. The daily-log, registration and STI wizards need a provider selected
        /// in view1.lview. The stock wizard needs a commodity selected in FP_Stock_1.lviewStock.
        /// CAC moves on with no check.
        /// </summary>
        private void btnSecondPage_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                if (view1.lview.SelectedItems.Count > 0)
                {
                    // The daily-log wizard also clears FP_4a.P4a_backFlag and the client type, so
                    // the next pass through the client-type page starts without one.
                    FP_4a.P4a_backFlag = false;
                    MoveView(1);
                    tab2.IsSelected = true;
                    FP_Daily_Log.Page4_selectedValueText = string.Empty;
                }
                else
                {
                    msgDisplay("Please select a provider");
                }
            }
            else if (registration_tab.IsVisible)
            {
                if (view1.lview.SelectedItems.Count > 0)
                {
                    MoveView(1);
                    ctab2.IsSelected = true;                   
                }
                else
                {
                    msgDisplay("Please select a provider");
                }
            }
            else if (stock_tab.IsVisible)
            {
                if (FP_Stock_1.lviewStock.SelectedItems.Count > 0)
                {
                    MoveView(1);
                    stab2.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select a commodity");
                }
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(1);
                CAC_tab2.IsSelected = true;
            }
            else if (STI_D_log_tab.IsVisible)
            {
                if (view1.lview.SelectedItems.Count > 0)
                {
                    STI_2.sti_p3_backflag = true;
                    MoveView(1);
                    STI_tab2.IsSelected = true;
                }
                else
                {
                    msgDisplay("Please select a provider");
                }
            }    
        }

        /// <summary>
        /// Returns the visible wizard to its first page. For the daily-log and registration wizards
        /// it clears View3.P2_backflag, so btnThirdPage_Click will not advance until page 2 sets
        /// the flag again.
        /// </summary>
        private void btnFirstPage_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                {
                    View3.P2_backflag = false;
                    MoveView(0);
                    tab1.IsSelected = true;
                }
            }
            else if (registration_tab.IsVisible)
            {
                {
                    View3.P2_backflag = false;
                    MoveView(0);
                    ctab1.IsSelected = true;
                }
            }
            else if (stock_tab.IsVisible)
            {
                MoveView(0);
                stab1.IsSelected = true;
            }
            else if (CAC_D_log_tab.IsVisible)
            {
                MoveView(0);
                CAC_tab1.IsSelected = true;
            }
            else if (STI_D_log_tab.IsVisible)
            {
                MoveView(0);
                STI_tab1.IsSelected = true;
            }
        }
     
        /// <summary>
        /// Shows an alert with a single OK button, owned by Application.Current.MainWindow cast
        /// with as to MetroWindow. Because the method is async void, callers go on as soon as the
        /// dialog opens and cannot wait for OK. The handlers here call it as the last step of a
        /// branch, or return right after it.
        /// </summary>
        private async void msgDisplay(string msg)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };

            await DialogManager.ShowMessageAsync(Application.Current.MainWindow as MetroWindow, "Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
        }

	    /// <summary>
	    /// Steps the current item of the collection named by ViewSource one position at a time
	    /// until it reaches TargetViewIndex, starting a slide storyboard on viewer at each step.
	    /// For example, going from position 5 to 2 runs i = 5, 4, 3, which means three
	    /// MoveCurrentToPrevious calls and three slideRightToLeft storyboards. At the target
	    /// already, neither loop runs. It selects no tab, so callers set the matching TabItem
	    /// themselves.
	    /// </summary>
	    public void MoveView(Int32 TargetViewIndex)
        {
            // ViewSource must name a CollectionViewSource in the window's Resources. The View's
            // CurrentPosition is the only record of which page the wizard is on.
            var ViewSourcefinal = (System.Windows.Data.CollectionViewSource)Resources[ViewSource];

            if (ViewSourcefinal.View.CurrentPosition > TargetViewIndex)
            {
                // CurrentPosition is read once, when the loop starts. After that the loop counts
                // steps without reading the position again.
                for (int i = ViewSourcefinal.View.CurrentPosition; i > TargetViewIndex; i--)
                {
                    viewer.BeginStoryboard((Storyboard)Resources["slideRightToLeft"]);
                    ViewSourcefinal.View.MoveCurrentToPrevious();
                }
            }
            else
            {
                for (int i = ViewSourcefinal.View.CurrentPosition; i < TargetViewIndex; i++)
                {
                    viewer.BeginStoryboard((Storyboard)Resources["slideLeftToRight"]);
                    ViewSourcefinal.View.MoveCurrentToNext();
                }
            }           
        }
       
        /// <summary>
        /// The wizard Frames keep their page's address in Tag and do not navigate while main.xaml
        /// is parsed. Each time a wizard tab is shown, its Frame navigates there, which builds a
        /// new page whose constructor reads the wizard's state of that moment.
        /// </summary>
        private void wizard_tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pages' lists and combo boxes raise SelectionChanged too, and it bubbles up here.
            // A hidden wizard shows no page; its ribbon handler shows the first one on opening.
            // A handler that leaves the wizard with no selected tab before hiding it shows none.
            if (e.OriginalSource == sender && ((TabControl)sender).IsVisible && ((TabControl)sender).SelectedItem != null)
                show_new_page((TabControl)sender);
        }

        /// <summary>
        /// Loads or rebuilds the page on a wizard's selected tab. It walks the Grid that forms that
        /// TabItem's Content and, for each ItemsControl in it, treats the first item as the Frame.
        /// The casts require every such TabItem to hold a Grid, and each ItemsControl there to
        /// start with a Frame whose Tag is a relative page address. Inside this method, viewer is
        /// the local ItemsControl, not the element that MoveView animates.
        /// </summary>
        private void show_new_page(TabControl wizard)
        {
            // SelectedItem must not be null here. The ribbon handlers select the first tab before
            // they call this method.
            foreach (UIElement part in ((Grid)((TabItem)wizard.SelectedItem).Content).Children)
            {
                if (part is ItemsControl viewer)
                {
                    Frame frame = (Frame)viewer.Items[0];
                    // Navigating to the address the Frame already shows only scrolls that page; Refresh builds it again.
                    if (frame.Content == null)
                        frame.Navigate(new Uri((string)frame.Tag, UriKind.Relative));
                    else
                        frame.Refresh();
                }
            }
        }

        /// <summary>
        /// Opens the daily-log wizard at its first page, and the order of the steps matters.
        /// clear_data_cache runs first so the rebuilt page reads empty state. ViewSource is set
        /// before MoveView(0). show_new_page runs only after dLog_tab is visible, because
        /// wizard_tab_SelectionChanged ignores hidden wizards. get_fP_count runs last because it
        /// picks its table by which panel is visible.
        /// </summary>
        private void D_log_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clear_data_cache();
            ViewSource = "ViewSource";
            MoveView(0);
            FlagIsDaily_log = true;
            tab1.IsSelected = true;
            C_registration.IsChecked = false;
            cRegistration_selected = false;
            D_log.IsChecked = true;
            CAC_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            STI_D_log.IsChecked = false;
            D_Sync.IsEnabled = true;

            dLog_tab.Visibility = Visibility.Visible;
            show_new_page(dLog_tab);
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            get_fP_count();
        }

        /// <summary>
        /// Puts all pending rows on the sync button. For example, count("FP") returning "3" and
        /// count("FP_Stock") returning "2" give "Sync to Server (5)". The floating badge shows only
        /// the visible wizard's table: "FP" for daily log and registration, "FP_Stock" for stock.
        /// The badge and arrows hide when that count is 0. The CAC and STI openers neither call
        /// this nor hide the badge, so it keeps its last state there.
        /// </summary>
        private void get_fP_count()
        {
            string fpCount = sqlhelper.count("FP");
            string stockCount = sqlhelper.count("FP_Stock");
            // Convert.ToInt32 parses the text that count returns, so anything other than
            // whole-number text would throw here.
            D_Sync.Content = string.Format("Sync to Server ({0})", Convert.ToInt32(fpCount) + Convert.ToInt32(stockCount));

            if (dLog_tab.IsVisible)
            {
                string shownCount = sqlhelper.count("FP");
                if (Convert.ToInt32(shownCount) > 0)
                {
                    float_count.Visibility = Visibility.Visible;
                    float_count.Content = shownCount;
                    arrow.Visibility = Visibility.Visible;
                    arrowT.Visibility = Visibility.Visible;
                }
                else
                {
                    float_count.Visibility = Visibility.Hidden;
                    arrow.Visibility = Visibility.Hidden;
                    arrowT.Visibility = Visibility.Hidden;
                }
            }
            else if (registration_tab.IsVisible)
            {
                string shownCount = sqlhelper.count("FP");
                if (Convert.ToInt32(shownCount) > 0)
                {
                    float_count.Visibility = Visibility.Visible;
                    float_count.Content = shownCount;
                    arrow.Visibility = Visibility.Visible;
                    arrowT.Visibility = Visibility.Visible;
                }
                else
                {
                    float_count.Visibility = Visibility.Hidden;
                    arrow.Visibility = Visibility.Hidden;
                    arrowT.Visibility = Visibility.Hidden;
                }
            }
            else if (stock_tab.IsVisible)
            {
                string shownCount = sqlhelper.count("FP_Stock");
                if (Convert.ToInt32(shownCount) > 0)
                {
                    float_count.Visibility = Visibility.Visible;
                    float_count.Content = shownCount;
                    arrow.Visibility = Visibility.Visible;
                    arrowT.Visibility = Visibility.Visible;
                }
                else
                {
                    float_count.Visibility = Visibility.Hidden;
                    arrow.Visibility = Visibility.Hidden;
                    arrowT.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Follows the same order as D_log_ItemClick, for the registration wizard on the shared
        /// "ViewSource" collection. It sets cRegistration_selected to true so Submit reopens this
        /// wizard, and sets FlagIsDaily_log to false.
        /// </summary>
        private void C_registration_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clear_data_cache();
            ViewSource = "ViewSource";
            MoveView(0);
            FlagIsDaily_log = false;
            ctab1.IsSelected = true;
            C_registration.IsChecked = true;
            cRegistration_selected = true;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            STI_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            D_Sync.IsEnabled = true;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Visible;
            show_new_page(registration_tab);
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            get_fP_count();
        }

        /// <summary>
        /// Follows the same order as D_log_ItemClick, for the stock wizard on "ViewSource_Stock".
        /// The count badge then reads from "FP_Stock".
        /// </summary>
        private void C_stock_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clear_data_cache();
            ViewSource = "ViewSource_Stock";
            MoveView(0);
            stab1.IsSelected = true;
            C_registration.IsChecked = false;
            cRegistration_selected = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            STI_D_log.IsChecked = false;
            C_stock.IsChecked = true;
            D_Sync.IsEnabled = true;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Visible;
            show_new_page(stock_tab);
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            get_fP_count();
        }

        /// <summary>
        /// Opens the CAC wizard on "ViewSource2". Unlike the other wizard openers, it does not
        /// clear shared state, does not change D_Sync.IsEnabled and does not update the counts.
        /// Submit has no branch for this wizard.
        /// </summary>
        private void CAC_D_log_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            ViewSource = "ViewSource2";
            MoveView(0);
            CAC_tab1.IsSelected = true;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = true;
            STI_D_log.IsChecked = false;
            C_stock.IsChecked = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Visible;
            show_new_page(CAC_D_log_tab);
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
        }  

        /// <summary>
        /// Puts every STI field back to its declared start value and clears the STI back flag.
        /// STI_D_log_ItemClick calls this, and Submit reopens the wizard through it, so nothing
        /// from one visit is saved with the next.
        /// </summary>
        private void clear_sti_data()
        {
         STI_2.sti_p3_backflag = false;
         STI_DataModel.intProvider = null;
         STI_DataModel.Page1_selectedProvider = null;
         STI_DataModel.Page2_vcDate = null;
         STI_DataModel.Page2_vcAge = null;
         STI_DataModel.Page2_vcsex = null;
         STI_DataModel.Page2_vcPatientID = null;
         STI_DataModel.Page3_otherName = null;
         STI_DataModel.Page3_vcremarks = null;
         STI_DataModel.Page3_GenitalUlcerVesicular = "0";
         STI_DataModel.Page3_GenitalUlcerNonVesicular = "0";
         STI_DataModel.Page3_LowerAbdominalPain = "0";
         STI_DataModel.Page3_HepatitisB = "0";
         STI_DataModel.Page3_Gonorrhoea = "0";
         STI_DataModel.Page3_GenitalUlcer = "0";
         STI_DataModel.Page3_HIVAIDS = "0";
         STI_DataModel.Page3_Syphilis = "0";
         STI_DataModel.Page3_UrethralDischarge = "0";
         STI_DataModel.Page3_VaginalDischarge = "0";
         STI_DataModel.Page3_ScrotalSwelling = "0";
         STI_DataModel.Page3_CervicalCancer = "0";
         STI_DataModel.Page3_Candidiasis = "0";
         STI_DataModel.Page3_Herpes = "0";
         STI_DataModel.Page3_NeonatalConjuctivis = "0";
         STI_DataModel.Page3_PregnancyTest = "0";
         STI_DataModel.Page3_TestResults = "0";
         STI_DataModel.Page3_vcother_service = "0";
        }

        /// <summary>
        /// Opens the STI wizard on "ViewSource3" after clear_sti_data. Like the CAC opener, it
        /// leaves D_Sync.IsEnabled and the counts unchanged. D_Sync_ItemClick has no case for
        /// STI_D_log, so sync does nothing while this wizard is checked.
        /// </summary>
        private void STI_D_log_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            clear_sti_data();
            ViewSource = "ViewSource3";
            MoveView(0);
            STI_tab1.IsSelected = true;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            STI_D_log.IsChecked = true;
            C_stock.IsChecked = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Visible;
            show_new_page(STI_D_log_tab);
            ViewGrid_grid.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Only checks whether the chosen table has pending rows, because fp_sync uploads both
        /// tables either way. The daily-log and registration toggles both check "FP". With any
        /// other panel active, no listed toggle is checked and nothing happens.
        /// </summary>
        private void D_Sync_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            if (D_log.IsChecked == true)
            {
                sync_table("FP");
            }
            else if (C_registration.IsChecked == true)
            {
                sync_table("FP");
            }
            else if (C_stock.IsChecked == true)
            {
                sync_table("FP_Stock");
            }
        }

        /// <summary>
        /// Asks for confirmation and runs fp_sync on a worker thread, but only when the table named
        /// by sval has rows. With sval "FP_Stock" and no stock rows, nothing happens even if "FP"
        /// rows are pending. Both NetworkInterface.GetIsNetworkAvailable and netCheck.IsOnline must
        /// be true. Once sum is above 0, the panels and D_Sync are enabled again at the end on
        /// every path.
        /// </summary>
        private async void sync_table(string sval)
        {
            int sum = 0;
            if (sval == "FP")
            {
                sum = Convert.ToInt32(sqlhelper.count("FP"));
            }
            else if (sval == "FP_Stock")
            {
                sum = Convert.ToInt32(sqlhelper.count("FP_Stock"));
            }

            if (sum > 0)
            {
                var window = Application.Current.MainWindow as MetroWindow;

                var mySettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK",
                    ColorScheme = MetroDialogColorScheme.Theme,
                    AnimateShow = true,
                    AnimateHide = true
                };

                bool netStatus = NetworkInterface.GetIsNetworkAvailable();
                // Both checks run before any dialog, so netCheck.IsOnline is called even when no
                // network interface is up.
                bool webStatus = netCheck.IsOnline();
                if (netStatus)
                {
                    if (webStatus)
                    {
                        MessageDialogResult result = await window.ShowMessageAsync("Alert", "You are about to sync all data to server, Do you want to continue?", MessageDialogStyle.AffirmativeAndNegative, mySettings);
                        if (result == MessageDialogResult.Affirmative)
                        {
                            sync_progress.Visibility = System.Windows.Visibility.Visible;
                            // The input panels, managelog and the sync button are disabled before
                            // the upload, so no row can be added or a second sync started while
                            // push reads and deletes rows.
                            dLog_tab.IsEnabled = false;
                            registration_tab.IsEnabled = false;
                            stock_tab.IsEnabled = false;
                            managelog.IsEnabled = false;
                            D_Sync.IsEnabled = false;

                            // fp_sync blocks in push until each upload ends or its 60-minute wait
                            // runs out. Awaiting Task.Run keeps the UI thread free meanwhile and
                            // resumes here on the UI thread.
                            await Task.Run(() => fp_sync());

                            // sync_flag is true if any upload was confirmed. The number shown adds
                            // FP_DataModel.sync_count and Ssync_count, which push fills before
                            // deleting rows. For example, 4 "FP" rows and 2 stock rows confirmed
                            // give "6 Record(s) successfully synchronized!". The flag and both
                            // counters are reset after use, so the next sync starts from zero.
                            if (sync_flag)
                            {
                                sync_flag = false;
                                sync_progress.Visibility = System.Windows.Visibility.Hidden;
                                await window.ShowMessageAsync("Sync Status", string.Format("{0} Record(s) successfully synchronized!", FP_DataModel.sync_count + FP_DataModel.Ssync_count), MessageDialogStyle.Affirmative, mySettings);
                                get_fP_count();
                                FP_DataModel.sync_count = 0;
                                FP_DataModel.Ssync_count = 0;
                                dLog_tab.IsEnabled = true;
                                registration_tab.IsEnabled = true;
                                stock_tab.IsEnabled = true;
                                managelog.IsEnabled = true;
                                D_Sync.IsEnabled = true;
                            }
                            else
                            {
                                // push deletes rows only after a confirmed upload, so on this path
                                // the rows stay pending for a later attempt.
                                sync_progress.Visibility = System.Windows.Visibility.Hidden;
                                await window.ShowMessageAsync("Sync Status", string.Format("Please try again later, Server may be temporarily unavailable at the moment"), MessageDialogStyle.Affirmative, mySettings);
                            }
                            sync_progress.Visibility = System.Windows.Visibility.Hidden;
                        }
                        else
                        {
                            sync_progress.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        await window.ShowMessageAsync("Sync Status", "Internet is connected but not accessible kindly check your connection!", MessageDialogStyle.Affirmative, mySettings);
                    }
                }
                else
                {
                    await window.ShowMessageAsync("Sync Status", "Kindly connect to a working network Interface and try again!", MessageDialogStyle.Affirmative, mySettings);
                }
                dLog_tab.IsEnabled = true;
                registration_tab.IsEnabled = true;
                stock_tab.IsEnabled = true;
                managelog.IsEnabled = true;
                D_Sync.IsEnabled = true;
            }
        }

        /// <summary>
        /// Reads every pending row from both tables, serializes each non-empty list as one JSON
        /// array and uploads "FP" rows first, then stock rows. Each push blocks this thread, so the
        /// stock upload starts only after the "FP" upload ends. Callers run this method through
        /// Task.Run.
        /// </summary>
        public void fp_sync()
        {
            var list = sqlhelper.GetAllFpData();
            var list2 = sqlhelper.GetAllStockData();

           if (list.Count > 0)
           {
                var jsonData = JsonConvert.SerializeObject(list);
                push(jsonData, 1);
            }
           if (list2.Count > 0)
           {
               var jsonData = JsonConvert.SerializeObject(list2);
               push(jsonData, 2);
           }
        }

        /// <summary>
        /// Posts one JSON payload, where iSync 1 sends "FP" rows and 2 sends stock rows; other
        /// values do nothing. A success status with a body that Convert.ToBoolean reads as true
        /// counts as confirmation. push then sets sync_flag, reads the table's row count into the
        /// matching counter and calls the delete method. The count is read before the delete call,
        /// so it reflects the rows present when the upload was confirmed.
        /// </summary>
        private void push(string Datalist, int iSync)
        {
            try
            {
                switch (iSync)
                {
                    case 1:
                        // A new HttpClient is made for each call and disposed by using after the
                        // wait.
                        using (var client = new HttpClient())
                        {
                            client.DefaultRequestHeaders.Accept.Clear();
                            // The address is SyncBaseUrl from Properties.Settings.Default plus a
                            // fixed path. The data goes in the POST body as StringContent, which
                            // defaults to plain text in UTF-8.
                            string Base_Url = Properties.Settings.Default.SyncBaseUrl + "/HMISAPI2_D/api/default/ServiceRequestDesktopPilot_v6?data";

                            try
                            {
                                Task task = Task.Run(async () =>
                                {
                                    // Timeout is set before the client sends its first request,
                                    // which HttpClient requires. Sixty minutes matches the
                                    // task.Wait limit below.
                                    client.Timeout = new TimeSpan(0, 60, 0);
                                    var scontent = new StringContent(Datalist);
                                    using (HttpResponseMessage response = await client.PostAsync(Base_Url, scontent))
                                    {
                                        if (response.IsSuccessStatusCode)
                                        {
                                            // The body must parse as a boolean: "true" or "false"
                                            // in any case, with surrounding spaces allowed. Other
                                            // text throws FormatException, which reaches the Wait
                                            // below wrapped in an AggregateException and is logged
                                            // through GetBaseException. A "false" body leaves the
                                            // rows, the counter and sync_flag untouched.
                                            if (Convert.ToBoolean(await response.Content.ReadAsStringAsync()))
                                            {
                                                sync_flag = true;
                                                FP_DataModel.sync_count = Convert.ToInt32(sqlhelper.count("FP"));
                                                sqlhelper.Delete_fplog();
                                            }
                                        }
                                    }
                                });
                                // Blocks this worker thread until the upload finishes or 60
                                // minutes pass. Errors from inside the task come out here and are
                                // logged.
                                task.Wait(TimeSpan.FromMinutes(60));
                            }
                            catch (Exception ex)
                            {
                                app.MyLogFile(System.DateTime.Now.ToString(), "  (push())=>  " + ex.GetBaseException().Message);
                            }
                        }
                        break;
                    case 2:
                        using (var client = new HttpClient())
                        {
                            client.DefaultRequestHeaders.Accept.Clear();
                            string Base_Url = Properties.Settings.Default.SyncBaseUrl + "/HMISAPI2_D/api/default/ServiceStockRequest?StockData";

                            try
                            {
                                Task task2 = Task.Run(async () =>
                                {
                                    client.Timeout = new TimeSpan(0, 60, 0);
                                    var scontent = new StringContent(Datalist);
                                    using (HttpResponseMessage response = await client.PostAsync(Base_Url, scontent))
                                    {
                                        if (response.IsSuccessStatusCode)
                                        {
                                            if (Convert.ToBoolean(await response.Content.ReadAsStringAsync()))
                                            {
                                                sync_flag = true;
                                                FP_DataModel.Ssync_count = Convert.ToInt32(sqlhelper.count("FP_Stock"));
                                                sqlhelper.Delete_Stocklog();
                                            }
                                        }
                                    }
                                });
                                // This is the same bounded wait as the "FP" upload. If 60 minutes
                                // pass, Wait returns false without throwing, so nothing is logged
                                // and push moves on.
                                task2.Wait(TimeSpan.FromMinutes(60));
                            }
                            catch (Exception ex)
                            {
                                app.MyLogFile(System.DateTime.Now.ToString(), "  (push())=>  " + ex.GetBaseException().Message);
                            }
                        }
                        break;
                    default: break;
                }
            }
            catch (Exception ex)
            {
                // Outer catch for failures outside the inner try blocks. It logs ex.Message, while
                // the inner catches log the base exception's message.
                app.MyLogFile(System.DateTime.Now.ToString(), "  (push())=>  " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on every activation of the window, not only at start-up, and the log-out paths also
        /// call it directly with null arguments. It refreshes the version label, replaces lLogin
        /// with a new loginWindow and asks checkUserExistence for a stored user. With no user, it
        /// dims and blurs the window and shows the login dialog modally. ShowDialog blocks until
        /// that dialog closes.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            version.Content = "v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            lLogin = new loginWindow();
            mMain = this;

            try
            {
                userExist = sqlhelper.checkUserExistence();

                if (!userExist)
                {
                    BlurEffect bEffect = new BlurEffect();
                    // The original background is kept so that it and the missing effect can be
                    // restored once the dialog closes.
                    Brush bView = mMain.Background;

                    bEffect.Radius = 5;
                    mMain.Background = new SolidColorBrush(Colors.DarkGray);
                    mMain.Effect = bEffect;
                    lLogin.ShowDialog();

                    mMain.Effect = null;
                    mMain.Background = bView;

                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(System.DateTime.Now.ToString(), "  (windowActivated())=>  " + ex.Message);
            }
        }

        /// <summary>
        /// e.Cancel is never set, so the closing goes ahead once the handler reaches its first
        /// await. Application.Current.Shutdown runs only after closing_app has finished on the
        /// worker thread.
        /// </summary>
        private async void Window_Closing(object sender, CancelEventArgs e)
        {
            await Task.Run(() =>closing_app());
            Application.Current.Shutdown();
        }
        /// <summary>
        /// Static so that it can run through Task.Run without the window. It calls
        /// SEND_SUCCESS_MAIL on a new sendErrorLog only when a network interface is up and
        /// netCheck.IsOnline is true; otherwise it does nothing.
        /// </summary>
        internal static void closing_app()
        {
            bool netStatus = NetworkInterface.GetIsNetworkAvailable();
            bool webStatus = netCheck.IsOnline();
            if (netStatus)
            {
                if (webStatus)
                {
                    zalvovik.Classes.sendErrorLog csl = new Classes.sendErrorLog();
                    csl.SEND_SUCCESS_MAIL();
                }
            }
        }

        /// <summary>
        /// Log out. If either table has pending rows, logout_sync asks to sync first. Otherwise old
        /// local data is cleared and activation runs again, which shows the login dialog.
        /// </summary>
        private void BackstageButtonItem_Click(object sender, EventArgs e)
        {
            var list = sqlhelper.GetAllFpData();
            var list2 = sqlhelper.GetAllStockData();

            // The three branches with pending rows all call the same logout_sync. Only when both
            // lists are empty is old data cleared at once.
            if (list.Count > 0 && list2.Count > 0)
            {
                logout_sync();
            }
            else if (list.Count > 0 && list2.Count == 0)
            {
                logout_sync();
          
            }
            else if (list.Count == 0 && list2.Count > 0)
            {
                logout_sync();
            }
            else
            {
                 // Calls Window_Activated directly instead of waiting for the next activation, so
                 // the login check runs as soon as the data is cleared.
                 sqlhelper.clear_oldData();
                Window_Activated(null,null);
            }
        }

        /// <summary>
        /// Takes the same log-out path as the backstage item.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            BackstageButtonItem_Click(null, null);
        }

        /// <summary>
        /// Runs Updater on a worker thread. Awaiting inside try lets an exception from
        /// AutoUpdater.Start reach the catch and be logged. The method is async void, so callers
        /// such as MetroWindow_Loaded do not wait for it.
        /// </summary>
        private async void update_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                await Task.Run(() => Updater());
            }
            catch (Exception ex)
            {
                app.MyLogFile(System.DateTime.Now.ToString(), "  (update_Click())=>  " + ex.Message);
            }
        }

        /// <summary>
        /// Starts AutoUpdater.NET with the Appcast.xml file under SyncBaseUrl, the same setting
        /// push uses for its upload addresses.
        /// </summary>
        internal static void Updater()
        {
            AutoUpdaterDotNET.AutoUpdater.Start(Properties.Settings.Default.SyncBaseUrl + "/download/Appcast.xml");
        }

        /// <summary>
        /// Backstage update item, which takes the same path as update_Click.
        /// </summary>
        private void BackstageButtonItem_Click_1(object sender, EventArgs e)
        {
            update_Click(null, null);
        }

        /// <summary>
        /// Opens the record grid ViewGrid_grid from the menu and chooses its data by the clicked
        /// item's Content text. "General FP Data" sets FP_Grid.sval to "FPG" and "Stock Data" sets
        /// it to "FPS". Any other text, or null Content, does nothing. Each case ends in the same
        /// state as clg1 or clg2: every wizard hidden, the badge hidden and sync disabled.
        /// </summary>
        private void clear_log_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            object type = e.Item.Content;
            if (type != null)
            {
                switch (type as string)
                {
                    case "General FP Data":
                        FP_Grid.sval = "FPG";
                        tab1.IsSelected = false;
                        ctab1.IsSelected = false;
                        C_registration.IsChecked = false;
                        D_log.IsChecked = false;
                        CAC_D_log.IsChecked = false;
                        C_stock.IsChecked = false;
                        STI_D_log.IsChecked = false;
                        D_Sync.IsEnabled = false;

                        dLog_tab.Visibility = Visibility.Hidden;
                        registration_tab.Visibility = Visibility.Hidden;
                        CAC_D_log_tab.Visibility = Visibility.Hidden;
                        STI_D_log_tab.Visibility = Visibility.Hidden;
                        ViewGrid_grid.Visibility = Visibility.Hidden;
                        stock_tab.Visibility = Visibility.Hidden;
                        float_count.Visibility = Visibility.Hidden;
                        arrow.Visibility = Visibility.Hidden;
                        arrowT.Visibility = Visibility.Hidden;
                        ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
                        ViewGrid_gridEmail.Visibility = Visibility.Hidden;
                        // ViewGrid_grid is hidden along with the rest and then made visible, so
                        // the end state is this grid alone.
                        ViewGrid_grid.Visibility = Visibility.Visible;
                        ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
                        ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
                        ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
                        ViewSource = "ViewSource4";
                        MoveView(0);
                        break;
                    case "Stock Data":
                        FP_Grid.sval = "FPS";
                        tab1.IsSelected = false;
                        ctab1.IsSelected = false;
                        C_registration.IsChecked = false;
                        D_log.IsChecked = false;
                        CAC_D_log.IsChecked = false;
                        C_stock.IsChecked = false;
                        STI_D_log.IsChecked = false;
                        D_Sync.IsEnabled = false;

                        dLog_tab.Visibility = Visibility.Hidden;
                        registration_tab.Visibility = Visibility.Hidden;
                        CAC_D_log_tab.Visibility = Visibility.Hidden;
                        STI_D_log_tab.Visibility = Visibility.Hidden;
                        ViewGrid_grid.Visibility = Visibility.Hidden;
                        stock_tab.Visibility = Visibility.Hidden;
                        float_count.Visibility = Visibility.Hidden;
                        arrow.Visibility = Visibility.Hidden;
                        arrowT.Visibility = Visibility.Hidden;
                        ViewGrid_gridEmail.Visibility = Visibility.Hidden;
                        ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
                        ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
                        ViewGrid_grid.Visibility = Visibility.Visible;
                        ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
                        ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
                        ViewSource = "ViewSource4";
                        MoveView(0);
                        break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Runs once the window loads. It starts an update check, calls Create on a new
        /// SqliteHelper, then labels lblUser and userIndicator by GetPermission. "1" shows
        /// Administrator, "2" shows Deputy Administrator and any other value shows Provider, each
        /// followed by the DisplayLoginUser name.
        /// </summary>
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            update_Click(null, null);

            SqliteHelper spp = new SqliteHelper();
            spp.Create();
            spp.GetPermission();

            if (spp.GetPermission().Equals("1"))
            {
                lblUser.Content = string.Format("Logged in Administrator @ {0}", spp.DisplayLoginUser());
                userIndicator.Content = string.Format("Logged in Administrator @ {0}", spp.DisplayLoginUser());
            }
            else if (spp.GetPermission().Equals("2"))
            {
                lblUser.Content = string.Format("Logged in Deputy Administrator @ {0}", spp.DisplayLoginUser());
                userIndicator.Content = string.Format("Logged in Deputy Administrator @ {0}", spp.DisplayLoginUser());
            }
            else
            {
                lblUser.Content = string.Format("Logged in Provider @ {0}", spp.DisplayLoginUser());
                userIndicator.Content = string.Format("Logged in Provider @ {0}", spp.DisplayLoginUser());
            }
        }

        /// <summary>
        /// The count badge opens the grid for the table it counts. From the daily-log or
        /// registration wizard it calls clg1 ("FPG"), and from the stock wizard clg2 ("FPS"). From
        /// any other panel nothing happens.
        /// </summary>
        private void float_count_Click(object sender, RoutedEventArgs e)
        {
            if (dLog_tab.IsVisible)
            {
                clg1();
            }
            else if (registration_tab.IsVisible)
            {
                clg1();
            }
            else if (stock_tab.IsVisible)
            {
                clg2();
            }
        }

        /// <summary>
        /// Shows ViewGrid_grid with FP_Grid.sval set to "FPG" on "ViewSource4". It hides every
        /// wizard, the badge and its arrows and disables sync, which matches the "General FP Data"
        /// menu case.
        /// </summary>
        void clg1()
        {
            FP_Grid.sval = "FPG";
            tab1.IsSelected = false;
            ctab1.IsSelected = false;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            STI_D_log.IsChecked = false;
            D_Sync.IsEnabled = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Visible;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            float_count.Visibility = Visibility.Hidden;
            arrow.Visibility = Visibility.Hidden;
            arrowT.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            ViewSource = "ViewSource4";
            MoveView(0);
        }

        /// <summary>
        /// Does the same as clg1 but sets FP_Grid.sval to "FPS", which matches the "Stock Data"
        /// menu case.
        /// </summary>
        void clg2()
        {
            FP_Grid.sval = "FPS";
            tab1.IsSelected = false;
            ctab1.IsSelected = false;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            STI_D_log.IsChecked = false;
            D_Sync.IsEnabled = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Visible;
            stock_tab.Visibility = Visibility.Hidden;
            float_count.Visibility = Visibility.Hidden;
            arrow.Visibility = Visibility.Hidden;
            arrowT.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            ViewSource = "ViewSource4";
            MoveView(0);
        }

        /// <summary>
        /// Shows ViewGrid_gridEmail on "ViewSource5" with every other panel hidden and sync
        /// disabled. It makes no permission or eligibility check.
        /// </summary>
        private void BarSplitButtonItem_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            tab1.IsSelected = false;
            ctab1.IsSelected = false;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            STI_D_log.IsChecked = false;
            D_Sync.IsEnabled = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            float_count.Visibility = Visibility.Hidden;
            arrow.Visibility = Visibility.Hidden;
            arrowT.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Visible;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            ViewSource = "ViewSource5";
            MoveView(0);
        }

        /// <summary>
        /// Only permission values "1" and "2" can open ViewGrid_CloseMonth on "ViewSource6". Any
        /// other value shows a message and leaves the current panel as it is.
        /// </summary>
        private void closeMonth_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            string checkPermission = sqlhelper.GetPermission();

            if (checkPermission.Equals("1") || checkPermission.Equals("2"))
            {

                tab1.IsSelected = false;
                ctab1.IsSelected = false;
                C_registration.IsChecked = false;
                D_log.IsChecked = false;
                CAC_D_log.IsChecked = false;
                C_stock.IsChecked = false;
                STI_D_log.IsChecked = false;
                D_Sync.IsEnabled = false;

                dLog_tab.Visibility = Visibility.Hidden;
                registration_tab.Visibility = Visibility.Hidden;
                CAC_D_log_tab.Visibility = Visibility.Hidden;
                STI_D_log_tab.Visibility = Visibility.Hidden;
                ViewGrid_grid.Visibility = Visibility.Hidden;
                stock_tab.Visibility = Visibility.Hidden;
                float_count.Visibility = Visibility.Hidden;
                arrow.Visibility = Visibility.Hidden;
                arrowT.Visibility = Visibility.Hidden;
                ViewGrid_CloseMonth.Visibility = Visibility.Visible;
                ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
                ViewGrid_gridEmail.Visibility = Visibility.Hidden;
                ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
                ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
                ViewSource = "ViewSource6";
                MoveView(0);
            }
            else
            {
                msgDisplay("Sorry you do not have enough permission to access this feature, Kindly contact your facility in - charge or applications support.");
            }
        }

        /// <summary>
        /// Shows ViewGrid_ReportRequest on "ViewSource7" for any user, with every other panel
        /// hidden and sync disabled.
        /// </summary>
        private void reportRequest_itemclick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            tab1.IsSelected = false;
            ctab1.IsSelected = false;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            STI_D_log.IsChecked = false;
            D_Sync.IsEnabled = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            float_count.Visibility = Visibility.Hidden;
            arrow.Visibility = Visibility.Hidden;
            arrowT.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Visible;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
            ViewSource = "ViewSource7";
            MoveView(0);
        }

        /// <summary>
        /// The eligibility value that the constructor reads from getEligibility. "1" turns on the
        /// Pilot_ routes in the wizard handlers and allows the claims form.
        /// </summary>
        public string Presult { get; set; }

        /// <summary>
        /// Shows ViewGrid_ClaimsReportRequest on "ViewSource8" only when Presult is "1". Otherwise
        /// it shows a message and changes no panel.
        /// </summary>
        private void ClaimsFormRequest(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            if (Presult == "1")
            {
                tab1.IsSelected = false;
                ctab1.IsSelected = false;
                C_registration.IsChecked = false;
                D_log.IsChecked = false;
                CAC_D_log.IsChecked = false;
                C_stock.IsChecked = false;
                STI_D_log.IsChecked = false;
                D_Sync.IsEnabled = false;

                dLog_tab.Visibility = Visibility.Hidden;
                registration_tab.Visibility = Visibility.Hidden;
                CAC_D_log_tab.Visibility = Visibility.Hidden;
                STI_D_log_tab.Visibility = Visibility.Hidden;
                ViewGrid_grid.Visibility = Visibility.Hidden;
                stock_tab.Visibility = Visibility.Hidden;
                float_count.Visibility = Visibility.Hidden;
                arrow.Visibility = Visibility.Hidden;
                arrowT.Visibility = Visibility.Hidden;
                ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
                ViewGrid_gridEmail.Visibility = Visibility.Hidden;
                ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
                ViewGrid_ClaimsReportRequest.Visibility = Visibility.Visible;
                ViewGrid_DailylogRequest.Visibility = Visibility.Hidden;
                ViewSource = "ViewSource8";
                MoveView(0);
            }
            else
            {
                msgDisplay("Sorry, Your facility is not eligible to use this feature.");
            }
   
        }

        /// <summary>
        /// Shows ViewGrid_DailylogRequest on "ViewSource9" for any user, with every other panel
        /// hidden and sync disabled.
        /// </summary>
        private void Download_DailyLogEntires_ItemClick_1(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            tab1.IsSelected = false;
            ctab1.IsSelected = false;
            C_registration.IsChecked = false;
            D_log.IsChecked = false;
            CAC_D_log.IsChecked = false;
            C_stock.IsChecked = false;
            STI_D_log.IsChecked = false;
            D_Sync.IsEnabled = false;

            dLog_tab.Visibility = Visibility.Hidden;
            registration_tab.Visibility = Visibility.Hidden;
            CAC_D_log_tab.Visibility = Visibility.Hidden;
            STI_D_log_tab.Visibility = Visibility.Hidden;
            ViewGrid_grid.Visibility = Visibility.Hidden;
            stock_tab.Visibility = Visibility.Hidden;
            float_count.Visibility = Visibility.Hidden;
            arrow.Visibility = Visibility.Hidden;
            arrowT.Visibility = Visibility.Hidden;
            ViewGrid_CloseMonth.Visibility = Visibility.Hidden;
            ViewGrid_gridEmail.Visibility = Visibility.Hidden;
            ViewGrid_ReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_ClaimsReportRequest.Visibility = Visibility.Hidden;
            ViewGrid_DailylogRequest.Visibility = Visibility.Visible;
            ViewSource = "ViewSource9";
            MoveView(0);
        }

        /// <summary>
        /// The sync step of log-out, following the same flow as sync_table. The difference is that
        /// only a confirmed upload goes on to clear old data and call Window_Activated, which runs
        /// the login check again. Declining, a failed upload or no network leave the user logged in
        /// with the rows pending. It checks no row count, because BackstageButtonItem_Click calls
        /// it only when rows exist.
        /// </summary>
        private async void logout_sync()
        {
            var window = Application.Current.MainWindow as MetroWindow;

            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };

            bool netStatus = NetworkInterface.GetIsNetworkAvailable();
            bool webStatus = netCheck.IsOnline();

            if (netStatus)
            {
                if (webStatus)
                {
                    // The progress indicator is shown before the question, unlike sync_table.
                    // Choosing No hides it again.
                    sync_progress.Visibility = System.Windows.Visibility.Visible;
                    MessageDialogResult result = await window.ShowMessageAsync("Log Out Alert", "You are about to log out, Kindly sync all data to server before you proceed, Do you want to Synchronize?", MessageDialogStyle.AffirmativeAndNegative, mySettings);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        dLog_tab.IsEnabled = false;
                        registration_tab.IsEnabled = false;
                        stock_tab.IsEnabled = false;
                        managelog.IsEnabled = false;
                        D_Sync.IsEnabled = false;
                        await Task.Run(() => fp_sync());

                        if (sync_flag)
                        {
                            sync_flag = false;
                            sync_progress.Visibility = System.Windows.Visibility.Hidden;
                            await window.ShowMessageAsync("Sync Status", string.Format("{0} Record(s) successfully synchronized!", FP_DataModel.sync_count + FP_DataModel.Ssync_count), MessageDialogStyle.Affirmative, mySettings);
                            get_fP_count();
                            FP_DataModel.sync_count = 0;
                            FP_DataModel.Ssync_count = 0;
                            dLog_tab.IsEnabled = true;
                            registration_tab.IsEnabled = true;
                            stock_tab.IsEnabled = true;
                            managelog.IsEnabled = true;
                            D_Sync.IsEnabled = true;
                            // Old data is cleared only after sync_flag shows a confirmed upload
                            // and the counters have been read and reset.
                            sqlhelper.clear_oldData();
                            Window_Activated(null, null);
                        }
                        else
                        {
                            sync_progress.Visibility = System.Windows.Visibility.Hidden;
                            await window.ShowMessageAsync("Sync Status", string.Format("Please try again later, Server may be temporarily unavailable at the moment"), MessageDialogStyle.Affirmative, mySettings);
                        }
                        sync_progress.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        sync_progress.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    await window.ShowMessageAsync("Sync Status", "Internet is connected but not accessible kindly check your connection!", MessageDialogStyle.Affirmative, mySettings);
                }
            }
            else
            {
                await window.ShowMessageAsync("Sync Status", "Kindly connect to a working network Interface and try again!", MessageDialogStyle.Affirmative, mySettings);
            }
            // Panels are enabled again on every path, including the paths that never disabled
            // them.
            dLog_tab.IsEnabled = true;
            registration_tab.IsEnabled = true;
            stock_tab.IsEnabled = true;
            managelog.IsEnabled = true;
            D_Sync.IsEnabled = true;
        }
    }
}
