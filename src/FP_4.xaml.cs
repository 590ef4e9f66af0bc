/*
 * Records the client's visit category (first ever, visit, continuing or counselling) in the static
 * Daily_log model. The constructor decides which radio buttons are enabled from the registration
 * state. Page_Loaded then narrows or widens that set from the earlier Page2 choice and re-checks
 * the button matching the stored value. radioButton_Checked writes the user's choice back. State
 * lives in static properties shared with FP_4a and FP_5, so the order in which pages are built and
 * loaded matters.
 */
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    public partial class FP_4 : Page
    {
        public static bool P3_backflag { get; set; }
        /// <summary>
        /// Set to true whenever this page is constructed and never cleared here.
        /// </summary>
        public static bool P4_backflag { get; set; }
        public FP_4()
        {
            this.InitializeComponent();
            P4_backflag = true;
            // With cRegistration_selected only CONTINUING is selectable; otherwise all four start
            // enabled and Page_Loaded may narrow them.
            if (main.cRegistration_selected == true)
            {
                this.radioButt1.IsEnabled = false;
                this.radiobutt2.IsEnabled = false;
                this.radioButt3.IsEnabled = true;
                this.radioButt4.IsEnabled = false;
            }
            else
            {
                this.radioButt1.IsEnabled = true;
                this.radiobutt2.IsEnabled = true;
                this.radioButt3.IsEnabled = true;
                this.radioButt4.IsEnabled = true;
            }
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // The choice is identified by the button's displayed text, so changing a button's
            // content without changing these cases leaves the handler doing nothing.
            string ButtonRadioValue = rb.Content.ToString();

            switch (ButtonRadioValue)
            {
                case "FIRST EVER":
                    Model.FP_DataModel.Daily_log.Page4_selectedValueText = "first";
                    Model.FP_DataModel.Daily_log.Page4a_selectedValueText = string.Empty;
                    break;
                // VISIT records only the main value and leaves Page4a_selectedValueText as it was,
                // for FP_4a to set the commodity variant.
                case "VISIT":
                    Model.FP_DataModel.Daily_log.Page4_selectedValueText = "visiting";
                    break;
                case "CONTINUING":
                    Model.FP_DataModel.Daily_log.Page4_selectedValueText = "Continuing";
                    // FIRST EVER, CONTINUING and COUNSELLING clear the FP_4a sub-choice, so a
                    // visit type picked earlier is not kept alongside them.
                    Model.FP_DataModel.Daily_log.Page4a_selectedValueText = string.Empty;
                    break;
                case "COUNSELLING":
                    Model.FP_DataModel.Daily_log.Page4_selectedValueText = "Counselling";
                    Model.FP_DataModel.Daily_log.Page4a_selectedValueText = string.Empty;
                    break;
            }

        }

        /// <summary>
        /// Runs after the constructor, so its enabling overrides the constructor's for Page2 choice
        /// 1, or for choice 0 without registration; for any other Page2 value nothing here changes.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Page2 choice 1 allows only FIRST EVER and COUNSELLING; the stored value is restored
            // only when FP_5.P4_backflag is set, and a stored visiting or Continuing value checks
            // a disabled button.
            if (Model.FP_DataModel.Daily_log.Page2_radioSelection == 1)
            {
                this.radioButt1.IsEnabled = true;
                this.radiobutt2.IsEnabled = false;
                this.radioButt3.IsEnabled = false;
                this.radioButt4.IsEnabled = true;
                if (FP_5.P4_backflag == true)
                {
                    // Matching is case-sensitive, so these strings must stay identical to those
                    // written by radioButton_Checked and FP_4a.
                    switch (Model.FP_DataModel.Daily_log.Page4_selectedValueText)
                    {
                        case "first":
                            this.radioButt1.IsChecked = true;
                            break;
                        case "visiting":
                            this.radiobutt2.IsChecked = true;
                            break;
                        case "Continuing":
                            this.radioButt3.IsChecked = true;
                            break;
                        case "Counselling":
                            this.radioButt4.IsChecked = true;
                            break;
                    }
                }
            }
            else if (Model.FP_DataModel.Daily_log.Page2_radioSelection == 0)
            {
                // With registration the constructor's enabling stays, leaving only CONTINUING
                // selectable.
                if (main.cRegistration_selected == true)
                {
                    if (FP_5.P4_backflag == true)
                    {
                        switch (Model.FP_DataModel.Daily_log.Page4_selectedValueText)
                        {
                            case "first":
                                this.radioButt1.IsChecked = true;
                                break;
                            case "visiting":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "Continuing":
                                this.radioButt3.IsChecked = true;
                                break;
                            case "Counselling":
                                this.radioButt4.IsChecked = true;
                                break;
                        }
                    }
                }
                else
                {
                    this.radioButt1.IsEnabled = true;
                    this.radiobutt2.IsEnabled = true;
                    this.radioButt3.IsEnabled = true;
                    this.radioButt4.IsEnabled = true;
                    // All three branches below run the same switch, so the stored value is
                    // restored whatever P5_backFlag and P4a_backFlag hold; "visiting no commodity"
                    // also maps to the VISIT button.
                    if (FP_5.P5_backFlag == true)
                    {
                        switch (Model.FP_DataModel.Daily_log.Page4_selectedValueText)
                        {
                            case "first":
                                this.radioButt1.IsChecked = true;
                                break;
                            case "visiting":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "visiting no commodity":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "Continuing":
                                this.radioButt3.IsChecked = true;
                                break;
                            case "Counselling":
                                this.radioButt4.IsChecked = true;
                                break;
                        }
                    }
                    else if (FP_4a.P4a_backFlag == true)
                    {
                        switch (Model.FP_DataModel.Daily_log.Page4_selectedValueText)
                        {
                            case "first":
                                this.radioButt1.IsChecked = true;
                                break;
                            case "visiting":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "visiting no commodity":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "Continuing":
                                this.radioButt3.IsChecked = true;
                                break;
                            case "Counselling":
                                this.radioButt4.IsChecked = true;
                                break;
                        }
                    }
                    else
                    {
                        switch (Model.FP_DataModel.Daily_log.Page4_selectedValueText)
                        {
                            case "first":
                                this.radioButt1.IsChecked = true;
                                break;
                            case "visiting":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "visiting no commodity":
                                this.radiobutt2.IsChecked = true;
                                break;
                            case "Continuing":
                                this.radioButt3.IsChecked = true;
                                break;
                            case "Counselling":
                                this.radioButt4.IsChecked = true;
                                break;
                        }
                    }
                }
            }
        }
    }
}
