/*
 * Lets the user pick a month and year and asks a remote service to close that reporting month for
 * family planning. Loading the grid fills both combo boxes and defaults them to the previous
 * month. On submit, the month name becomes a month number and months after the current one are
 * refused. Network access is then checked and the user confirms, after which push sends the
 * request on a worker thread. push serializes a CloseModel to JSON, posts it and leaves the
 * outcome in the shared fields sync_flag and read, which submit_Click reads after the worker
 * finishes to choose the message shown.
 */
using MahApps.Metro.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using zalvovik.Classes;
using MahApps.Metro.Controls.Dialogs;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Net.Http;
using System.Globalization;
using Newtonsoft.Json;
using System.Net.NetworkInformation;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for FP_CloseMonthl.xaml
    /// </summary>
    public partial class FP_CloseMonthl : Page
    {
        /// <summary>
        /// Supplies the user ID and facility sent with each request.
        /// </summary>
        SqliteHelper helper = new SqliteHelper();

        /// <summary>
        /// Set to true by an affirmative answer in msgDisplay and not reset in this class;
        /// msgDisplay returns its current value.
        /// </summary>
        private bool confirmFlag = false;

        /// <summary>
        /// Written by push on a worker thread and read by submit_Click after that work is awaited;
        /// true only when the server replied with a success status.
        /// </summary>
        private bool sync_flag;
        /// <summary>
        /// Body of the last successful reply; only meaningful while sync_flag is true.
        /// </summary>
        private string read;

        // for the month combo
        public class Months
        {
            /// <summary>
            /// Serves as both the value and the display text of each month item, so the combo's
            /// selected value is the English month name.
            /// </summary>
            public string mMonth { get; set; }
        }

        // for the month combo
        public class Years
        {
            public string mYears { get; set; }
        }

        /// <summary>
        /// Request body; JsonConvert writes each property under its own name, so the server
        /// receives USERID, FACILITY, DATE and TYPE keys.
        /// </summary>
        public class CloseModel
        {
            public string USERID { get; set; }
            public string FACILITY { get; set; }
            public string DATE { get; set; }
            public string TYPE { get; set; }
        }

        public FP_CloseMonthl()
        {
            InitializeComponent();
        }

        // to fill both combos
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // Range(2010, 20) yields 20 years, 2010 through 2029, as ints, so SelectedValue is an
            // int; the default is the year of the previous month, so in January it is the year
            // before.
            List<int> frame = Enumerable.Range(2010, 20).ToList();//range 2010 to 20 years
            year.ItemsSource = new ObservableCollection<int>(frame);
            year.SelectedValue = DateTime.Now.AddMonths(-1).Year;

            ObservableCollection<Months> myMonths = new ObservableCollection<Months>();
            myMonths.Add(new Months { mMonth = "January" });
            myMonths.Add(new Months { mMonth = "February" });
            myMonths.Add(new Months { mMonth = "March" });
            myMonths.Add(new Months { mMonth = "April" });
            myMonths.Add(new Months { mMonth = "May" });
            myMonths.Add(new Months { mMonth = "June" });
            myMonths.Add(new Months { mMonth = "July" });
            myMonths.Add(new Months { mMonth = "August" });
            myMonths.Add(new Months { mMonth = "September" });
            myMonths.Add(new Months { mMonth = "October" });
            myMonths.Add(new Months { mMonth = "November" });
            myMonths.Add(new Months { mMonth = "December" });
            month.ItemsSource = myMonths;

            month.SelectedValuePath = "mMonth";
            month.DisplayMemberPath = "mMonth";
            // Defaults to the previous month, the usual month to close, by its English name; in
            // January this selects "December" of the year before.
            month.SelectedValue = DateTime.Now.AddMonths(-1).ToString("MMMM", CultureInfo.InvariantCulture);
        }

        #region "Events"

        //pushing close month data to server
        private async void submit_Click(object sender, RoutedEventArgs e)
        {
            string Monthx = "";
            var culture = CultureInfo.InvariantCulture;
            var Yearx = year.SelectedValue;

            // ParseExact with MMMM reads the name and MM gives the two-digit month, such as 03 for
            // March. Other months have every 0 stripped, turning 03 into 3, while October is kept
            // as 10 because stripping would leave 1; November and December contain no 0.
            if (month.SelectedValue.Equals("October"))
            {
                Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", culture).ToString("MM");
            }
            else
            {
                Monthx = DateTime.ParseExact(month.SelectedValue.ToString(), "MMMM", culture).ToString("MM").Replace("0", "");
            }
            //cannot close current month/present date
            var date = Convert.ToDateTime(Monthx + "-" + Yearx);
            // date is the first day of the chosen month, parsed with the current culture's rules
            // from text such as "3-" followed by the year. currentD is this month's first day
            // built from the MM-yyyy pattern, and Compare above zero refuses only months later
            // than the current one.
            var currentD = Convert.ToDateTime(System.DateTime.Now.ToString("MM-yyyy"));
            if (DateTime.Compare(date, currentD) > 0)
            {
                msgDisplayE("Selected Date is not allowed");
            }
            else
            {
                // Dialogs are shown on the application's main window, which must be a MetroWindow
                // for these calls to work.
                MetroWindow mydialog = (Application.Current.MainWindow as MetroWindow);
                var mySettings = new MetroDialogSettings()
                {
                    AffirmativeButtonText = "OK",
                    ColorScheme = MetroDialogColorScheme.Theme,
                    AnimateShow = true,
                    AnimateHide = true
                };

                // Both checks run before either is tested; the adapter result is tested first, so
                // an unavailable adapter shows its own message regardless of the second check.
                var netStatus = NetworkInterface.GetIsNetworkAvailable();//checks System network adapter for network
                var webStatus = netCheck.IsOnline(); //checks Internet connection 

                if (netStatus == true)
                {
                    if (webStatus == true)
                    {
                        var result = await mydialog.ShowMessageAsync("Alert", $"You are about to close report month for selected date: \n Date: {month.SelectedValue} , {year.SelectedValue} \n Do you wish to proceed?", MessageDialogStyle.AffirmativeAndNegative, mySettings);
                        if (result == MessageDialogResult.Affirmative)//save task
                        {
                            // The progress indicator and disabled button prevent a second
                            // submission while the request runs.
                            sync_progress.Visibility = Visibility.Visible;
                            submit.IsEnabled = false;

                            // push blocks until its request ends or an hour passes, so it runs on
                            // a pool thread and is awaited to keep the window responsive.
                            Task loadTask = Task.Run(() => push(Monthx, Yearx.ToString()));
                            await loadTask;

                            // sync_flag is only set on a success status code once the reply is
                            // read; a timeout, a failed request or an exception in push all leave
                            // it false and end in the retry message.
                            if (sync_flag == true)//if checktask ran successfully give feedback
                            {
                                // The server answers "1" when the request is accepted and "0" when
                                // an earlier month is still open; any other body is treated as an
                                // error.
                                if (read.Equals("1"))
                                {
                                    // msgDisplayE is async void, so the code below runs without
                                    // waiting for the dialog to close.
                                    msgDisplayE("Request submission Successful, Report month will be closed shortly.");
                                }
                                else if (read.Equals("0"))
                                {
                                    msgDisplayE("Sorry, you cannot close month as previous month has not been closed. Please close all previous months before you close current month, Thank You");
                                }
                                else
                                {
                                    msgDisplayE("An Error occurred during request please Contact support.");
                                }
                            
                                // Cleared so the next submission starts from false; read keeps the
                                // old body but is only used once sync_flag is true again.
                                sync_flag = false;

                                sync_progress.Visibility = Visibility.Hidden;
                                submit.IsEnabled = true;
                            }
                            else //if checktask ran unsuccessfully give feedback.
                            {
                                sync_progress.Visibility = Visibility.Hidden;
                                submit.IsEnabled = true;

                                await mydialog.ShowMessageAsync("Sync Status", $"Please try again later, Server may be temporarily unavailable at the moment",MessageDialogStyle.Affirmative, mySettings);
                            }

                            sync_progress.Visibility = Visibility.Hidden;
                        }
                        else//default
                        {
                            // Reached when the user answers No; nothing is sent.
                            sync_progress.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        await mydialog.ShowMessageAsync("Sync Status", $"Internet is connected but not accessible kindly check your connection!", MessageDialogStyle.Affirmative, mySettings);
                    }
                }
                else
                {
                    await mydialog.ShowMessageAsync("Sync Status", $"Kindly connect to a working network Interface and try again!", MessageDialogStyle.Affirmative, mySettings);             
                }
            }
        }

        //push to server
        private void push(string Monthx, string Yearx)
        {
            var user = helper.GetUserid();
            var facility = helper.GetFacility();

            // DATE uses the month number built in submit_Click, then a dash and the year, such as
            // "10-" plus the year for October.
            CloseModel closeModel = new CloseModel()
            {
                USERID = user,
                FACILITY = facility,  // closing facility
                TYPE = "Family Planning",                          
                DATE = Monthx + "-" + Yearx//Who To close                                        
            };
            //convert to json for transitfrom obj
            string JSONresult = JsonConvert.SerializeObject(closeModel);

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Clear();
                // The address is the configured base plus a fixed path with a bare CData query
                // key; the JSON travels in the body, not the query.
                string Base_Url = Properties.Settings.Default.CloseMonthBaseUrl + @"/HMISAPI2_D/api/default/ServiceCloseMonthRequest" + @"?CData";
                try
                {
                    Task loadTask = Task.Run(async () =>
                    {
                        // Timeout is set before the client's first request, as HttpClient
                        // requires, and the one-hour limit matches the wait below.
                        client.Timeout = TimeSpan.FromMinutes(60);//setting  and extending the http client timespan

                        // StringContent without a media type labels the JSON as plain text in
                        // UTF-8.
                        var content = new StringContent(JSONresult);
                        using (HttpResponseMessage reply = await client.PostAsync(Base_Url, content))
                        {
                            // A non-success status leaves sync_flag false and read unchanged,
                            // which submit_Click reports with the retry message.
                            if (reply.IsSuccessStatusCode == true)
                            {
                                read = await reply.Content.ReadAsStringAsync();
                                sync_flag = true;
                            }
                        }
                    });

                    TimeSpan ts = TimeSpan.FromMilliseconds(3600000);//1hour
                    // Wait returns false after an hour without throwing, leaving sync_flag false;
                    // an exception inside the task is rethrown by Wait as an AggregateException
                    // and dropped by the empty catch.
                    loadTask.Wait(ts);//waiting for done task and extending http timespan 
                    
                }
                catch (Exception)
                {
                    
                }
            }
        }

        #endregion

        #region 'Method Helper'
        //direct method helper for message display
        private async void msgDisplayE(string msg)
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };
            // Callers cannot await this async void method, so they continue without waiting for
            // the user to close the dialog.
            await ((MetroWindow)Application.Current.MainWindow).ShowMessageAsync("Alert !", msg,
                    MessageDialogStyle.Affirmative, mySettings);
        }

        //a global helper method for message display purposes
        private async Task<bool> msgDisplay(string msg, int msid)//takes in main form msg display as well as bool    
        {
            var mySettings = new MetroDialogSettings()
            {
                AffirmativeButtonText = "OK",
                ColorScheme = MetroDialogColorScheme.Theme,
                AnimateShow = true,
                AnimateHide = true
            };

            // msid 1 shows an OK-only alert and 2 asks for confirmation; any other value shows
            // nothing and just returns confirmFlag.
            switch (msid)
            {
                case 1:
                    await ((MetroWindow)Application.Current.MainWindow).ShowMessageAsync("Alert !", msg,
                        MessageDialogStyle.Affirmative, mySettings);
                    break;
                case 2:
                    var result = await ((MetroWindow)Application.Current.MainWindow).ShowMessageAsync
                        ("Alert", msg, MessageDialogStyle.AffirmativeAndNegative, mySettings);
                    if (result == MessageDialogResult.Affirmative)
                    {
                        confirmFlag = true;
                    }
                    break;
            }
            // Returns the shared field rather than this call's own answer, so a No after an
            // earlier Yes still returns true.
            return confirmFlag;
        }
        #endregion

    }
}
