/*
 * Holds the application's shared data model: static fields for the logged-in user and sync
 * counters, nested classes mirroring the JSON returned by the web API, and small display items for
 * lists. It also has static per-page state for the daily-log and stock entry flows, and plain row
 * classes for sync and storage. The static members are process-wide, so every reader sees the last
 * value any code wrote. login_Response binds the JSON login reply directly to the static Result
 * and Userid, which is how the login code learns the outcome without reading the deserialized
 * list.
 */
using System;

namespace zalvovik.Model
{
    public class FP_DataModel
    {
        /// <summary>
        /// Set from the entered user name before the login request is sent, whether or not the
        /// login succeeds.
        /// </summary>
        public static string username;
        /// <summary>
        /// Written through login_Response when a login reply is deserialized; LoginViewModel copies
        /// it into its validation flag.
        /// </summary>
        public static bool Result ; 
        /// <summary>
        /// Also filled by the login reply; the provider request appends it to its query string.
        /// </summary>
        public static string Userid; 

        public static Int32 sync_count { get; set; }


        public static Int32 Ssync_count { get; set; }
 
 
         
        /// <summary>
        /// Carries no fields of its own: both properties forward to the static members above. Every
        /// instance therefore reads and writes the same two values, and if a reply array held
        /// several objects, the last one deserialized decides the stored result.
        /// </summary>
        public class login_Response
        {
            //{ "result":true,"userid":"55557"}
            public bool result
            {
                get
                {
                    return FP_DataModel.Result;
                }

                set
                {
                    FP_DataModel.Result = value;
                }
            }

            public string userid
            {
                get
                {
                    return FP_DataModel.Userid;
                }

                set
                {
                    FP_DataModel.Userid = value;
                }
            }
        }


        public class User
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }



        //LIST_PROVIDERS
        public class ProviderList
        {
            public string Facility { get; set; }
            public string Showname { get; set; }

            /// <summary>
            /// List controls that show the object without a template display this text, so a
            /// provider appears by its Showname.
            /// </summary>
            public override string ToString()
            {
                return Showname;
            }
        }
        //Pkid,vccommodityname
        public class CommodityList
        {
            /// <summary>
            /// Like every id in these classes this is a string, so values are held as text.
            /// </summary>
            public string pkid { get; set; }

            public string Showname { get; set; }

            public override string ToString()
            {
                return Showname;
            }
        }


        // response
        public class Provider_Cache
        {
            /// <summary>
            /// Every field is a string filled from the LIST_PROVIDERS reply, including flags and
            /// dates. Json.NET matches properties to JSON keys by name without regard to case, so
            /// these names need not match the JSON's casing exactly.
            /// </summary>
            public string pkid { get; set; }
        public string vcloginname { get; set; }
        public string vcfirstname { get; set; }
        public string vclastname { get; set; }
        public string vccontactnumber { get; set; }
        public string vcemailaddress { get; set; }
        public string vcUserType { get; set; }
        public string intCadre { get; set; }
        public string password { get; set; }
        public string intRegion { get; set; }
        public string intDistrict { get; set; }
        public string intSubDistrict { get; set; }
        public string intCommodityAcces { get; set; }
        public string intstockAccess { get; set; }
        public string intPriceAccess { get; set; }
        public string intSetupby { get; set; }
        public string intUpdateBy { get; set; }
        public string dtSetupDate { get; set; }
        public string dtLastUpdatedate { get; set; }
        public string intStatus { get; set; }
        public string intFacility { get; set; }
        public string intloginbefore { get; set; }
        public string showname { get; set; }
        public string status { get; set; }

        public string intCloseAccess { get; set; }

        public string intNHIAlegible { get; set; }
        }


        public class MethodList
        {
            public string mPkid { get; set; }

            public string mVcname { get; set; }

            public string mType { get; set; }

            /// <summary>
            /// Shows the method name when the item is bound to a list without a template.
            /// </summary>
            public override string ToString()
            {
                return mVcname;
            }
        }


        public class Method_Cache
        {
            //pkid, newpkid, updatepkid, vccode, vcname, vcsupplier, vcmanufacturer, vcDeductable, AppearanceOrder, vcType 
            public string pkid { get; set; }
            /// <summary>
            /// Filled from the COMMODITIES reply and passed to the local cache insert as one list.
            /// </summary>
            public string newpkid { get; set; }
            public string updatepkid { get; set; }

            public string vccode { get; set; }
            public string vcname { get; set; }
            public string vcsupplier { get; set; }
            public string vcmanufacturer { get; set; }
            public string vcDeductable { get; set; }

            public string AppearanceOrder { get; set; }
            public string vcType { get; set; }
        }


        public class Stock_Cache
        {
            /// <summary>
            /// Same shape as Method_Cache minus AppearanceOrder; filled from the STOCK_COMMODITIES
            /// reply.
            /// </summary>
            public string pkid { get; set; }
            public string newpkid { get; set; }
            public string updatepkid { get; set; }

            public string vccode { get; set; }
            public string vcname { get; set; }

            public string vcsupplier { get; set; }
            public string vcmanufacturer { get; set; }
            public string vcDeductable { get; set; }

            public string vcType { get; set; }
        }




        /// <summary>
        /// Static properties that hold one daily-log entry while the user steps through numbered
        /// pages. Each page writes its own fields, and each value stays shared across the process
        /// until some code overwrites it.
        /// </summary>
        public class Daily_log
        {
            public static string Page1_selectedProvider { get; set; }
            public static int Page2_radioSelection { get; set; }
            public static int Page3_CheckSelection { get; set; }
            public static string Page3_Age { get; set; }
            public static string Page3_clientID { get; set; }
            /// <summary>
            /// The internal setters let only code in this assembly change these values, while
            /// reading stays public.
            /// </summary>
            public static string Page3_Day { get; internal set; }
            public static string Page3_Month { get; internal set; }
            public static string Page3_Year { get; internal set; }

            public static string Page3_cardNumber { get; set; }
            public static string Page3_maritalstatus { get; set; }
            public static string Page4_selectedValueText { get; set; }
            public static string Page4a_selectedValueText { get; set; }
            public static string Page4b_selectedMethod { get; set; }
            public static string Page4c_selectedValueText { get; set; }
            public static string Page4d_selectedvalueText { get; set; }
            public static string Page4e_selectedValueText { get; set; }

            public static string Page5_selectedValueText { get; set; }
            public static string Page6_selectedMethod { get; set; }
            /// <summary>
            /// Starts at "1", so a quantity exists even if that page never sets one.
            /// </summary>
            public static string Page7_quantity { get; set; } = "1";
            public static string Page8_date { get; set; }
            /// <summary>
            /// Held as an Int32, unlike the text answers around it.
            /// </summary>
            public static Int32 Page8_stock { get; set; }
            public static string Page8_comment { get; set; }

            //Check 1
            public static string Page4d_Check1_selectedvalueText { get; internal set; }

            //Check 2
            public static string Page4d_Check2_selectedvalueText { get; internal set; }

            //Check 3
            public static string Page4d_Check3_selectedvalueText { get; internal set; }

            //Check 4
            public static string Page4d_Check4_selectedvalueText { get; internal set; }

            //Check 5
            public static string Page4d_Check5_selectedvalueText { get; internal set; }

            //Check 6
            public static string Page4d_Check6_selectedvalueText { get; internal set; }

            //Check 7
            public static string Page4d_Check7_selectedvalueText { get; internal set; }

            //Check 8
            public static string Page4d_Check8_selectedvalueText { get; internal set; }

            //Check other
            public static string Page4d_otherText_selectedvalueText { get; internal set; }

            public static string Page3_ContactNumber { get; internal set; }
            public static string Page3_DOB { get; internal set; }
            public static string Page3_Gender { get; internal set; }
            public static string Page3_firstName { get; internal set; }
            public static string Page3_LastName { get; internal set; }
            public static string Page3_ccCode { get; internal set; }
            public static string Page3_RRID { get; set; }
        }



        /// <summary>
        /// Same static, page-by-page pattern as Daily_log, for one stock transaction.
        /// </summary>
        public class Stock_Data
        {
            public static string Page1_selectedCommodity { get; set; }
            public static string Page2_radioSelection { get; set; }
            public static string Page3_Quantity { get; set; }
            public static string Page3_selectedOption { get; set; }
            public static string Page3_StockDate { get; set; }

        }

        //Stor table-mother
        public class syncModel
        {
            /// <summary>
            /// Plain row type with string fields for one service record: date, visit, option,
            /// method, comments, age and client id.
            /// </summary>
            public string id { get; set; }
            public string serviceDate { get; set; }
            public string firstV { get; set; }
            public string fpOption { get; set; }
            public string fpMethod { get; set; }
            public string comments { get; set; }

            public string age { get; set; }
            public string clientID { get; set; }
        }

        //Stor table-RRService
        public class Email
        {
            /// <summary>
            /// Pairs an id with an address string.
            /// </summary>
            public string id { get; set; }
            public string Emailx { get; set; }
        }


        public class syncModel2
        {

            /// <summary>
            /// A wider record than syncModel: the same service fields plus provider, facility,
            /// client identity and previous-method details. The fields with internal setters can be
            /// set only inside this assembly.
            /// </summary>
            public string firstV { get; set; }
            public string maleInv { get; set; }

            public string age { get; set; }
            public string maritalstatus { get; set; }
            public string clientID { get; set; }
            public string fpOption { get; set; }
            public string fpMethod { get; set; }
            public string methodValue { get; set; }
            public string qty { get; set; }
            public string nonStock { get; set; }
            public string serviceDate { get; set; }
            public string comments { get; set; }
            public string provider { get; set; }
            public string facility { get; set; }
            public string RRID { get; set; }
            public string CardNumber { get; set; }
            public string LastMethod { get; set; }
            public string Duration { get; set; }
            public string Reason { get; set; }
            public string Lastfacility { get; set; }
            public string ContactNumber { get; internal set; }
            public string clientName { get; internal set; }
            public string clientDOB { get; internal set; }
            public string Gender { get; internal set; }
            public string firstName { get; internal set; }
            public string lastName { get; internal set; }
            public string ccCode { get; internal set; }
        }


        public class SyncStock
        {

            //ID,Date,Commodity,Quantity,TransType,ReceivedFrom,Facility,FacilityCode 

            public string ID { get; set; }
            /// <summary>
            /// SyncStock2 is identical except that it has no FacilityCode.
            /// </summary>
            public string Date { get; set; }
            public string Commodity { get; set; }
            public string Quantity { get; set; }
            public string TransType { get; set; }
            public string ReceivedFrom { get; set; }
            public string Facility { get; set; }

            public string FacilityCode { get; set; }
        }

        public class SyncStock2
        {

            //ID,Date,Commodity,Quantity,TransType,ReceivedFrom,Facility

            public string ID { get; set; }
            public string Date { get; set; }
            public string Commodity { get; set; }
            public string Quantity { get; set; }
            public string TransType { get; set; }
            public string ReceivedFrom { get; set; }
            public string Facility { get; set; }
        }


    }
}
