/*
 * Drives a WPF page that collects a client's age, client id, contact number, marital status, card
 * number and card-holder details (names, date of birth, cc code, gender), copying edits into the
 * shared static FP_DataModel.Daily_log. The constructor resets the card-holder fields of that
 * model and sets which controls are visible and enabled, depending on a stored eligibility value
 * and on main.cRegistration_selected. Edit handlers write control text into the model and set
 * FP_4.P3_backflag. When the page loads again with that flag set, Page_Loaded copies non-empty
 * model values back into the controls. Validate handlers check the ranges and lengths of non-empty
 * input, and the card number check decides whether the card-holder section is enabled, or cleared
 * and disabled.
 */
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json.Linq;
using zalvovik.Classes;
using zalvovik.Model;
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Editors;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_3.xaml
    /// </summary>
    public partial class View3 : Page
    {
        public static bool P2_backflag { get; set; }
        /// <summary>
        /// Static, so one value is shared by every instance of this page; the constructor sets it
        /// true each time a page is built.
        /// </summary>
        public static bool P3_backflag { get; set; }

        /// <summary>
        /// Created per page instance; in this page it is only read once, in the constructor, for
        /// the eligibility value.
        /// </summary>
        SqliteHelper helper = new SqliteHelper();
        public View3()
        {
            InitializeComponent();

            // Every new page starts with empty card-holder names, date parts, cc code and gender
            // in the shared model. Age, client id, card number and contact number are not reset
            // here, so Page_Loaded can restore them.
            FP_DataModel.Daily_log.Page3_firstName = String.Empty;
            FP_DataModel.Daily_log.Page3_LastName = String.Empty;
            FP_DataModel.Daily_log.Page3_DOB = String.Empty;
            FP_DataModel.Daily_log.Page3_Day = String.Empty;
            FP_DataModel.Daily_log.Page3_Month = string.Empty;
            FP_DataModel.Daily_log.Page3_Year = string.Empty;
            FP_DataModel.Daily_log.Page3_ccCode = string.Empty;
            FP_DataModel.Daily_log.Page3_Gender = string.Empty;
            P3_backflag = true;

            // An eligibility value of "0" hides the card number and the registration count and
            // disables all card fields. The registration check below runs afterwards, so it can
            // make the registration count visible again.
            if (helper.getEligibility().Equals("0"))
            {
                p3_RegistrationLBL.Visibility = System.Windows.Visibility.Hidden;
                p3_RegistrationCount.Visibility = System.Windows.Visibility.Hidden;
                p3_cardNumber.Visibility = System.Windows.Visibility.Hidden;
                cardLble.Visibility = System.Windows.Visibility.Hidden;
                p3_cardNumber.IsEnabled = false;
                cardLble.IsEnabled = false;
                p3_day.IsEnabled = false;
                p3_month.IsEnabled = false;
                p3_year.IsEnabled = false;
                p3_CC_CODE.IsEnabled = false;
                p3_lastname.IsEnabled = false;
                lblNamelast.IsEnabled = false;
                lblName.IsEnabled = false;
                p3_firstname.IsEnabled = false;
                lblccCode.IsEnabled = false;
                lblName.IsEnabled = false;
                lblDate.IsEnabled = false;
                lblDash1.IsEnabled = false;
                lblDash2.IsEnabled = false;
                lblGend.IsEnabled = false;
                gendCol.IsEnabled = false;
                vradiobutt1.IsEnabled = false;
                vradiobutt2.IsEnabled = false;
                p3_cardNumber.Text = "";
                p3_firstname.IsEnabled = false;
                vradiobutt1.IsEnabled = false;
                vradiobutt2.IsEnabled = false;
            }

            // Registration mode shows the registration count, hides the card number, locks the
            // switch and forces the check selection to 0. This overrides whatever the eligibility
            // block hid, because it runs second.
            if (main.cRegistration_selected)
            {
                p3_RegistrationCount.Visibility = Visibility.Visible;
                p3_RegistrationLBL.Visibility = Visibility.Visible;
                p3_cardNumber.Visibility = System.Windows.Visibility.Hidden;
                cardLble.Visibility = System.Windows.Visibility.Hidden;
                p3_cardNumber.IsEnabled = false;
                cardLble.IsEnabled = false;
                p3_day.IsEnabled = false;
                p3_month.IsEnabled = false;
                p3_year.IsEnabled = false;
                p3_CC_CODE.IsEnabled = false;
                p3_lastname.IsEnabled = false;
                lblNamelast.IsEnabled = false;
                lblName.IsEnabled = false;
                p3_firstname.IsEnabled = false;
                lblccCode.IsEnabled = false;
                lblName.IsEnabled = false;
                lblDate.IsEnabled = false;
                lblDash1.IsEnabled = false;
                lblDash2.IsEnabled = false;
                lblGend.IsEnabled = false;
                gendCol.IsEnabled = false;
                vradiobutt1.IsEnabled = false;
                vradiobutt2.IsEnabled = false;
                p3_cardNumber.Text = "";
                p3_firstname.IsEnabled = false;
                vradiobutt1.IsEnabled = false;
                vradiobutt2.IsEnabled = false;
                switchTog.IsEnabled = false;
                // Keeps the model in step with the locked switch, which cannot be clicked in this
                // mode to change it.
                FP_DataModel.Daily_log.Page3_CheckSelection = 0;
            }
            else
            {
                // Outside registration mode the card-holder fields still start disabled.
                // p3_cardNumber_Validate enables them once an 8-character card number is entered.
                p3_RegistrationLBL.Visibility = Visibility.Hidden;
                p3_RegistrationCount.Visibility = Visibility.Hidden;

                p3_day.IsEnabled = false;
                p3_month.IsEnabled = false;
                p3_year.IsEnabled = false;
                p3_CC_CODE.IsEnabled = false;
                p3_lastname.IsEnabled = false;
                lblNamelast.IsEnabled = false;
                lblName.IsEnabled = false;
                p3_firstname.IsEnabled = false;
                lblccCode.IsEnabled = false;
                lblName.IsEnabled = false;
                lblDate.IsEnabled = false;
                lblDash1.IsEnabled = false;
                lblDash2.IsEnabled = false;
                lblGend.IsEnabled = false;
                gendCol.IsEnabled = false;
                vradiobutt1.IsEnabled = false;
                vradiobutt2.IsEnabled = false;
                p3_cardNumber.Text = "";
                p3_firstname.IsEnabled = false;
                vradiobutt1.IsEnabled = false;
                vradiobutt2.IsEnabled = false;
                // Only this branch lets the user toggle the switch, which drives
                // Page3_CheckSelection through switchTog_Click.
                switchTog.IsEnabled = true;
                switchTog.Focusable = true;
            }
        }
        /// <summary>
        /// Reads the date parts from the model, not the controls, and pads them: day "7" becomes
        /// "07", month "3" becomes "03", year "99" becomes "0099". Each part has its own try, so an
        /// empty or non-numeric day, where Convert.ToInt32 throws, leaves that box as typed and
        /// still formats month and year.
        /// </summary>
        public void formatDate()
        {
            try
            {
                p3_day.Text = Convert.ToInt32(FP_DataModel.Daily_log.Page3_Day).ToString("D2");
            }
            catch (Exception)
            { }
            try
            {
                p3_month.Text = Convert.ToInt32(FP_DataModel.Daily_log.Page3_Month).ToString("D2");
            }
            catch (Exception)
            { }

            try
            {
                p3_year.Text = Convert.ToInt32(FP_DataModel.Daily_log.Page3_Year).ToString("D4");
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// IsChecked is nullable because a ToggleButton can be three-state. A null value leaves the
        /// stored selection unchanged; true stores 1 and false stores 0.
        /// </summary>
        private void switchTog_Click(object sender, RoutedEventArgs e)
        {
            bool? isChecked = switchTog.IsChecked;
            if (isChecked != null)
            {
                if ((bool)isChecked)
                {
                    FP_DataModel.Daily_log.Page3_CheckSelection = 1;
                }
                else
                {
                    FP_DataModel.Daily_log.Page3_CheckSelection = 0;
                }

            }
        }

        /// <summary>
        /// Like the other EditValueChanged handlers below, this mirrors the control text into the
        /// shared model. It raises FP_4.P3_backflag, so a later Page_Loaded knows there is saved
        /// input to restore.
        /// </summary>
        private void p3_age_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_Age = p3_age.Text;

            FP_4.P3_backflag = true;
        }

        private void p3_clientid_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_clientID = p3_clientid.Text;
            FP_4.P3_backflag = true;
        }

        /// <summary>
        /// The value saved as Page3_RRID is taken from the registration count box, not from the
        /// sender.
        /// </summary>
        private void p3_rrid_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_RRID = p3_RegistrationCount.Text;
            FP_4.P3_backflag = true;
        }

        private void p3_cardNumber_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_cardNumber = p3_cardNumber.Text;
            FP_4.P3_backflag = true;
        }

        private void p3_ContactNumber_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_ContactNumber = p3_ContactNumber.Text;

            FP_4.P3_backflag = true;
        }
        /// <summary>
        /// A single string property serves as both the display and the selected value, so
        /// MaritalStatus.SelectedValue is the plain text, for example "MARRIED".
        /// </summary>
        public class Status
        {
            public string mStatus { get; set; }
        }

        /// <summary>
        /// The marital status list is rebuilt and rebound on every load. The restore below runs
        /// only when FP_4.P3_backflag is set.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var combolist = new ObservableCollection<Status>
            {
                new Status {mStatus = "NEVER MARRIED"},
                new Status {mStatus = "MARRIED"},
                new Status {mStatus = "CO-HABITATING"},
                new Status {mStatus= "DIVORCED"},
                new Status {mStatus ="WIDOW"},
            };
            MaritalStatus.ItemsSource = combolist;
            MaritalStatus.SelectedValuePath = "mStatus";
            MaritalStatus.DisplayMemberPath = "mStatus";
            if (FP_4.P3_backflag == true)
            {
                // Only 0 and 1 are mapped. Any other stored value leaves the switch as the
                // constructor left it.
                switch (FP_DataModel.Daily_log.Page3_CheckSelection)
                {
                    case 0:
                        switchTog.IsChecked = false;
                        break;
                    case 1:
                        switchTog.IsChecked = true;
                        break;
                }
                // Model values equal to String.Empty are skipped, so blank entries never overwrite
                // the controls. Card-holder fields are not restored here, since the constructor
                // has just emptied them in the model.
                if (FP_DataModel.Daily_log.Page3_Age != String.Empty)
                {
                    p3_age.Text = FP_DataModel.Daily_log.Page3_Age;
                }
                if (FP_DataModel.Daily_log.Page3_clientID != String.Empty)
                {
                    p3_clientid.Text = FP_DataModel.Daily_log.Page3_clientID;
                }

                if (FP_DataModel.Daily_log.Page3_cardNumber != String.Empty)
                {
                    p3_cardNumber.Text = FP_DataModel.Daily_log.Page3_cardNumber;
                }
                
                if (FP_DataModel.Daily_log.Page3_ContactNumber != String.Empty)
                {
                    p3_ContactNumber.Text = FP_DataModel.Daily_log.Page3_ContactNumber;
                }

            }

        }

        /// <summary>
        /// Empty input is accepted without checks. Otherwise the value must be a whole number from
        /// 10 to 65 inclusive: 65 passes, 66 and 9 fail. Text Convert.ToInt32 cannot parse, such as
        /// "abc", lands in the catch, which reports an error whose content is the age editor.
        /// </summary>
        private void p3_age_Validate(object sender, ValidationEventArgs e)
        {
            void validate_control()
            {
                try
                {
                    if (Convert.ToInt32(e.Value) > 65)
                    {
                        e.SetError("Required Age cannot be more than 65 years!");
                    }
                    else if (Convert.ToInt32(e.Value) < 10)
                    {
                        e.SetError("Required Age cannot be less than 10 years!");
                    }
                    else
                    {
                        e.IsValid = true;
                    }
                }
                catch(Exception)
                {
                    e.SetError(p3_age);
                }
            }

            if(!string.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                validate_control();
            }
            
        }

        /// <summary>
        /// Only the character count is checked. A non-empty value that is not 8 characters long,
        /// such as "1234567", fails and clears and disables the card-holder section. Exactly 8
        /// characters enables it. An empty value changes neither the error state nor the section.
        /// </summary>
        private void p3_cardNumber_Validate(object sender, ValidationEventArgs e)
        {
            bool isempty = string.IsNullOrEmpty(Convert.ToString(e.Value));
            if (!isempty && e.Value.ToString().Length != 8)
            {
                e.SetError("NHIA Card Number should be 8 digit long");

                // Clearing happens on every invalid entry, so shortening a valid card number by
                // one character wipes names, date, cc code and gender from both the controls and
                // the model.
                DisplayDisableSection();
            }
            else if(!isempty && e.Value.ToString().Length == 8)
            {
                DisplayEnableSection();
            }
        }
        /// <summary>
        /// Enables the same set of controls the constructor disabled, except the card number box
        /// and its label. No values are touched, so text already typed stays.
        /// </summary>
        void DisplayEnableSection()
        {
            p3_day.IsEnabled = true;
            p3_month.IsEnabled = true;
            p3_year.IsEnabled = true;
            p3_CC_CODE.IsEnabled = true;
            p3_lastname.IsEnabled = true;
            lblNamelast.IsEnabled = true;
            lblName.IsEnabled = true;
            p3_firstname.IsEnabled = true;
            lblccCode.IsEnabled = true;
            lblName.IsEnabled = true;
            lblDate.IsEnabled = true;
            lblDash1.IsEnabled = true;
            lblDash2.IsEnabled = true;
            lblGend.IsEnabled = true;
            gendCol.IsEnabled = true;
            vradiobutt1.IsEnabled = true;
            vradiobutt2.IsEnabled = true;
            p3_firstname.IsEnabled = true;
            vradiobutt1.IsEnabled = true;
            vradiobutt2.IsEnabled = true;
        }
        /// <summary>
        /// Empties the controls first, then the matching model fields, then disables the controls.
        /// Page3_Day, Page3_Month and Page3_Year are not reset here directly; only Page3_DOB is.
        /// </summary>
        void DisplayDisableSection()
        {
            p3_firstname.Text = string.Empty;
            p3_lastname.Text = string.Empty;
            p3_day.Text = string.Empty;
            p3_month.Text = string.Empty;
            p3_year.Text = string.Empty;
            p3_CC_CODE.Text = string.Empty;
            vradiobutt1.IsChecked = false;
            vradiobutt2.IsChecked = false;
            FP_DataModel.Daily_log.Page3_firstName = string.Empty;
            FP_DataModel.Daily_log.Page3_LastName = string.Empty;
            FP_DataModel.Daily_log.Page3_DOB = string.Empty;
            FP_DataModel.Daily_log.Page3_ccCode = string.Empty;
            FP_DataModel.Daily_log.Page3_Gender = string.Empty;
            p3_day.IsEnabled = false;
            p3_month.IsEnabled = false;
            p3_year.IsEnabled = false;
            p3_CC_CODE.IsEnabled = false;
            p3_lastname.IsEnabled = false;
            lblNamelast.IsEnabled = false;
            lblName.IsEnabled = false;
            p3_firstname.IsEnabled = false;
            lblccCode.IsEnabled = false;
            lblName.IsEnabled = false;
            lblDate.IsEnabled = false;
            lblDash1.IsEnabled = false;
            lblDash2.IsEnabled = false;
            lblGend.IsEnabled = false;
            gendCol.IsEnabled = false;
            vradiobutt1.IsEnabled = false;
            vradiobutt2.IsEnabled = false;
            p3_firstname.IsEnabled = false;
            vradiobutt1.IsEnabled = false;
            vradiobutt2.IsEnabled = false;
        }

        /// <summary>
        /// Non-empty input must be exactly 10 characters. "024123456", with 9 characters, fails,
        /// and so does an 11-character value. Empty input passes.
        /// </summary>
        private void p3_ContactNumber_Validate(object sender, ValidationEventArgs e)
        {
            if (!string.IsNullOrEmpty(Convert.ToString(e.Value)) && e.Value.ToString().Length != 10)
            {
                e.SetError("Contact Number should be at least 10 digit long");
            }
        }

        private void Date_PopupClosed(object sender, ClosePopupEventArgs e)
        {

        }

        /// <summary>
        /// Uses the sender and its Content text, so one handler can serve both radio buttons.
        /// Content "MALE" stores "M" and "FEMALE" stores "F"; any other content changes nothing.
        /// </summary>
        private void vradiobutt1_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            switch (rb.Content.ToString())
            {
                case "MALE":
                    FP_DataModel.Daily_log.Page3_Gender = "M";
                    vradiobutt1.IsChecked = true;
                    break;
                case "FEMALE":
                    FP_DataModel.Daily_log.Page3_Gender = "F";
                    vradiobutt2.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// The model gets the text as it stands when the event fires. The uppercase conversion is
        /// queued with BeginInvoke, so it runs after this change event finishes rather than while
        /// it is still being raised.
        /// </summary>
        private void p3_name_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_firstName = p3_firstname.Text;
            FP_4.P3_backflag = true;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                TextEdit txt = (TextEdit)sender;
            txt.EditValue = Convert.ToString(txt.EditValue).ToUpper();
            // Places the caret past the end of the rewritten text, so typing continues after the
            // last character.
            txt.CaretIndex = txt.EditValue.ToString().Length + 1;
            }));

        }

        /// <summary>
        /// Empty input is accepted. Otherwise only the length is checked: exactly 5 characters
        /// pass, and "1234" or "123456" fail with the matching message.
        /// </summary>
        private void P3_CC_CODE_Validate(object sender, ValidationEventArgs e)
        {

            void validate_control()
            {
                try
                {
                    if (e.Value.ToString().Length > 5)
                    {
                        e.SetError("CC Code cannot be more than 5");
                    }
                    else if (e.Value.ToString().Length < 5)
                    {
                        e.SetError("CC Code cannot be less than 5");
                    }
                    else
                    {
                        e.IsValid = true;
                    }
                }
                catch (Exception)
                {
                    e.SetError(p3_CC_CODE);
                }
            }

            if (!string.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                validate_control();
            }
        }


        /// <summary>
        /// Accepts whole numbers 1 to 31, whatever the month and year are. Values such as "0" or
        /// "32" fail, and unparsable text hits the catch with the day editor as the error content.
        /// </summary>
        private void P3_day_Validate(object sender, ValidationEventArgs e)
        {

            void validate_control()
            {
                try
                {
                    if (Convert.ToInt32(e.Value) > 31)
                    {
                        e.SetError("Day cannot be more than 31");
                    }
                    else if (Convert.ToInt32(e.Value) < 1)
                    {
                        e.SetError("Day cannot be less than 1");
                    }
                    else
                    {
                        e.IsValid = true;
                    }
                }
                catch (Exception)
                {
                    e.SetError(p3_day);
                }
            }

            if (!string.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                validate_control();
            }
        }

        /// <summary>
        /// Accepts whole numbers 1 to 12. Unparsable text is reported through the catch with the
        /// month editor as the error content.
        /// </summary>
        private void P3_month_Validate(object sender, ValidationEventArgs e)
        {

            void validate_control()
            {
                try
                {
                    if (Convert.ToInt32(e.Value) > 12)
                    {
                        e.SetError("Month cannot be more than 12");
                    }
                    else if (Convert.ToInt32(e.Value) < 1)
                    {
                        e.SetError("Month cannot be less than 1");
                    }
                    else
                    {
                        e.IsValid = true;
                    }
                }
                catch (Exception)
                {
                    e.SetError(p3_month);
                }
            }

            if (!string.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                validate_control();
            }
        }

        /// <summary>
        /// Only the character count is tested here, so "2019" and "0099" pass while "19" fails. No
        /// numeric range is applied.
        /// </summary>
        private void P3_year_Validate(object sender, ValidationEventArgs e)
        {

            void validate_control()
            {
                try
                {
                    if (e.Value.ToString().Length > 4)
                    {
                        e.SetError("Year cannot be more than 4 digits");
                    }
                    else if (e.Value.ToString().Length < 4)
                    {
                        e.SetError("Year cannot be less than 4 digits");
                    }
                    else
                    {
                        e.IsValid = true;
                    }
                }
                catch (Exception)
                {
                    e.SetError(p3_year);
                }
            }

            if (!string.IsNullOrEmpty(Convert.ToString(e.Value)))
            {
                validate_control();
            }
        }

        /// <summary>
        /// Same pattern as the first-name handler: the model gets the current text, and uppercasing
        /// is deferred through the dispatcher.
        /// </summary>
        private void P3_lastname_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_LastName = p3_lastname.Text;
            FP_4.P3_backflag = true;
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                TextEdit txt = (TextEdit)sender;
                txt.EditValue = Convert.ToString(txt.EditValue).ToUpper();
            txt.CaretIndex = txt.EditValue.ToString().Length + 1;
            }));
        }

        /// <summary>
        /// Stores the raw text; the zero-padded form appears only after formatDate runs on lost
        /// focus.
        /// </summary>
        private void P3_day_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_Day = p3_day.Text;
            FP_4.P3_backflag = true;
        }

        private void P3_month_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_Month = p3_month.Text;
            FP_4.P3_backflag = true;
        }

        private void P3_year_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_Year = p3_year.Text;
            FP_4.P3_backflag = true;
        }

        private void P3_CC_CODE_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            FP_DataModel.Daily_log.Page3_ccCode = p3_CC_CODE.Text;

            FP_4.P3_backflag = true;
        }

        /// <summary>
        /// Each of the three date boxes calls formatDate on lost focus, so leaving any one of them
        /// reformats all three from the model.
        /// </summary>
        private void P3_day_LostFocus(object sender, RoutedEventArgs e)
        {
            formatDate();
        }

        private void P3_month_LostFocus(object sender, RoutedEventArgs e)
        {
            formatDate();
        }

        private void P3_year_LostFocus(object sender, RoutedEventArgs e)
        {
            formatDate();
        }

        /// <summary>
        /// "NEVER MARRIED" is stored without its space, as "NEVERMARRIED". Every other option, such
        /// as "CO-HABITATING", is stored exactly as displayed.
        /// </summary>
        private void MaritalStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var s = this.MaritalStatus.SelectedValue;
            if (s.ToString().Equals("NEVER MARRIED"))
            {
                FP_DataModel.Daily_log.Page3_maritalstatus = "NEVERMARRIED";
            }
            else
            {
                FP_DataModel.Daily_log.Page3_maritalstatus = s.ToString();
            }
        }
    }
}
