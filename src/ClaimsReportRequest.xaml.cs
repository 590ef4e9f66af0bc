/*
 * Lets the user pick a month and year and asks a remote reports service to produce a monthly
 * Claims Form report for that month. Grid_Loaded fills the two combo boxes. submit_Click checks
 * the stored email list, the chosen date and network access, confirms with the user, then runs
 * push on a worker thread. push posts a JSON request and leaves its outcome in the shared
 * sync_flag and read fields, which submit_Click inspects once the worker finishes. The netCheck
 * and ListtoDataTableConverter helpers sit alongside: the first probes name resolution, the second
 * turns a list into a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Net.NetworkInformation;
using zalvovik.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.Controls;
using System.Net.Mail;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using System.Threading;
using System.Globalization;
using zalvovik.Classes;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for ClaimsReportRequest.xaml
    /// </summary>
    public partial class ClaimsReportRequest : Page
    {
        /// <summary>
        /// Set by msgDisplay when the user accepts a two-button dialog; nothing here sets it back
        /// to false.
        /// </summary>
        bool confirmFlag;
        SqliteHelper helper = new SqliteHelper();
        /// <summary>
        /// Wraps a month name so the combo box can bind to mMonth as both its display path and its
        /// value path.
        /// </summary>
        public class Months
        {
            public string mMonth { get; set; }
        }
        public class Years
        {
            public string mYears { get; set; }
        }
        public ClaimsReportRequest()
        {
            InitializeComponent();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {

            // Offers the twenty years from 2010 to 2029. The previous month's year is selected by
            // default and must fall inside this range, or the year combo starts with no selection.
            ObservableCollection<Int32> yearSource = new ObservableCollection<int>(Enumerable.Range(2010, 20).ToList());
            year.ItemsSource = yearSource;
            year.SelectedValue = DateTime.Now.AddMonths(-1).Year;
            ObservableCollection<Months> monthSource = new ObservableCollection<Months>() {
                new Months() { mMonth = "January" }, new Months() { mMonth = "February" }, new Months() { mMonth = "March" },
                new Months() { mMonth = "April" }, new Months() { mMonth = "May" }, new Months() { mMonth = "June" },
                new Months() { mMonth = "July" }, new Months() { mMonth = "August" }, new Months() { mMonth =( "September") },
                new Months() { mMonth = "October" }, new Months() { mMonth = "November" }, new Months() { mMonth = "December" },
            };
            month.ItemsSource = monthSource;
            month.SelectedValuePath = "mMonth";
            month.DisplayMemberPath = "mMonth";
            // Defaults to the previous month because a report is only accepted for a month that is
            // not later than the current one. Its name is taken in the invariant culture, so it
            // matches the English list entries whatever the current culture.
            month.SelectedValue = DateTime.Now.AddMonths(-1).ToString("MMMM", CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Validates, confirms and sends the report request; every outcome ends in a dialog, and
        /// the button is disabled only while push runs.
        /// </summary>
        private async void submit_Click(object sender, RoutedEventArgs e)
        {
            // Loads the configured addresses into the Emailx field first, because push reads that
            // field to build the recipient list and needs at least one entry.
            Emailx = helper.GetAll_Email();
            if (Emailx.Count > 0)
            {
                CultureInfo provider = CultureInfo.InvariantCulture;
                var Yearx = year.SelectedValue;
                string Monthx = "";
                // ParseExact gives a two-digit month, and Replace strips every zero to drop the
                // leading one, e.g. "03" becomes "3"; October is kept apart because "10" would
                // become "1", while "11" and "12" contain no zero and pass through unchanged.
                if (month.SelectedValue.Equals("October"))
                {
                    Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", provider).ToString("MM");
                }
                else
                {
                    Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", provider).ToString("MM").Replace("0", "");
                }
                // Builds a month-year string such as "3-" followed by the year and parses it in
                // the current culture, giving the first day of the chosen month.
                DateTime dateTime = Convert.ToDateTime(Monthx + "-" + Yearx);

                // Truncates now to the first of the current month in the same way, so the
                // comparison looks only at month and year: the current month and earlier ones
                // pass, later ones are rejected.
                DateTime myDateTime = Convert.ToDateTime(DateTime.Now.ToString("MM-yyyy"));

                if (DateTime.Compare(dateTime, myDateTime) > 0)
                {
                    msgDisplayE("Selected Date is not allowed");
                }
                else
                {
                    MetroWindow myWindow = Application.Current.MainWindow as MetroWindow;
                    MetroDialogSettings mySettings = new MetroDialogSettings()
                    {
                        AffirmativeButtonText = "OK",
                        ColorScheme = MetroDialogColorScheme.Theme,
                        AnimateShow = true,
                        AnimateHide = true
                    };
                    // Checks two levels, first that a network interface is up and then that a host
                    // name resolves; each failure gets its own message.
                    bool IsAvailable = NetworkInterface.GetIsNetworkAvailable();
                    bool isOnline = netCheck.IsOnline();
                    if (IsAvailable)
                    {
                        if (isOnline)
                        {
                            var Res = await myWindow.ShowMessageAsync("Alert", string.Format("You are about to generate monthly Claims Form Report for selected date: \n Date: {0} , {1} \n Do you wish to proceed?", month.SelectedValue, year.SelectedValue), MessageDialogStyle.AffirmativeAndNegative, mySettings);
                            if (Res == MessageDialogResult.Affirmative)
                            {
                                sync_progress.Visibility = Visibility.Visible;
                                submit.IsEnabled = false;
                                // push blocks on its HTTP call, so it runs on the thread pool to
                                // keep the UI responsive; the awaited task completes only when
                                // push returns.
                                await Task.Run(() => { push(Monthx, Yearx.ToString()); });
                                // sync_flag is set only when the server returns a success status
                                // and its reply is read. It stays false after a timeout, an
                                // exception or a non-success status.
                                if (sync_flag == true)
                                {
                                    // The body is compared as raw text: "1" means accepted, "0"
                                    // means the month is not closed, and anything else, including
                                    // a quoted or padded value, falls to the error message.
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

                                    sync_flag = false;
                                    sync_progress.Visibility = Visibility.Hidden;
                                    submit.IsEnabled = true;
                                }
                                else
                                {
                                    sync_progress.Visibility = Visibility.Hidden;
                                    submit.IsEnabled = true;
                                    await myWindow.ShowMessageAsync("Sync Status", string.Format("Please try again later, Server may be temporarily unavailable at the moment"), MessageDialogStyle.Affirmative, mySettings);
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
                            await myWindow.ShowMessageAsync("Sync Status", @"Internet is connected but not accessible kindly check your connection!", MessageDialogStyle.Affirmative, mySettings);
                        }
                    }
                    else
                    {
                        await myWindow.ShowMessageAsync("Sync Status", @"Kindly connect to a working network Interface and try again!", MessageDialogStyle.Affirmative, mySettings);
                    }

                }
            } else
            {
                msgDisplayE("E-Mailing List has been detected as empty, kindly Configure at least 1 Email.");
            }
        }
        /// <summary>
        /// Shape of the JSON body; property names are serialized as written, in upper case.
        /// </summary>
        public class RequestModel
        {
            public string USERID { get; set; }
            public string FACILITY { get; set; }
            public string DATE { get; set; }
            public string EMAIL { get; set; }
            public string TYPE { get; set; }
        }

        /// <summary>
        /// Shared between push on the worker thread and submit_Click on the UI thread; read holds
        /// the response body.
        /// </summary>
        bool sync_flag = false;
        string read;

        List<Model.FP_DataModel.Email> Emailx;

        /// <summary>
        /// Sends one report request and returns only when the call completes, fails or an hour
        /// passes; results go to sync_flag and read rather than to a return value.
        /// </summary>
        private void push(string Monthx, string Yearx)
        {
          var Userid= helper.GetUserid();
            var F_Name = helper.GetFacility();
            StringBuilder sb = new StringBuilder();

            foreach (var row in Emailx)   
            {
                sb.Append(row.Emailx);
                sb.Append(",");
            }
            // Drops the trailing comma, e.g. addresses a and b give "a,b". Relies on Emailx
            // holding at least one entry, which submit_Click checks; with none, Substring would
            // throw.
            var RetEmx = sb.ToString().Substring(0, sb.Length - 1);

            // DATE carries the month without a leading zero and the year, joined by a hyphen.
            var v = new RequestModel { USERID= Userid, FACILITY= F_Name, TYPE= "Claims Form", DATE= Monthx+"-"+Yearx,EMAIL= RetEmx };
            
            String JSONresult = JsonConvert.SerializeObject(v);

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Clear();
                var Base_Url = Properties.Settings.Default.ReportsBaseUrl + "/HMISAPI2_D/api/default/ServiceMonthReportRequest?RData";
                try
                {
                    Task res = Task.Run(async () =>
                    {
                        client.Timeout = new TimeSpan(0, 60, 0);
                        // StringContent created without a media type sends the JSON as text/plain.
                        var content = new StringContent(JSONresult);
                        using (HttpResponseMessage reply = await client.PostAsync(Base_Url, content))
                        {
                            if (reply.IsSuccessStatusCode)
                            {
                                // The flag is set once the body is read, so a failure while reading
                                // leaves it false.
                                read = await reply.Content.ReadAsStringAsync();
                                sync_flag = true;
                            }
                        }
                    });
                   // 3600000 ms is sixty minutes, matching the client timeout. Wait returns false
                   // on timeout without throwing, and a failure inside the task surfaces as an
                   // exception swallowed by the empty catch, so in both cases sync_flag stays
                   // false.
                   var  timeout = TimeSpan.FromMilliseconds(3600000);
                    res.Wait(timeout);

                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Shows a one-button alert; callers do not await it, so their code keeps running while the
        /// dialog is open.
        /// </summary>
        private async void msgDisplayE(string msg)
        {
            MetroDialogSettings mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            var window = Application.Current.MainWindow as MetroWindow;
            await window.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
        }

        /// <summary>
        /// msid 1 shows a one-button alert and 2 a yes/no dialog; other values show nothing. The
        /// result is the confirmFlag field, which only an affirmative answer in case 2 changes.
        /// </summary>
        private async Task<bool> msgDisplay(string msg, int msid)
        {
            MetroDialogSettings mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            var window = Application.Current.MainWindow as MetroWindow;
            switch (msid)
            {
                case 1:
                    await window.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySettings);
                    break;
                case 2:
                    var Res = await window.ShowMessageAsync("Alert", msg, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                    if (Res == MessageDialogResult.Affirmative)
                    {
                        confirmFlag = true;
                    }
                    break;
            }
            return confirmFlag;
        }
    }
    /// <summary>
    /// Treats the machine as online if a well-known host name resolves through DNS.
    /// </summary>
    class netCheck
    {
        public static bool IsOnline()
        {
            try
            {
                System.Net.Dns.GetHostEntry("www.google.com");
                return true;
            }
            catch (System.Net.Sockets.SocketException)
            {
                // Only socket errors count as offline; any other exception from the lookup
                // propagates to the caller.
                return false;
            }
        }
    }

    class ListtoDataTableConverter
    {
        /// <summary>
        /// Makes one column per public instance property, named after it, and one row per item with
        /// values in the same property order; an empty list yields the columns but no rows.
        /// </summary>
        public DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);
            System.Reflection.PropertyInfo[] Props = typeof(T).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (var prop in Props) { dataTable.Columns.Add(prop.Name); }
            foreach (T item in items)
            {
                var values = new object[Props.Length];
                for (var i = 0; i < Props.Length; i++) { values[i] = Props[i].GetValue(item, null); }
                dataTable.Rows.Add(values);
            }
            return dataTable;
        }
    }
}
