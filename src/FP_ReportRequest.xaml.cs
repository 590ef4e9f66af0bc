/*
 * Lets the user pick a month and year, then asks a remote service to build the family planning
 * monthly report for it and email it. On load, the year and month pickers are filled and preset to
 * the previous month. Submitting reads the email list from the helper and rejects months after the
 * current one. It then checks the network and asks for confirmation before push posts the request
 * on a worker thread. push reports back only through the shared fields sync_flag and read, which
 * submit_Click inspects after the await to choose the message it shows.
 */
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using System.Globalization;
using Newtonsoft.Json;
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;
using zalvovik.Classes;


using zalvovik.Model;



namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_ReportRequest.xaml
    /// </summary>
    public partial class FP_ReportRequest : Page
    {
        /// <summary>
        /// Wraps one month name so the month combo box can bind to it through mMonth, both as
        /// display text and as selected value.
        /// </summary>
        public class Months
        {
            public string mMonth { get; set; }
        }
        public class Years
        {
            public string mYears { get; set; }
        }
        SqliteHelper helper = new SqliteHelper();
        /// <summary>
        /// confirmFlag is only set by msgDisplay. sync_flag is set to true by push on a successful
        /// reply and is reset by submit_Click once the reply has been handled.
        /// </summary>
        private bool confirmFlag = false, sync_flag = false;
        /// <summary>
        /// Raw reply body stored by push; submit_Click compares it with "1" and "0".
        /// </summary>
        private string read;
        /// <summary>
        /// Refilled at each submit and read by push on a worker thread to build the EMAIL field.
        /// </summary>
        List<FP_DataModel.Email> Emailx;

        /// <summary>
        /// Serialized by Json.NET into the request body, so these property names become the JSON
        /// keys the service receives.
        /// </summary>
        public class RequestModel
        {
            public string USERID { get; set; }
            public string FACILITY { get; set; }
            public string DATE { get; set; }
            public string EMAIL { get; set; }
            public string TYPE { get; set; }
        }
        public FP_ReportRequest()
        {
            InitializeComponent();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Offers the years 2010 through 2029, 20 values starting at 2010. The preset is the
            // year of the previous month, so in January the previous year is selected together
            // with December below.
            ObservableCollection<int> Yearx = new ObservableCollection<int>(Enumerable.Range(2010, 20).ToList());
            year.ItemsSource = Yearx;
            year.SelectedValue = DateTime.Now.AddMonths(-1).Year;
            var Monthlist = new ObservableCollection<Months>();
            Monthlist.Add(new Months { mMonth = "January" });
            Monthlist.Add(new Months { mMonth = "February" });
            Monthlist.Add(new Months { mMonth = "March" });
            Monthlist.Add(new Months { mMonth = "April" });
            Monthlist.Add(new Months { mMonth = "May" });
            Monthlist.Add(new Months { mMonth = "June" });
            Monthlist.Add(new Months { mMonth = "July" });
            Monthlist.Add(new Months { mMonth = "August" });
            Monthlist.Add(new Months { mMonth = "September" });
            Monthlist.Add(new Months { mMonth = "October" });
            Monthlist.Add(new Months { mMonth = "November" });
            Monthlist.Add(new Months { mMonth = "December" });

            month.ItemsSource = Monthlist;

            month.SelectedValuePath = "mMonth";
            month.DisplayMemberPath = "mMonth";
            // Invariant culture yields English month names that match the mMonth entries; the
            // preset is the previous month, e.g. in March this selects February.
            month.SelectedValue = DateTime.Now.AddMonths(-1).ToString("MMMM", CultureInfo.InvariantCulture);
        }

        private async void submit_Click(object sender, RoutedEventArgs e)
        {
            Emailx = helper.GetAll_Email();
            if (Emailx.Count > 0)
            {
                CultureInfo culture = CultureInfo.InvariantCulture;
                var Yearx = year.SelectedValue;
                string Monthx = "";
                // SelectedValue is the mMonth string, which is turned into its two-digit number.
                // Replace strips every "0", which removes the leading zero, e.g. January "01"
                // becomes "1". October keeps "10" because stripping zeros would leave "1".
                if (month.SelectedValue.Equals("October"))
                {
                    Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", culture).ToString("MM");
                }
                else
                {
                    Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", culture).ToString("MM").Replace("0", "");
                }
                // Both values hold only a month and a year, so result > 0 means the selected month
                // lies after the current one, e.g. April chosen in March. The current month and
                // earlier ones pass.
                DateTime y = Convert.ToDateTime((Monthx + "-" + Yearx));
                DateTime x = Convert.ToDateTime(DateTime.Now.ToString("MM-yyyy"));
                int result = DateTime.Compare(y, x);
                if (result > 0)
                {
                    msgDisplayE("Selected Date is not allowed");
                }
                else
                {
                    MetroWindow window = Application.Current.MainWindow as MetroWindow;
                    MetroDialogSettings mySettings = new MetroDialogSettings() { AffirmativeButtonText = "OK", ColorScheme = MetroDialogColorScheme.Theme, AnimateShow = true, AnimateHide = true };
                    // Both checks run up front; a missing network interface is reported before the
                    // online check is considered.
                    bool isAvailable = NetworkInterface.GetIsNetworkAvailable();
                    bool isOnline = netCheck.IsOnline();
                    if (isAvailable)
                    {
                        if (isOnline)
                        {
                            if (await window.ShowMessageAsync("Alert", string.Format(
                                      "You are about to generate monthly report for selected date: \n Date: {0} , {1} \n Do you wish to proceed?"
                                      , month.SelectedValue
                                      , year.SelectedValue)
                                      , MessageDialogStyle.AffirmativeAndNegative, mySettings) == MessageDialogResult.Affirmative)
                            {
                                // Shows progress and disables the button while the request runs,
                                // so it cannot be sent twice; both branches below restore them.
                                sync_progress.Visibility = Visibility.Visible;
                                submit.IsEnabled = false;
                                // push runs on a thread pool thread because it blocks while
                                // waiting for the reply. Awaiting it keeps the page responsive and
                                // resumes on the UI thread before sync_flag and read are
                                // inspected.
                                await Task.Run(() => push(Monthx, Yearx.ToString()));
                                // sync_flag is true only when the server answered with a success
                                // status and its reply was read. Any failure or exception in push leaves it false and
                                // leads to the "try again later" message.
                                if (sync_flag)
                                {
                                    // A reply of "1" is shown as accepted, "0" as a month not yet
                                    // closed, and any other body as an error.
                                    if (read.Equals("1"))
                                    {
                                        msgDisplayE("Request submitted for processing, Report will be Emailed to parties involved when processed.");
                                    }
                                    else if (read.Equals("0"))
                                    {
                                        msgDisplayE("Requested Month hasn't been closed yet Consider closing it first and try again.");
                                    }
                                    else
                                    {
                                        msgDisplayE("An Error occurred during request please Contact support.");
                                    }
                                    // push only ever sets sync_flag to true, so it is cleared here
                                    // before the next request.
                                    sync_flag = false;
                                    sync_progress.Visibility = Visibility.Hidden;
                                    submit.IsEnabled = true;
                                }
                                else
                                {
                                    sync_progress.Visibility = Visibility.Hidden;
                                    submit.IsEnabled = true;
                                    await window.ShowMessageAsync("Sync Status", string.Format("Please try again later, Server may be temporarily unavailable at the moment"), MessageDialogStyle.Affirmative, mySettings);
                                }
                                sync_progress.Visibility = Visibility.Hidden;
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
                }
            }
            else
            {
                msgDisplayE("E-Mailing List has been detected as empty, kindly Configure at least 1 Email.");
            }
        }

        /// <summary>
        /// Builds the report request and posts it, blocking the calling thread for up to 60
        /// minutes. The outcome is passed back only through read and sync_flag; nothing is
        /// returned.
        /// </summary>
        private void push(string Monthx, string Yearx)
        {
            string USERID = helper.GetUserid(); String FACILITY = helper.GetFacility();
            StringBuilder sb = new StringBuilder();
            foreach (var x in Emailx)
            {
                sb.Append(x.Emailx);
                sb.Append(",");
            }
            // Joins the addresses with commas and drops the trailing comma, e.g. entries a and b
            // give "a,b". At least one entry is needed, which submit_Click checks before calling.
            string EmailID = (sb.ToString().Substring(0, sb.Length - 1));
            // DATE holds the month number without a leading zero except for October, e.g. "3-2024"
            // or "10-2024"; TYPE is always "Family Planning".
            RequestModel RDataIn = new RequestModel() { USERID = USERID, FACILITY = FACILITY, TYPE = "Family Planning", DATE = (Monthx + "-" + Yearx), EMAIL = EmailID };
            string JSONresult = JsonConvert.SerializeObject(RDataIn);
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Clear();
                // The target is the reports base address from application settings plus a fixed
                // service path.
                var Base_Url = Properties.Settings.Default.ReportsBaseUrl + "/HMISAPI2_D/api/default/ServiceMonthReportRequest?RData";
                try
                {
                    (Task.Run(async () =>
                    {
                        // The client timeout and the Wait limit are both 60 minutes (60 * 60000 ms
                        // = 3,600,000 ms). When Wait runs out it returns false, which is ignored,
                        // so sync_flag stays false.
                        client.Timeout = TimeSpan.FromMinutes(60);
                        var content = new StringContent(JSONresult);
                        using (var reply = await client.PostAsync(Base_Url, content))
                        {
                            if (reply.IsSuccessStatusCode)
                            {
                                // Only a success status stores the body and sets sync_flag; any
                                // other status leaves both fields as they were.
                                read = await reply.Content.ReadAsStringAsync();
                                sync_flag = true;
                            }
                        }
                    })).Wait(TimeSpan.FromMilliseconds(60 * 60000));
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// async void, so callers carry on without waiting for the dialog to close.
        /// </summary>
        private async void msgDisplayE(string msg)
        {
            MetroDialogSettings mySettings = new MetroDialogSettings() { AffirmativeButtonText = "OK", ColorScheme = MetroDialogColorScheme.Theme, AnimateShow = true, AnimateHide = true };
            await (Application.Current.MainWindow as MetroWindow).ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
        }

        /// <summary>
        /// msid 1 shows an OK-only dialog and msid 2 a yes/no dialog; any other value shows
        /// nothing. confirmFlag is only ever set to true here, so after one affirmative answer
        /// every later call returns true.
        /// </summary>
        private async Task<bool> msgDisplay(string msg, int msid)
        {
            MetroDialogSettings mySettings = new MetroDialogSettings() { AffirmativeButtonText = "OK", ColorScheme = MetroDialogColorScheme.Theme, AnimateShow = true, AnimateHide = true };
            MetroWindow window = Application.Current.MainWindow as MetroWindow;

            switch (msid)
            {
                case 1:
                    await window.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
                    break;
                case 2:
                    if (await window.ShowMessageAsync("Alert", msg, MessageDialogStyle.AffirmativeAndNegative, mySettings) == MessageDialogResult.Affirmative)
                    {
                        confirmFlag = true;
                    }
                    break;
            }
            return confirmFlag;
        }

    }
}
