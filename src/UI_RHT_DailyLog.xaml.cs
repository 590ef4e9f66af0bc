/*
 * Lets the user pick a month and year, then downloads that month's daily log records from a web
 * service and shows them in a grid. Grid_Loaded fills both pickers and preselects the previous
 * month. submit_Click refuses future months, checks the network, asks for confirmation, then runs
 * push on a worker thread. push posts a JSON request built from the facility ID and leaves its
 * outcome in the response and sync_flag fields. After the await, submit_Click reads those fields
 * to either fill the grid or show a retry message. Any visibility change clears the grid.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using zalvovik.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

using System.Data.SQLite;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for UI_RHT_DailyLog.xaml
    /// </summary>
    public partial class DailyLogRequest : Page
    {
        /// <summary>
        /// Supplies the facility ID that push sends as pkID.
        /// </summary>
        SqliteHelper helper = new SqliteHelper();
        /// <summary>
        /// Row type for the month picker; mMonth serves as both display text and selected value.
        /// </summary>
        public class Months
        {
            public string mMonth
            {
                get;
                set;
            }
        }
        public class Years
        {
            public string mYears
            {
                get;
                set;
            }
        }
        public DailyLogRequest()
        {
            InitializeComponent();
        }
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {

            // Range(2010, 20) yields 2010 through 2029; the preselected year must fall in this
            // list to show as selected.
            IEnumerable<int> range = Enumerable.Range(2010, 20);
            year.ItemsSource = new ObservableCollection<int>(range.ToList());
            // Uses the year of the date one month back, so it pairs with the month preselected
            // below.
            year.SelectedValue = System.DateTime.Now.AddMonths(-1).Year;

            // Names are English and in calendar order; submit_Click parses them with the invariant
            // culture, so they must keep this exact spelling.
            ObservableCollection<Months> Month = new ObservableCollection<Months>();
            Month.Add(new Months() { mMonth = "January" });
            Month.Add(new Months() { mMonth = "February" });
            Month.Add(new Months() { mMonth = "March" });
            Month.Add(new Months() { mMonth = "April" });
            Month.Add(new Months() { mMonth = "May" });
            Month.Add(new Months() { mMonth = "June" });
            Month.Add(new Months() { mMonth = "July" });
            Month.Add(new Months() { mMonth = "August" });
            Month.Add(new Months() { mMonth = "September" });
            Month.Add(new Months() { mMonth = "October" });
            Month.Add(new Months() { mMonth = "November" });
            Month.Add(new Months() { mMonth = "December" });
            month.ItemsSource = Month;
            // Both paths point at mMonth, so SelectedValue is the month name string that
            // submit_Click compares and parses.
            month.SelectedValuePath = "mMonth";
            month.DisplayMemberPath = "mMonth";
            // This preselects the previous month by its English name, whatever the current culture,
            // so in January it selects "December" of the year before.
            month.SelectedValue = DateTime.Now.AddMonths(-1).ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture);
        }
        private async void submit_Click(object sender, RoutedEventArgs e)
        {
            System.Globalization.CultureInfo CI = System.Globalization.CultureInfo.InvariantCulture;
            // SelectedValue here is the boxed int taken from the year list.
            var Yearx = year.SelectedValue;
            string Monthx = "";
            // "MM" gives two digits and the Replace strips every zero, so "March" becomes "03"
            // then "3"; October is kept apart because "10" would become "1". November and December
            // have no zero and pass unchanged.
            if (month.SelectedValue.Equals("October"))
            {
                Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", CI).ToString("MM");
            }
            else
            {
                Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", CI).ToString("MM").Replace("0", "");
            }
            // Both dates are parsed from month-year strings through the same Convert.ToDateTime
            // call, so only month and year matter: the current month passes and only a later month
            // is refused.
            DateTime Tdateitem = Convert.ToDateTime(Monthx + "-" + Yearx);
            DateTime Today = Convert.ToDateTime(DateTime.Now.ToString("MM-yyyy"));
            if (DateTime.Compare(Tdateitem, Today) > 0)
            {
                msgDisplayE("Selected Date is not allowed");
            }
            else
            {
                var window = Application.Current.MainWindow as MahApps.Metro.Controls.MetroWindow;
                var mySetting = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK",
                    ColorScheme = MetroDialogColorScheme.Theme,
                    AnimateShow = true,
                    AnimateHide = true
                };

                // An interface can be up while netCheck.IsOnline is false; the two failures get
                // different messages below.
                Boolean check = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
                Boolean online = netCheck.IsOnline();
                if (check == true)
                {
                    if (online == true)
                    {
                        // Only the affirmative button continues; the other choice just hides the
                        // progress indicator.
                        var result = await window.ShowMessageAsync("Alert", String.Format("You are about to Download Submitted DailyLog Entries for selected date: \n Date: {0} , {1} \n Do you wish to proceed?", month.SelectedValue, year.SelectedValue), MessageDialogStyle.AffirmativeAndNegative, mySetting);
                        if (result == MessageDialogResult.Affirmative)
                        {
                            // The button stays disabled for the whole download, so a second click
                            // cannot start another push while the first still writes response and
                            // sync_flag.
                            sync_progress.Visibility = Visibility.Visible;
                            submit.IsEnabled = false;

                            // push blocks until its own wait ends, so it runs through Task.Run;
                            // the handler then resumes on the UI thread, where the grid and
                            // buttons can be touched.
                            await Task.Run(() =>
                            {
                                push(Monthx, Yearx.ToString());  /*Data Retrieval block*/
                            });

                            // push sets sync_flag only after a success status and a parsed body;
                            // any failure or exception leaves it false and leads to the retry
                            // message.
                            if (sync_flag == true)
                            {
                                ListtoDataTableConverter converter = new ListtoDataTableConverter();
                                // Turns the list of DailyLog objects into a DataTable whose rows
                                // are then copied by position.
                                table = converter.ToDataTable<DailyLog>(response); /*convert list to datatable block*/

                                /*Copy and store block into db block*/
                                GridData ds = new GridData();
                                // A new, cleared GridData means the grid shows only the rows of
                                // this download.
                                ds.Clear();
                                foreach (DataRow row in table.Rows)
                                {
                                    // ItemArray copies values by column position, so the
                                    // GridDailyDownload columns must line up with the converted
                                    // table's column order.
                                    ds.Tables["GridDailyDownload"].Rows.Add(row.ItemArray);
                                }

                                gridControl1.RefreshData();
                                gridControl1.ItemsSource = ds.GridDailyDownload;
                                // Resetting the flag makes the next download start from false, so
                                // an earlier success cannot count as a new one.
                                sync_flag = false;
                                sync_progress.Visibility = Visibility.Collapsed;
                                submit.IsEnabled = true;
                            }
                            else
                            {
                                sync_progress.Visibility = Visibility.Collapsed;
                                submit.IsEnabled = true;
                                await window.ShowMessageAsync("Sync Status", String.Format("Please try again later, Server may be temporarily unavailable at the moment"), MessageDialogStyle.Affirmative, mySetting);
                            }
                            sync_progress.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            sync_progress.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        await window.ShowMessageAsync("Sync Status", "Internet is connected but not accessible kindly check your connection!", MessageDialogStyle.Affirmative, mySetting);
                    }
                }
                else
                {
                    await window.ShowMessageAsync("Sync Status", "Kindly connect to a working network Interface and try again!", MessageDialogStyle.Affirmative, mySetting);
                }
            }
        }
        /// <summary>
        /// Written by push on a worker thread and read by submit_Click after the await, which
        /// orders those writes before the reads.
        /// </summary>
        private List<DailyLog> response;
        private DataTable table;
        private bool sync_flag = false;
        /// <summary>
        /// Runs synchronously, blocking until the POST completes or the wait ends; its results
        /// reach the caller only through the response and sync_flag fields.
        /// </summary>
        private void push(string Monthx, string Yearx)
        {
            string pkid = helper.GetFacility();
            // The body carries the facility ID, a month-year string such as "3-2024" (no leading
            // zero except for October) and the fixed Type "FP".
            RequestModel oRequest = new RequestModel()
            {
                pkID = pkid,
                Date = Monthx + "-" + Yearx,
                Type="FP"
            };
            string JSONresult = JsonConvert.SerializeObject(oRequest);
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Clear();

                // The JSON travels in the POST body as StringContent, which defaults to text/plain
                // in UTF-8; the URL ends in a bare aData query parameter.
                string Base_Url = Properties.Settings.Default.RecordsBaseUrl + "/HMISAPI2_D/api/default/ServiceGetDailyLog?aData";
                try
                {
                    var task = Task.Run(async () =>
                    {
                        // HttpClient accepts a Timeout change only before its first request, so it
                        // is set ahead of PostAsync.
                        client.Timeout = TimeSpan.FromMinutes(60); //For very large data timeout
                        var content = new StringContent(JSONresult);
                        using (var reply = await client.PostAsync(Base_Url, content))
                        {
                            if (reply.IsSuccessStatusCode)
                            {
                                var result = await reply.Content.ReadAsStringAsync();
                                // DailyLog declares every field as a string, so each JSON value is
                                // read into text.
                                response = JsonConvert.DeserializeObject<List<DailyLog>>(result);
                                sync_flag = true;
                            }
                        }

                    });
                    // 3,600,000 ms is 60 minutes, matching the client timeout; on timeout Wait
                    // returns false without throwing, while a faulted task throws an
                    // AggregateException here that the catch below takes, leaving sync_flag false.
                    task.Wait(TimeSpan.FromMilliseconds(3600000)); //For very large data timeout
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Single-button alert; being async void, the caller continues without waiting for the
        /// dialog to close.
        /// </summary>
        private async void msgDisplayE(string msg)
        {
            var mySetting = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            var window = Application.Current.MainWindow as MahApps.Metro.Controls.MetroWindow;
            await window.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySetting);
        }
        /// <summary>
        /// Only ever set to true in this class; msgDisplay returns its current value.
        /// </summary>
        private bool confirmFlag = false;
        /// <summary>
        /// msid 1 shows a one-button alert and 2 a two-button question that sets confirmFlag when
        /// affirmed; any other value shows nothing and just returns confirmFlag.
        /// </summary>
        private async Task<Boolean> msgDisplay(String msg, int msid)
        {
            var mySetting = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            var window = Application.Current.MainWindow as MahApps.Metro.Controls.MetroWindow;
            switch (msid)
            {
                case 1:
                    await window.ShowMessageAsync("Alert !", msg, MessageDialogStyle.Affirmative, mySetting);
                    break;
                case 2:
                    var result = await window.ShowMessageAsync("Alert", msg, MessageDialogStyle.AffirmativeAndNegative, mySetting);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        confirmFlag = true;
                    }
                    break;
            }
            return confirmFlag;
        }

        /// <summary>
        /// push serializes this with Json.NET, using the property names pkID, Date and Type as JSON
        /// keys.
        /// </summary>
        public class RequestModel
        {
            public string pkID
            {
                get;
                set;
            }

            public string Date
            {
                get;
                set;
            }

            public string Type
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Element type of the JSON array the service returns; age and quantity are kept as strings
        /// like every other field.
        /// </summary>
        public class DailyLog
        {
            public string Date
            {
                get;
                set;
            }

            public string vcClientID
            {
                get;
                set;
            }

            public string nAge
            {
                get;
                set;
            }

            public string vcMethodType
            {
                get;
                set;
            }

            public string Commodity
            {
                get;
                set;
            }

            public string Quantity
            {
                get;
                set;
            }

            public string Provider
            {
                get; set;
            }
        }

        /// <summary>
        /// Runs on both show and hide, dropping the grid's rows so the page stays empty until the
        /// next download.
        /// </summary>
        private void Page_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            gridControl1.RefreshData();
            gridControl1.ItemsSource = null;
        }
    }
}
