/*
 * Logs a user in against the web API and, on success, fills the local cache through SqliteHelper
 * with providers, commodities and stock items fetched in sequence. Get_login_Request builds the
 * login URL, runs the request on a thread-pool task and blocks up to five minutes for it. The
 * reply is deserialized into login_Response objects whose setters write the shared
 * FP_DataModel.Result and Userid. When Result is true it creates the local tables, stores the
 * login and calls three private fetchers, each repeating one pattern: request, deserialize into
 * its cache type, insert through SqliteHelper, log any exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using zalvovik.Model;
using System.Windows;
using Newtonsoft.Json;

namespace zalvovik.Classes
{
    class Connection_Client
    {
        App_log app = new App_log();
        SqliteHelper mySqliteHelper = new SqliteHelper();

        /// <summary>
        /// Shared by all instances and reused by every request to hold the last raw JSON body read.
        /// </summary>
        static String mycontent;
        static List<FP_DataModel.login_Response> response;

        static List<FP_DataModel.Provider_Cache> provider_response;

        static List<FP_DataModel.Method_Cache> method_response;
        static List<FP_DataModel.Stock_Cache> stock_response;
        public void Get_login_Request(String user, String pass)
        {
            try
            {
                app.CreateLogFile();
                using (HttpClient myClient = new HttpClient())
                {
                    // Both values are percent-encoded and null becomes empty: for user "a b" and
                    // password "x&y" the query ends "un=a%20b&pw=x%26y", so an ampersand inside a
                    // value cannot split the query string.
                    string url = Properties.Settings.Default.ApiBaseUrl + "/HMISAPI2_D/api/json.ashx?" + string.Format("q=LOGIN&un={0}&pw={1}", Uri.EscapeDataString(user ?? ""), Uri.EscapeDataString(pass ?? ""));
                  
                    Task request = Task.Run(async () =>
                     {
                         // The timeout is set inside the task but before GetAsync, because
                         // HttpClient rejects changes to Timeout once it has started a request.
                         myClient.Timeout = new TimeSpan(0, 10, 0);
                   

                         using (HttpResponseMessage reply = await myClient.GetAsync(url))
                         {
                             using (HttpContent content = reply.Content)
                             {

                                 //login
                                 mycontent = await content.ReadAsStringAsync();
                                 // Deserializing runs the login_Response setters, which write
                                 // FP_DataModel.Result and Userid directly; the next line reads
                                 // that shared flag rather than the list.
                                 response = JsonConvert.DeserializeObject<List<FP_DataModel.login_Response>>(mycontent);
                                 if (FP_DataModel.Result == true)
                                 {
                                     // Order matters: the tables are created and the login stored
                                     // before the fetchers run, and Get_Providers needs the Userid
                                     // set during deserialization.
                                     mySqliteHelper.Create();
                                     mySqliteHelper.Insert_loginData();

                                     //Get providers
                                     Get_Providers();

                                     //Get Methods
                                     Get_Methods();

                                     //Get Stock Commodities
                                     Get_Stock_Commodities();


                                 }
                             }
                         };
                     });

                    TimeSpan ts = TimeSpan.FromMilliseconds(300000);//5-minute timeout
                    // Wait returns after five minutes even if the task has not finished; a fault
                    // inside the task is rethrown here as an AggregateException and logged by the
                    // catch below.
                    request.Wait(ts);

                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (getLoginRequest())=>  " + ex.Message);
            }
        }

        private void Get_Providers()
        {
            try
            {
               
                using (HttpClient PClient = new HttpClient())
                {
                    // The provider list is requested for the user id that the login reply stored
                    // in FP_DataModel.Userid.
                    string url = Properties.Settings.Default.ApiBaseUrl + "/HMISAPI2_D/api/json.ashx?" + ("q=LIST_PROVIDERS&id=" + FP_DataModel.Userid);

                    Task request = Task.Run(async () =>
                     {
                         PClient.Timeout = new TimeSpan(0, 10, 0);
                         using (HttpResponseMessage responses = await PClient.GetAsync(url))
                         {
                             using (HttpContent content = responses.Content)
                             {
                                 //provider
                                 mycontent = await content.ReadAsStringAsync();
                                 provider_response = JsonConvert.DeserializeObject<List<FP_DataModel.Provider_Cache>>(mycontent);
                                 // The deserialized list is handed to SqliteHelper as one batch.
                                 mySqliteHelper.Insert_ProviderDB(provider_response);
                             }
                         }
                     });

                    TimeSpan ts = TimeSpan.FromMilliseconds(300000);//5-minute timeout
                    request.Wait(ts);

                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (Getproviders())=>  " + ex.Message);
            }

        }

        //request methods
        private void Get_Methods()
        {
            try
            {
                using (HttpClient MthdClient = new HttpClient())
                {
                    // The COMMODITIES reply is read into Method_Cache rows, which carry an
                    // AppearanceOrder field that Stock_Cache lacks.
                    string url = Properties.Settings.Default.ApiBaseUrl + "/HMISAPI2_D/api/json.ashx?" + "q=COMMODITIES";

                    Task request = Task.Run(async () =>
                    {
                        MthdClient.Timeout = new TimeSpan(0, 10, 0);
                        using (HttpResponseMessage response_m = await MthdClient.GetAsync(url))
                        {
                            using (HttpContent content = response_m.Content)
                            {
                                // Methods
                                mycontent = await content.ReadAsStringAsync();
                                method_response = JsonConvert.DeserializeObject<List<FP_DataModel.Method_Cache>>(mycontent);
                                mySqliteHelper.Insert_MethodDB(method_response);
                            }
                        }
                    });
                    TimeSpan ts = TimeSpan.FromMilliseconds(300000);//5-minute timeout
                    request.Wait(ts);
                }
            }

            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetMethods())=>  " + ex.Message);
            }
        }


        //request stock items
        private void Get_Stock_Commodities()
        {
            try
            {
                using (HttpClient smthdClient = new HttpClient())
                {
                    // Same request pattern as Get_Methods, against the STOCK_COMMODITIES query,
                    // stored through Insert_StockDB.
                    string url = Properties.Settings.Default.ApiBaseUrl + "/HMISAPI2_D/api/json.ashx?" + "q=STOCK_COMMODITIES";

                    Task request = Task.Run(async () =>
                    {
                        smthdClient.Timeout = new TimeSpan(0, 10, 0);
                        using (HttpResponseMessage smethod_response = await smthdClient.GetAsync(url))
                        {
                            using (HttpContent content = smethod_response.Content)
                            {
                                // Stock commodities
                                mycontent = await content.ReadAsStringAsync();
                                stock_response = JsonConvert.DeserializeObject<List<FP_DataModel.Stock_Cache>>(mycontent);
                                mySqliteHelper.Insert_StockDB(stock_response);
                            }
                        }
                    });
                    TimeSpan ts = TimeSpan.FromMilliseconds(300000);//5-minute timeout
                    request.Wait(ts);
                }
            }

            catch (Exception ex)
            {
                // Each fetcher catches its own exceptions, so one failed list does not stop the
                // later fetches in Get_login_Request.
                app.MyLogFile(DateTime.Now.ToString(), "  (GetStockCommodity())=>  " + ex.Message);
            }
        }


    }
}
