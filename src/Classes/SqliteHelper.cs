/*
 * Keeps a local SQLite file under the user's local application data folder and wraps every read
 * and write the app makes to it: login state, downloaded Providers, Method and Stock lists, fpLog,
 * StockLog and stiLog entries, and saved email addresses. Create must run first, because it makes
 * the file or migrates an existing one and then issues CREATE TABLE IF NOT EXISTS for each table.
 * Most other methods open the one shared connection m_dbConnection, run parameterised statements
 * and close it again, so they must run one after another and never nest; getEligibility and the
 * migration step build their own connections instead. Inserts read their values from static
 * FP_DataModel, STI_DataModel and Stock_Data state, bind them through ParameterNames and
 * AddParameters, and return the table's new row count from count. Many readers write failures to
 * the App_log file and return an empty or partly filled result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using zalvovik.Model;

namespace zalvovik.Classes
{
    /// <summary>
    /// Each instance builds its own connection object to the same file, so two instances can hold
    /// open connections at once, while the methods of one instance share m_dbConnection and must
    /// run one at a time.
    /// </summary>
    internal class SqliteHelper
    {
        /// <summary>
        /// Log writer used by the catch blocks; Create calls its CreateLogFile before any step that
        /// can log.
        /// </summary>
        readonly App_log app = new App_log();
        /// <summary>
        /// The shared connection. The constructor only builds it; each method that uses it opens
        /// and closes it within the call, and Open on a connection that is already open throws,
        /// which is why helpers that open it themselves must run while it is closed.
        /// </summary>
        SQLiteConnection m_dbConnection;

        /// <summary>
        /// Replaced by a new collection on every get_ProviderList call, so a collection returned
        /// earlier is not changed by later calls.
        /// </summary>
        private ObservableCollection<FP_DataModel.ProviderList> pList;
        /// <summary>
        /// Rebuilt on every get_MethodList call, like pList.
        /// </summary>
        private List<FP_DataModel.MethodList> mList;
        /// <summary>
        /// Scratch SQL text shared by most methods and their local helpers. It can be overwritten
        /// while an outer reader is running (for example getCommodityByID inside the grid loop),
        /// which does not matter because the outer command was already built from the earlier text.
        /// </summary>
        string query;

        /// <summary>
        /// Root folder from Environment.SpecialFolder.LocalApplicationData; the database folder is
        /// placed under it.
        /// </summary>
        string localAppData;
        /// <summary>
        /// Folder that holds the database file; every connection string and file check below joins
        /// it with "\ellerelDB.db".
        /// </summary>
        string userFilePath;

        private ObservableCollection<FP_DataModel.CommodityList> sList;

        /// <summary>
        /// Sets up paths and the connection object only; no file or table is created until Create
        /// runs.
        /// </summary>
        public SqliteHelper()
        {
            localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            userFilePath = Path.Combine(localAppData, @"elleRelData");

            // CreateDirectory is skipped when the folder already exists, so repeated construction
            // leaves the folder and its file alone.
            if (Directory.Exists(userFilePath) == false)
            {
                Directory.CreateDirectory(userFilePath);
            }

            // The file path is the folder followed by a backslash and the file name, giving
            // folder\ellerelDB.db; Read Only=False lets the same connection both read and write.
            m_dbConnection =
                new SQLiteConnection(string.Format("Data Source={0}{1};Version=3;Read Only=False",
                    userFilePath, @"\ellerelDB.db"));
        }

        /// <summary>
        /// Brings the file to the current schema. With no file it creates an empty one and lets the
        /// CREATE TABLE statements build every table with all columns; with an existing file it
        /// first runs alterDb on separate connections and then opens m_dbConnection for the CREATE
        /// TABLE IF NOT EXISTS pass, which only adds tables that are absent.
        /// </summary>
        public void Create()
        {
            // Runs first so that any later step which logs has a log file to write to.
            app.CreateLogFile();

            // Probes for two newer columns. If both selects succeed the file is taken as current
            // and nothing changes; if either throws, for a missing column or a missing table, the
            // catch adds the newer columns one by one.
            void alterDb()
            {
                try
                {

                    // Selecting a column that does not exist makes SQLite fail while preparing the
                    // statement, so ExecuteNonQuery throws and control jumps to the catch; on
                    // success no rows are read.
                    query = "select [AppOrder] from Method;";
                    using (
                        var connection =
                            new SQLiteConnection(string.Format("Data Source={0}{1};Version=3;Read Only=False",
                                userFilePath, @"\ellerelDB.db")))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Runs only if the Method probe passed, so an older Method table alone is
                    // enough to start the migration.
                    query = "select [MaritalStatus] from fpLog;";
                    using (
                        var connection =
                            new SQLiteConnection(string.Format("Data Source={0}{1};Version=3;Read Only=False",
                                userFilePath, @"\ellerelDB.db")))
                    {
                        connection.Open();
                        using (var cmd = new SQLiteCommand(query, connection))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }

                }
                catch (Exception)
                {

                    // A column that is already there, in a file that has some of the newer
                    // columns, is skipped, so the rest are still added.
                    void addColumn(SQLiteCommand cmd)
                    {
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (SQLiteException ex) when (ex.Message.Contains("duplicate column name"))
                        {
                        }
                    }

                    // An ALTER error other than a duplicate column, such as "no such table" for a
                    // file that lacks fpLog, escapes addColumn and is swallowed here, so the
                    // remaining ALTERs and both DELETEs are skipped; the CREATE TABLE pass in
                    // Create then builds the missing tables with all their columns.
                    try
                    {
                        // Trace for a file whose Method table has no AppOrder: the first probe
                        // throws, this ALTER adds the column, and each fpLog or Providers column
                        // that already exists throws "duplicate column name", which addColumn
                        // ignores before it moves on.
                        query = "ALTER TABLE Method ADD COLUMN [AppOrder] int ;";
                        using (
                            var connection =
                                new SQLiteConnection(string.Format("Data Source={0}{1};Version=3;Read Only=False",
                                    userFilePath, @"\ellerelDB.db")))
                        {
                            // One connection serves every ALTER and both DELETEs and is disposed
                            // when the using block ends.
                            connection.Open();
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [MaritalStatus] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [firstName] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [lastName] varchar(200) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [ccCode] varchar(200) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [clientName] varchar(200) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [clientDOB] varchar(200) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }
                            
                            query = "ALTER TABLE fpLog ADD COLUMN [Gender] varchar(200) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [ContactNumber] varchar(200) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }
                            
                            // Providers gains the same two trailing columns that create_ProviderDB
                            // declares, so Insert_ProviderDB's 26-column insert fits both migrated
                            // and new files.
                            query = "ALTER TABLE Providers ADD COLUMN [intNHIAlegible] varchar(2) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }
                            
                            query = "ALTER TABLE fpLog ADD COLUMN [RRID] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE Providers ADD COLUMN [intClosing] varchar(2) ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [CardNumber] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [LastMethod] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [Duration] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [Reason] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            query = "ALTER TABLE fpLog ADD COLUMN [Lastfacility] TEXT ;";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                addColumn(cmd);
                            }

                            // After the columns are added, the stored login row and every fpLog
                            // row are deleted. A migrated file therefore starts with no login, and
                            // checkUserExistence returns false until Insert_loginData runs again.
                            query = "DELETE FROM [login_response];";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                cmd.ExecuteNonQuery();
                            }

                            // Runs without addColumn, so a failure here falls into the empty outer
                            // catch as well.
                            query = "DELETE FROM [fpLog];";
                            using (var cmd = new SQLiteCommand(query, connection))
                            {
                                cmd.ExecuteNonQuery();
                            }


                        }
                    }
                    catch (Exception)
                    {

                    }

                 
                }
                
            }

            // This and the other create_ helpers run on m_dbConnection and need it open; Create
            // opens it just before calling them and closes it after the last one.
            void create_loginDB()
            {
                query = "create TABLE IF NOT EXISTS login_response (result varchar(20), userid int);";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_ProviderDB()
            {
                // Every Providers column is text apart from pkid. intClosing and intNHIAlegible
                // come last, in the same order Insert_ProviderDB binds them.
                query = "create TABLE IF NOT EXISTS Providers (pkid int,vcloginname varchar (50), vcfirstname varchar(50),vclastname varchar(50),vccontactnumber varchar(50), vcemailaddress varchar(50), vcUserType varchar(50), intCadre varchar(50), password varchar(50), intRegion varchar(50),intDistrict varchar(50),intSubDistrict varchar(50), intCommodityAcces varchar(50),intstockAccess varchar(50),intPriceAccess varchar(50),intSetupby varchar(50),intUpdateBy varchar(50),dtSetupDate varchar(50),dtLastUpdatedate varchar(50), intStatus varchar(50),intFacility varchar(50),intloginbefore varchar(50),showname varchar(50),status varchar(50), intClosing varchar(2), intNHIAlegible varchar(2) );";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_MethodDB()
            {
                // AppOrder is the only integer column after pkid; get_MethodList sorts by it.
                query = "create TABLE IF NOT EXISTS Method (pkid int,newpkid varchar (50), updatepkid varchar(50),vccode varchar(50),vcname varchar(50), vcsupplier varchar(50), vcmanufacturer varchar(50), vcDeductable varchar(50), vcType varchar(50) , AppOrder int );";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_StockDB()
            {
                // Same layout as Method but without AppOrder.
                query = "create TABLE IF NOT EXISTS Stock (pkid int,newpkid varchar (50), updatepkid varchar(50),vccode varchar(50),vcname varchar(50), vcsupplier varchar(50), vcmanufacturer varchar(50), vcDeductable varchar(50), vcType varchar(50));";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_StockLog()
            {
                // id is INTEGER PRIMARY KEY, so SQLite assigns it when Stock_data_insert leaves it
                // out; the grid and delete methods use it as the row key.
                query = "create TABLE IF NOT EXISTS StockLog (id INTEGER PRIMARY KEY ASC,IdCommodity varchar (50), TransType varchar(50), Quantity varchar(50),receivedFrm varchar(50), vcDate varchar (50), facility_id varchar);";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_FPlog()
            {
                // In a new file the columns appear in this order; in a migrated file the ALTERs
                // append the newer ones at the end. Readers that fetch by name get the same result
                // in both, while GetAllFpData_Grid's positional read relies on fpOption being the
                // sixth column.
                query = "CREATE TABLE IF NOT EXISTS fpLog(id INTEGER PRIMARY KEY ASC, firstV INTEGER, maleInv INTEGER, age INTEGER, clientID TEXT, fpOption TEXT, fpMethod TEXT, methodValue TEXT, qty INTEGER, nonStock INTEGER, serviceDate TEXT, comments TEXT, username TEXT, facility TEXT,synced INTEGER , RRID TEXT, CardNumber TEXT , ContactNumber TEXT, LastMethod TEXT,  Duration TEXT,  Reason TEXT,  Lastfacility TEXT,clientName TEXT,firstName TEXT,lastName TEXT, clientDOB TEXT, Gender TEXT,ccCode TEXT, MaritalStatus TEXT);";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_Email()
            {
                query = "CREATE TABLE IF NOT EXISTS Email(id INTEGER PRIMARY KEY ASC, Email TEXT);";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            void create_STI_log()
            {
                // synced is the last column and STI_insert fills it with "0"; the other vc columns
                // take the STI_DataModel values in the order STI_insert lists them.
                query = "CREATE TABLE IF NOT EXISTS stiLog (id INTEGER PRIMARY KEY ASC, intProvider INTEGER, intFacility INTEGER,  vcDate TEXT, vcAge INTEGER, vcPatientID TEXT, vcSex TEXT, vcGUV INTEGER,  vcGUNV INTEGER, vcLAP INTEGER, vcHEP INTEGER, vcGON INTEGER, vcGU INTEGER, vcHIV INTEGER, vcSYP INTEGER, vcUD INTEGER, vcVD INTEGER, vcSS INTEGER, vcCC INTEGER, vcCAN INTEGER, vcHER INTEGER,  vcNC INTEGER, vcPT INTEGER, vcTR INTEGER, vcOTHER_SERVICE INTEGER, vcOTHER_NAME TEXT, vcREMARKS TEXT,synced INTEGER )";
                using (var cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            // A missing file needs no migration because every table will be created with its full
            // column list. alterDb runs before m_dbConnection is opened and only uses connections
            // of its own.
            if (!File.Exists(String.Format(@"{0}{1}", userFilePath, @"\ellerelDB.db")))
            {
                SQLiteConnection.CreateFile(String.Format(@"{0}{1}", userFilePath, @"\ellerelDB.db"));
            }
            else
            {
                alterDb();
            }
            // The tables have no foreign keys, so the order of the creation calls has no effect.
            m_dbConnection.Open();
            create_loginDB();
            create_ProviderDB();
            create_MethodDB();
            create_StockDB();
            create_FPlog();
            create_StockLog();
            create_STI_log();
            create_Email();
            m_dbConnection.Close();
        }

        /// <summary>
        /// Uses a connection of its own, so it works whether or not m_dbConnection is open. With
        /// limit 1 it returns intNHIAlegible from the first Providers row; an empty table, a
        /// missing column or any other error gives "".
        /// </summary>
        public string getEligibility()
        {
            string ret = "";

            try
            {
                query = "select [intNHIAlegible] from Providers  limit 1;";
                using (
                    var connection =
                        new SQLiteConnection(string.Format("Data Source={0}{1};Version=3;Read Only=False",
                            userFilePath, @"\ellerelDB.db")))
                {
                    connection.Open();
                    using (var cmd = new SQLiteCommand(query, connection))
                    {
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                ret = reader["intNHIAlegible"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
            return ret;
        }

        //Insert each Login response
        public void Insert_loginData()
        {
            // Read before clear_oldData so the value bound below is the one held in FP_DataModel
            // when the call starts.
            string userid = FP_DataModel.Userid;

            // clear_oldData opens and closes m_dbConnection itself, so it must run while the
            // connection is still closed; calling it after Open would throw. Afterwards
            // login_response holds only the row inserted here.
            clear_oldData();
            m_dbConnection.Open();
            using (
                SQLiteCommand cmd =
                    new SQLiteCommand(
                        "INSERT INTO login_response (result, userid)VALUES(@result,@userid);", m_dbConnection))
            {
                // Both values are bound as text; the userid column has integer affinity, so
                // numeric text such as "42" is stored as the integer 42, which the pkid join in
                // GetUserid depends on.
                cmd.Parameters.AddWithValue("@result", Convert.ToString(FP_DataModel.Result));
                cmd.Parameters.AddWithValue("@userid", Convert.ToString(userid));
                cmd.ExecuteNonQuery();
            }
            m_dbConnection.Close();
        }

        /// <summary>
        /// Returns whether a login row says so. With no rows the default "false" is parsed; with
        /// several rows the last one read wins.
        /// </summary>
        public bool checkUserExistence()
        {
            m_dbConnection.Open();

            query = @"Select [result] from login_response;";
            string result = "false";

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            // GetString expects text in result, which is what Insert_loginData
                            // stores.
                            result = read.GetString(0);
                        }
                    }
                }

            }catch(Exception ex)
            {
                // After logging, the method still parses whatever result held before the error.
                app.MyLogFile(DateTime.Now.ToString(), "  (CheckUserExistence())=>  " + ex.Message);

                m_dbConnection.Close();
                
            }
            m_dbConnection.Close();
            // Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException
            // on any other text.
            return Convert.ToBoolean(result);
        }

        //Insert each Download of Provider Response
        public void Insert_ProviderDB(List<FP_DataModel.Provider_Cache> provider_response)
        {
            // This local clear_oldData shadows the public one and runs on the already open
            // connection; the public one would try to open it a second time.
            void clear_oldData()
            {
                using (SQLiteCommand cmd = new SQLiteCommand("Delete from Providers", m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            try
            {
                m_dbConnection.Open();
                clear_oldData();
                // Iterates a copy of the list. Each provider is its own INSERT with no enclosing
                // transaction, so if one fails the catch logs it and the rows already inserted
                // stay, while the old rows are gone.
                foreach (var p in provider_response.ToList())
                {
                    // The position of each value must match the column list in the INSERT below:
                    // 26 values, with intCloseAccess bound to intClosing.
                    var val = new List<object>
                    {
                        p.pkid,
                        p.vcloginname,
                        p.vcfirstname,
                        p.vclastname,
                        p.vccontactnumber,
                        p.vcemailaddress,
                        p.vcUserType,
                        p.intCadre,
                        p.password,
                        p.intRegion,
                        p.intDistrict,
                        p.intSubDistrict,
                        p.intCommodityAcces,
                        p.intstockAccess,
                        p.intPriceAccess,
                        p.intSetupby,
                        p.intUpdateBy,
                        p.dtSetupDate,
                        p.dtLastUpdatedate,
                        p.intStatus,
                        p.intFacility,
                        p.intloginbefore,
                        p.showname,
                        p.status,
                        p.intCloseAccess,
                        p.intNHIAlegible
                    };

                    // ParameterNames(26) produces "@p0,@p1,...,@p25", and AddParameters binds the
                    // values under the same names in list order.
                    using (SQLiteCommand cmd = new SQLiteCommand(String.Format(
                                                                     "INSERT INTO Providers (pkid,vcloginname, vcfirstname,vclastname,vccontactnumber, vcemailaddress, vcUserType, intCadre, password, intRegion,intDistrict,intSubDistrict, intCommodityAcces,intstockAccess,intPriceAccess,intSetupby,intUpdateBy,dtSetupDate,dtLastUpdatedate, intStatus,intFacility,intloginbefore,showname,status,intClosing, intNHIAlegible)VALUES({0});",
                                                                     ParameterNames(val.Count)), m_dbConnection))
                    {
                        AddParameters(cmd, val);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (Insert_ProviderDB())=>  " + ex.Message);
            }
            
            m_dbConnection.Close();
        }

        public void Insert_MethodDB(List<FP_DataModel.Method_Cache> method_response)
        {
            // Local delete on the already open connection, so the incoming list replaces the whole
            // Method table.
            void clear_oldData()
            {
                using(SQLiteCommand cmd = new SQLiteCommand(@"Delete from Method;", m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            m_dbConnection.Open();
            clear_oldData();
            foreach (var p in method_response.ToList())
            {
                object name;
                // Two exact vcname values are replaced by fixed display names before storage;
                // every other name is stored unchanged, and the comparison is case-sensitive.
                if (p.vcname == "SAYANAPRESS SELF ADMIN")
                {
                    name = "DMPA- SC (Self-Injection)";
                }
                else if (p.vcname == "SAYANAPRESS PROVIDER ADMIN")
                {
                    name = "DMPA- SC (Service Provider)";
                }
                else
                {
                    name = p.vcname;
                }

                // AppearanceOrder sits ninth to line up with AppOrder in the column list, and
                // vcType tenth, so the order here differs from the CREATE TABLE order.
                var val = new List<object>
                {
                    p.pkid,
                    p.newpkid,
                    p.updatepkid,
                    p.vccode,
                    name,
                    p.vcsupplier,
                    p.vcmanufacturer,
                    p.vcDeductable,
                    p.AppearanceOrder,
                    p.vcType
                };

                using (SQLiteCommand cmd = new SQLiteCommand(String.Format("INSERT INTO Method (pkid,newpkid, updatepkid,vccode,vcname, vcsupplier, vcmanufacturer, vcDeductable, AppOrder,vcType)VALUES({0});", ParameterNames(val.Count)), m_dbConnection))
                {
                    AddParameters(cmd, val);
                    cmd.ExecuteNonQuery();
                }
            }
            m_dbConnection.Close();
        }

        public void Insert_StockDB(List<FP_DataModel.Stock_Cache> stock_response)
        {

            void clear_oldData()
            {
                using (SQLiteCommand cmd = new SQLiteCommand(@"Delete from Stock;", m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            m_dbConnection.Open();
            clear_oldData();
            // The Stock table is emptied and refilled from the list, one INSERT per item; an empty
            // list leaves the table empty.
            foreach (var p in stock_response.ToList())
            {
                var val = new List<object>
                {
                    p.pkid,
                    p.newpkid,
                    p.updatepkid,
                    p.vccode,
                    p.vcname,
                    p.vcsupplier,
                    p.vcmanufacturer,
                    p.vcDeductable,
                    p.vcType
                };

                // Nine values map to nine columns in list order; Stock has no AppOrder column.
                using (SQLiteCommand cmd = new SQLiteCommand(String.Format("INSERT INTO Stock (pkid,newpkid, updatepkid,vccode,vcname, vcsupplier, vcmanufacturer, vcDeductable, vcType)VALUES({0});", ParameterNames(val.Count)), m_dbConnection))
                {
                    AddParameters(cmd, val);
                    cmd.ExecuteNonQuery();
                }
            }
            m_dbConnection.Close();
        }

        

        /// <summary>
        /// Appends one row; Email has no unique constraint, so the same address can be stored more
        /// than once, and SQLite assigns id.
        /// </summary>
        public void InsertEmail(string emailx)
        {
            m_dbConnection.Open();


          
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO Email(Email) VALUES(@email);", m_dbConnection))
                {
                    // Convert.ToString turns a null address into "", which is then stored as an
                    // empty row.
                    cmd.Parameters.AddWithValue("@email", Convert.ToString(emailx));
                    cmd.ExecuteNonQuery();
                }
            

            m_dbConnection.Close();
        }

        /// <summary>
        /// Empties login_response on a connection it opens itself, so it must be called while
        /// m_dbConnection is closed.
        /// </summary>
        public void clear_oldData()
        {
            m_dbConnection.Open();
            using (SQLiteCommand cmd = new SQLiteCommand(@"Delete from login_response;", m_dbConnection))
            {
                cmd.ExecuteNonQuery();
            }
            m_dbConnection.Close();
        }

        /// <summary>
        /// Reads every Providers row in table order. pkid goes into Facility and showname into
        /// Showname; on an error the rows read so far are returned after logging.
        /// </summary>
        public ObservableCollection<FP_DataModel.ProviderList> get_ProviderList()
        {
            this.pList = new ObservableCollection<FP_DataModel.ProviderList>();

            // This local query shadows the field, so the shared field keeps its earlier text.
            string query = @"select pkid,showname from Providers;";
            
            m_dbConnection.Open();

            try
            {
                using (SQLiteCommand command = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ToString turns NULL columns into "", so the list never holds null
                            // strings.
                            string pkid = reader["pkid"].ToString();
                            string showname = reader["showname"].ToString();
                            FP_DataModel.ProviderList pL = new FP_DataModel.ProviderList()
                            {
                                Facility = pkid,
                                Showname = showname
                            };
                            pList.Add(pL);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetProviderlist())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return pList;
        }

        /// <summary>
        /// Same pattern as get_ProviderList over Stock: pkid and vcname become pkid and Showname,
        /// and an error returns the rows read before it.
        /// </summary>
        public ObservableCollection<FP_DataModel.CommodityList> getCommodity()
        {
            this.sList = new ObservableCollection<FP_DataModel.CommodityList>();

            string query = @"select pkid,vcname from Stock;";

            m_dbConnection.Open();

            try
            {
                using (SQLiteCommand command = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string pkid = reader["pkid"].ToString();
                            string vcname = reader["vcname"].ToString();
                            FP_DataModel.CommodityList pL = new FP_DataModel.CommodityList()
                            {
                                pkid = pkid,
                                Showname = vcname
                            };
                            sList.Add(pL);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (getcommodity())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return sList;
        }

        /// <summary>
        /// Chooses method types from Page5_selectedValueText. Worked example: "long" selects
        /// LongTermMethods ordered by AppOrder and no None entry is kept; null selects all five
        /// groups with None appended last under pkid "0".
        /// </summary>
        public List<FP_DataModel.MethodList> get_MethodList()
        {
            this.mList = new List<FP_DataModel.MethodList>();
            
            string query;

            string selectedValueText = FP_DataModel.Daily_log.Page5_selectedValueText;

            switch (selectedValueText)
            {
                case "short":
                    // ORDER BY on a compound select must name a result column, so AppOrder is
                    // selected in both arms; UNION also drops rows that appear in both types.
                    query = @"select pkid,vcname,AppOrder from Method where vcType = 'ShortTermMethods' union select pkid,vcname,AppOrder from Method where vcType = 'ShortTermandEmergencyMethods' order by AppOrder ;";
                    break;
                case "long":
                    // A single select can order by a column it does not return, so AppOrder is
                    // left out of the select list here.
                    query = @"select pkid,vcname from Method where vcType = 'LongTermMethods' order by AppOrder;";
                    break;
                case "natural":
                    query = @"select pkid,vcname from Method where vcType = 'NaturalMethods' order by AppOrder;";
                    break;
                case "emergency":
                    query = @"select pkid,vcname,AppOrder from Method where vcType = 'EmergencyContraception' union select pkid,vcname,AppOrder from Method where vcType = 'ShortTermandEmergencyMethods' order by AppOrder;";
                    break;
                case "permanent":
                    query = @"select pkid,vcname from Method where vcType = 'PermanentMethods' order by AppOrder;";
                    break;
                default:
                    // Reached for null, empty or any unlisted text. UNION ALL keeps duplicates and
                    // there is no ORDER BY, so rows come grouped by the order in which the types
                    // are listed.
                    query = @"select pkid,vcname from Method where vcType = 'ShortTermMethods' union all select pkid,vcname from Method where vcType = 'ShortTermandEmergencyMethods' union all select pkid,vcname from Method where vcType = 'LongTermMethods' union all select pkid,vcname from Method where vcType = 'NaturalMethods' union all select pkid,vcname from Method where vcType = 'PermanentMethods'; ";
                    break;
            }
            // There is no try here: a failing query propagates to the caller, and the connection
            // is not closed on that path.
            m_dbConnection.Open();

            using (SQLiteCommand command = new SQLiteCommand(query, m_dbConnection))
            {
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string pkid = reader["pkid"].ToString();
                        string vcname = reader["vcname"].ToString();
                        // Contains is used, so any stored name holding either marker text is
                        // swapped for its fixed display name.
                        if (vcname.Contains("Nexplanon - Insertion"))
                        {
                            vcname = "Implanon NXT - Insertion";
                        }
                        else if (vcname.Contains("Nexplanon - Removal"))
                        {
                            vcname = "Implanon NXT - Removal";
                        }
                        FP_DataModel.MethodList mL = new FP_DataModel.MethodList()
                        {
                            mPkid = pkid,
                            mVcname = vcname
                        };
                        mList.Add(mL);
                    }
                    // The None entry is always added after the rows and only kept in the case
                    // below.
                    var none = new FP_DataModel.MethodList()
                    {
                        mPkid = "0",
                        mVcname = "None"
                    };
                    mList.Add(none);

                    // When a selection text is set, every entry whose name contains "None" is
                    // removed, including a stored method with that word in its name. So "None"
                    // only survives when the text is null or empty.
                    if (!String.IsNullOrEmpty(FP_DataModel.Daily_log.Page5_selectedValueText))
                    {
                        mList.RemoveAll(r => r.mVcname.Contains("None"));
                    }
                }
            }


            m_dbConnection.Close();
            return mList;
        }
         
        /// <summary>
        /// Builds one sync record per fpLog row. Columns are read by name, so the column order
        /// difference between new and migrated files has no effect, and ToString turns NULLs into
        /// "".
        /// </summary>
        public List<FP_DataModel.syncModel2> GetAllFpData()
        {
            var content = new List<FP_DataModel.syncModel2>();

            query = "SELECT * FROM fpLog;";

            // A read error propagates to the caller; the finally still closes the shared connection.
            try
            {
            using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
            {
                // The command is built before Open, which is allowed; ExecuteReader needs the
                // connection open, and the finally block closes it whether or not the read
                // succeeds.
                m_dbConnection.Open();

                using (SQLiteDataReader read = cmd.ExecuteReader())
                {
                    while (read.Read())
                    {
                        string firstV = read["firstV"].ToString();
                        string maleInv = read["maleInv"].ToString();
                        string age = read["age"].ToString();
                        string clientID = read["clientID"].ToString();
                        string fpOption = read["fpOption"].ToString();
                        string fpMethod = read["fpMethod"].ToString();
                        string methodValue = read["methodValue"].ToString();
                        string qty = read["qty"].ToString();
                        string nonStock = read["nonStock"].ToString();
                        string serviceDate = read["serviceDate"].ToString();
                        string comments = read["comments"].ToString();
                        string username = read["username"].ToString();
                        string facility = read["facility"].ToString();
                        string rrid = read["RRID"].ToString();
                        string cardNumber = read["CardNumber"].ToString();
                        string contactNumber = read["ContactNumber"].ToString();
                        string lastMethod = read["LastMethod"].ToString();
                        string duration = read["Duration"].ToString();
                        string reason = read["Reason"].ToString();
                        string lastfacility = read["Lastfacility"].ToString();
                        string clientName = read["clientName"].ToString();
                        string firstName = read["firstName"].ToString();
                        string lastName = read["lastName"].ToString();
                        string clientDOB = read["clientDOB"].ToString();
                        string gender = read["Gender"].ToString();
                        string ccCode = read["ccCode"].ToString();
                        string maritalstatus = read["MaritalStatus"].ToString();

                        // username is copied to provider, and only firstName and lastName are
                        // trimmed; every other field is passed through as read.
                        var sync = new FP_DataModel.syncModel2()
                        {
                            firstV = firstV,
                            maleInv = maleInv,
                            age = age,
                            maritalstatus = maritalstatus,
                            clientID = clientID,
                            fpOption = fpOption,
                            fpMethod = fpMethod,
                            methodValue = methodValue,
                            qty = qty,
                            nonStock = nonStock,
                            serviceDate = serviceDate,
                            comments = comments,
                            provider = username,
                            facility = facility,
                            RRID = rrid,
                            CardNumber = cardNumber,
                            ContactNumber = contactNumber,
                            LastMethod = lastMethod,
                            Duration = duration,
                            Reason = reason,
                            Lastfacility = lastfacility,
                            clientName = clientName,
                            firstName = firstName.Trim(),
                            lastName = lastName.Trim(),
                            clientDOB = clientDOB,
                            Gender = gender,
                            ccCode = ccCode

                        };

                        content.Add(sync);
                    }
                }
            }
            }
            finally
            {
                m_dbConnection.Close();
            }
            return content;
        }

        /// <summary>
        /// Returns StockLog rows for display with commodity ids turned into names. The local lookup
        /// runs on the same open connection while the outer reader is still active, which SQLite
        /// allows on one connection.
        /// </summary>
        public List<FP_DataModel.SyncStock2> GetAllStockData_Grid()
        {
            // Returns the vcname of the Stock row with this pkid, the last match if several share
            // it, or null when none does.
            string getCommodityByID(string id)
            {
                string res = null;
                query = "select vcname from Stock where pkid = @pkid;";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    // The id is bound as text; SQLite applies numeric affinity when comparing it
                    // with the pkid column, so "7" matches 7.
                    cmd.Parameters.AddWithValue("@pkid", id);
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            res = read.GetString(0);
                        }
                    }
                }

                return res;
            }

            m_dbConnection.Open();

            var content = new List<FP_DataModel.SyncStock2>();
            
            query = "SELECT * FROM StockLog;";

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            string rowId = read["id"].ToString();
                            string idCommodity = read["IdCommodity"].ToString();
                            string transType = read["TransType"].ToString();
                            string quantity = read["Quantity"].ToString();
                            string receivedFrm = read["receivedFrm"].ToString();
                            string vcDate = read["vcDate"].ToString();
                            string fac = read["facility_id"].ToString();

                            // Trace for a row with TransType "StockUpdate" and receivedFrm
                            // "ghsstock": it shows as "Received" with the first stock label. Any
                            // other TransType passes through unchanged, and any other receivedFrm,
                            // empty included, gets the second label.
                            var sync = new FP_DataModel.SyncStock2()
                            {
                                ID = rowId,
                                Date = vcDate,
                                Commodity = getCommodityByID(idCommodity),
                                Quantity = quantity,
                                TransType = transType == "StockUpdate" ? "Received": transType,
                                ReceivedFrom = receivedFrm == "ghsstock" ? "TALBEVIO STOCK" : "NON TALBEVIO STOCK",
                                Facility = fac
                            };

                            content.Add(sync);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows read before an error are still returned after it is logged.
                app.MyLogFile(DateTime.Now.ToString(), "  (GetAllStockGrid())=>  " + ex.Message);
            }

            m_dbConnection.Close();

            return content;
        }
        /// <summary>
        /// Unlike the grid version, returns StockLog values raw for sync and adds FacilityCode to
        /// each record.
        /// </summary>
        public List<FP_DataModel.SyncStock> GetAllStockData()
        {
            // Reads intFacility of the first Providers row and returns null when Providers is
            // empty. It runs once for every StockLog row, so every record gets the same code.
            string getProviderByID()
            {
                string result = null;
                query = @"select intFacility from Providers LIMIT 1;";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            result = read.GetString(0);
                        }
                    }
                }
                
                return result;
            }
            m_dbConnection.Open();

            var content = new List<FP_DataModel.SyncStock>();

            // Every StockLog row is returned; nothing is filtered by a synced flag.
            query = "SELECT * FROM StockLog";

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            string rowId = read["id"].ToString();
                            string idCommodity = read["IdCommodity"].ToString();
                            string transType = read["TransType"].ToString();
                            string quantity = read["Quantity"].ToString();
                            string receivedFrm = read["receivedFrm"].ToString();
                            string vcDate = read["vcDate"].ToString();
                            string fac = read["facility_id"].ToString();

                            var sync = new FP_DataModel.SyncStock()
                            {
                                ID = rowId,
                                Date = vcDate,
                                Commodity = idCommodity,
                                Quantity = quantity,
                                TransType = transType,
                                ReceivedFrom = receivedFrm,
                                Facility = fac,
                                FacilityCode = getProviderByID()
                            };

                            content.Add(sync);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetAllStockData())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return content;

        }
             
        /// <summary>
        /// A reduced fpLog view for display. It opens the connection before the try, so both the
        /// success and error paths reach the Close below.
        /// </summary>
        public List<FP_DataModel.syncModel> GetAllFpData_Grid()
        {
            m_dbConnection.Open();

            var content = new List<FP_DataModel.syncModel>();

            query = "SELECT * FROM fpLog;";

            try
            {

                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            string rowId = read["id"].ToString();
                            string firstV = read["firstV"].ToString();
                            string maleInv = read["maleInv"].ToString();
                            string age = read["age"].ToString();
                            string clientID = read["clientID"].ToString();
                            // Read by position, not by name: index 5 is fpOption in the table as
                            // created here, after id, firstV, maleInv, age and clientID.
                            object fpOption = read[5];
                            object fpMethod = read["fpMethod"].ToString();
                            string methodValue = read["methodValue"].ToString();
                            string qty = read["qty"].ToString();
                            string nonstock = read["nonStock"].ToString();
                            string serviceDate = read["serviceDate"].ToString();
                            string comments = read["comments"].ToString();
                            string provider = read["username"].ToString();
                            string facility = read["facility"].ToString();

                            // firstV "1" shows as "Yes" and anything else, empty included, as
                            // "No". Only these eight fields are filled; the other values read
                            // above are not copied.
                            var sync = new FP_DataModel.syncModel()
                            {
                                id = rowId,
                                serviceDate = serviceDate,
                                clientID = clientID,
                                age = age,
                                firstV = firstV == "1" ? "Yes" : "No",
                                fpOption = fpOption.ToString(),
                                fpMethod = fpMethod.ToString(),
                                comments = comments

                            };

                            content.Add(sync);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetAllFPDataGrid())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return content;
        }

        /// <summary>
        /// Returns every stored address with its id, which Delete_Email_byID takes to remove one
        /// entry.
        /// </summary>
        public List<FP_DataModel.Email> GetAll_Email()
        {
            m_dbConnection.Open();

            var content = new List<FP_DataModel.Email>();

            

            query = "SELECT * FROM Email;";

            try
            {

                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader read = cmd.ExecuteReader())
                    {
                        while (read.Read())
                        {
                            string rowId = read["id"].ToString();
                            string email = read["Email"].ToString();
                            


                            var sync = new FP_DataModel.Email()
                            {
                                id = rowId,
                                Emailx = email

                            };

                            content.Add(sync);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetAll_Email())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return content;
        }
        /// <summary>
        /// Joins the login row to its Providers row by pkid and returns that pkid. The result is ""
        /// when there is no login row or no provider matches, and the last row read wins if several
        /// do.
        /// </summary>
        public string GetUserid()
        {
            m_dbConnection.Open();

            string result = "";
            query = "select pkid as userid,intfacility as facility from Providers prov join " +
                    "login_response resp on prov.pkid = resp.userid;";

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader res = cmd.ExecuteReader())
                    {
                        while (res.Read())
                        {
                            result = res["USERID"].ToString();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetUserFacilityDetail())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return result;
        }
        /// <summary>
        /// Runs the same join as GetUserid but returns the intFacility value aliased as facility.
        /// </summary>
        public string GetFacility()
        {
            m_dbConnection.Open();

            string result = "";
            query = "select pkid as userid,intfacility as facility from Providers prov join " +
                    "login_response resp on prov.pkid = resp.userid;";

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader res = cmd.ExecuteReader())
                    {
                        while (res.Read())
                        {
                            result = res["FACILITY"].ToString();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetUserFacilityDetail())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return result;
        }
        /// <summary>
        /// Returns intClosing for the logged-in provider, or "" when no login row matches a
        /// provider.
        /// </summary>
        public string GetPermission()
        {
            m_dbConnection.Open();

            string result = "";
            query = "select intClosing from Providers prov join " +
                    "login_response resp on prov.pkid = resp.userid;";

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    using (SQLiteDataReader res = cmd.ExecuteReader())
                    {
                        while (res.Read())
                        {
                            result = res["intClosing"].ToString();
            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (GetPermission())=>  " + ex.Message);
            }
            m_dbConnection.Close();
            return result;
        }

        /// <summary>
        /// Looks up intFacility for a provider pkid. It needs m_dbConnection already open and
        /// neither opens nor closes it, which is why fp_data_insert and STI_insert call it only
        /// after their Open. It returns "" when nothing matches or on an error.
        /// </summary>
        string get_Intprovider(string pkid)
        {
            
            query = "select intFacility from Providers where pkid = @pkid;";
            string res = "";
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.Parameters.AddWithValue("@pkid", pkid);
                    using (SQLiteDataReader read = cmd.ExecuteReader())

                    {
                        while (read.Read())
                        {
                            res = read["intFacility"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The same log tag is written whether the caller is fp_data_insert or STI_insert.
                app.MyLogFile(DateTime.Now.ToString(), "  (fp_DataInsert())=>  " + ex.Message);

            }
            return res;
        }

        /// <summary>
        /// Stores the entry held in FP_DataModel.Daily_log as one fpLog row and returns the table's
        /// new row count as text.
        /// </summary>
        public string fp_data_insert()
        {

            // Must come before the list below, whose get_Intprovider call needs the open
            // connection.
            m_dbConnection.Open();
            // Positions match the 28 columns of the INSERT, from firstV to RRID: the selected
            // provider fills username, its looked-up intFacility fills facility, "0" fills synced
            // and "" fills clientName.
            var val = new List<object>
            {
                FP_DataModel.Daily_log.Page2_radioSelection,
                FP_DataModel.Daily_log.Page3_CheckSelection,
                FP_DataModel.Daily_log.Page3_Age,
                FP_DataModel.Daily_log.Page3_maritalstatus,
                FP_DataModel.Daily_log.Page3_clientID,
                FP_DataModel.Daily_log.Page4_selectedValueText,
                FP_DataModel.Daily_log.Page5_selectedValueText,
                FP_DataModel.Daily_log.Page6_selectedMethod,
                FP_DataModel.Daily_log.Page7_quantity,
                FP_DataModel.Daily_log.Page8_stock,
                FP_DataModel.Daily_log.Page8_date,
                FP_DataModel.Daily_log.Page8_comment,
                FP_DataModel.Daily_log.Page1_selectedProvider,
                get_Intprovider(FP_DataModel.Daily_log.Page1_selectedProvider),
                "0",
                FP_DataModel.Daily_log.Page3_cardNumber,
                FP_DataModel.Daily_log.Page3_ContactNumber,
                FP_DataModel.Daily_log.Page4b_selectedMethod,
                FP_DataModel.Daily_log.Page4c_selectedValueText,
                FP_DataModel.Daily_log.Page4d_selectedvalueText,
                FP_DataModel.Daily_log.Page4e_selectedValueText,
                "",
                FP_DataModel.Daily_log.Page3_firstName,
                FP_DataModel.Daily_log.Page3_LastName,
                FP_DataModel.Daily_log.Page3_DOB,
                FP_DataModel.Daily_log.Page3_Gender,
                FP_DataModel.Daily_log.Page3_ccCode,
                FP_DataModel.Daily_log.Page3_RRID
            };


            // ParameterNames(28) gives "@p0" to "@p27"; AddParameters binds every value as text,
            // turning nulls into "".
            using (
                SQLiteCommand cmd =
                    new SQLiteCommand(
                        String.Format(
                            @"INSERT INTO fpLog(firstV, maleInv, age,MaritalStatus, clientID, fpOption, fpMethod, methodValue, qty, nonStock, serviceDate, comments, username, facility,synced, CardNumber, ContactNumber,LastMethod,Duration,Reason,Lastfacility,clientName,firstName,lastName,clientDOB,Gender,ccCode,RRID) VALUES({0});",
                            ParameterNames(val.Count)), m_dbConnection))
            {
                AddParameters(cmd, val);
                cmd.ExecuteNonQuery();
            }

            // Closed before count, because count opens the same connection itself.
            m_dbConnection.Close();

            return count("FP");
        }

        /// <summary>
        /// Returns the vcloginname of the logged-in provider, or "" when there is no login row or
        /// no Providers row with that pkid.
        /// </summary>
        public string DisplayLoginUser()
        {
            // Runs on the connection opened by the outer try; the last userid read wins.
            string loginID()
            {
                
                query = string.Format("select userid from login_response;");
                string id = "";

                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                    {
                        using (SQLiteDataReader read = cmd.ExecuteReader())
                        {
                            while (read.Read())
                            {
                                id = read["userid"].ToString();
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    app.MyLogFile(DateTime.Now.ToString(), "  (loginID())=>  " + ex.Message);
                }

                return id;
            }

            string names = "";
            try
            {
                m_dbConnection.Open();
                string loginId = loginID();
                // loginID has already finished reading by this point, so the shared query field
                // can be reused for the second lookup.
                query = "select vcloginname from Providers where pkid = @pkid ;";

                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                    {
                        // An empty loginId is bound as "" and matches no pkid, leaving names as
                        // "".
                        cmd.Parameters.AddWithValue("@pkid", loginId);
                        using (SQLiteDataReader read = cmd.ExecuteReader())
                        {
                            while (read.Read())
                            {
                                names = read["vcloginname"].ToString();
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    app.MyLogFile(DateTime.Now.ToString(), "  (DisplayLoginUser())=>  " + ex.Message);
                }
             
            }
            catch (Exception ex)
            {
                app.MyLogFile(DateTime.Now.ToString(), "  (DisplayLoginUser())=>  " + ex.Message);

            }
            // Reached after either catch, so the connection is closed in every case that Open
            // succeeded.
            m_dbConnection.Close();
            return names;
        }

        /// <summary>
        /// Stores the stock entry held in FP_DataModel.Stock_Data as one StockLog row and returns
        /// the table's new row count.
        /// </summary>
        public string Stock_data_insert()
        {

            // Needs the open connection; GetInt32 reads userid as an integer, and an empty
            // login_response gives "".
            string get_userid()

            {
                query = "Select userid from login_response;";
                string userid = "";
                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                    {
                        using (SQLiteDataReader read = cmd.ExecuteReader())
                        {
                            while (read.Read())
                            {
                                userid = Convert.ToString(read.GetInt32(0));

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    app.MyLogFile(DateTime.Now.ToString(), "  (StockDataInsert())=>  " + ex.Message);

                }
                return userid;
            }
            // Opened before the list is built because get_userid runs inside it.
            m_dbConnection.Open();
            // Six values in the column order of the INSERT below; the userid from login_response
            // is what goes into facility_id.
            var val = new List<object>
            {
                FP_DataModel.Stock_Data.Page1_selectedCommodity,
                FP_DataModel.Stock_Data.Page2_radioSelection,
                FP_DataModel.Stock_Data.Page3_Quantity,
                FP_DataModel.Stock_Data.Page3_selectedOption,
                FP_DataModel.Stock_Data.Page3_StockDate,
                get_userid()
            };

            using (SQLiteCommand cmd = new SQLiteCommand(String.Format(@"INSERT INTO StockLog (IdCommodity, TransType, Quantity, receivedFrm, vcDate, facility_id) VALUES({0});", ParameterNames(val.Count)), m_dbConnection))
            {
                AddParameters(cmd, val);
                cmd.ExecuteNonQuery();
            }

            m_dbConnection.Close();
            // count reopens the connection after the Close above.
            return count("FP_Stock");
        }

        //Delete
        public void Delete_fplog_byID(string id)
        {
            // Removes the fpLog row with this id. The id is bound as text and matched against the
            // integer key through SQLite's numeric affinity; an id that matches nothing deletes
            // nothing and raises no error.
            m_dbConnection.Open();
            query = "Delete from fpLog where id = @id;";
            using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
            m_dbConnection.Close();
        }
        public void Delete_Stocklog_byID(string id)
        {
            m_dbConnection.Open();
            query = "Delete from StockLog where id = @id;";
            using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
            m_dbConnection.Close();
        }

        /// <summary>
        /// Empties fpLog. Both branches run the same delete, and the connection is closed at the
        /// end either way, so a caller that had it open finds it closed afterwards.
        /// </summary>
        public void Delete_fplog()
        {
            

            if (m_dbConnection.State == System.Data.ConnectionState.Open)
            {
                query = @"Delete from fpLog;";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                m_dbConnection.Open();
                query = @"Delete from fpLog;";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            m_dbConnection.Close();
        }

        /// <summary>
        /// Removes one Email row by id, matched the same way as in Delete_fplog_byID.
        /// </summary>
        public void Delete_Email_byID(string id)
        {
            m_dbConnection.Open();
            query = "Delete from Email where id = @id;";
            using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
            m_dbConnection.Close();
        }

        /// <summary>
        /// Empties StockLog; it behaves like Delete_fplog, including the Close at the end.
        /// </summary>
        public void Delete_Stocklog()
        {
            if (m_dbConnection.State == System.Data.ConnectionState.Open)
            {
                query = @"Delete from StockLog;";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                m_dbConnection.Open();
                query = @"Delete from StockLog;";
                using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            m_dbConnection.Close();
        }

        /// <summary>
        /// Stores the STI visit held in STI_DataModel. The values are bound positionally, in the
        /// order of the stiLog column list below; "0" fills synced. Returns the new stiLog count.
        /// </summary>
        public string STI_insert()
        {
            // Opened first because get_Intprovider, called while the list is built, needs the
            // connection open.
            m_dbConnection.Open();

            var val = new List<object>
            {
                STI_DataModel.Page1_selectedProvider,
                get_Intprovider(STI_DataModel.Page1_selectedProvider),
                STI_DataModel.Page2_vcDate,
                STI_DataModel.Page2_vcAge,
                STI_DataModel.Page2_vcPatientID,
                STI_DataModel.Page2_vcsex,
                STI_DataModel.Page3_GenitalUlcerVesicular,
                STI_DataModel.Page3_GenitalUlcerNonVesicular,
                STI_DataModel.Page3_LowerAbdominalPain,
                STI_DataModel.Page3_HepatitisB,
                STI_DataModel.Page3_Gonorrhoea,
                STI_DataModel.Page3_GenitalUlcer,
                STI_DataModel.Page3_HIVAIDS,
                STI_DataModel.Page3_Syphilis,
                STI_DataModel.Page3_UrethralDischarge,
                STI_DataModel.Page3_VaginalDischarge,
                STI_DataModel.Page3_ScrotalSwelling,
                STI_DataModel.Page3_CervicalCancer,
                STI_DataModel.Page3_Candidiasis,
                STI_DataModel.Page3_Herpes,
                STI_DataModel.Page3_NeonatalConjuctivis,
                STI_DataModel.Page3_PregnancyTest,
                STI_DataModel.Page3_TestResults,
                STI_DataModel.Page3_vcother_service,
                STI_DataModel.Page3_otherName,
                STI_DataModel.Page3_vcremarks,
                "0"
            };

            // A local string holds the statement, so the shared query field is left unchanged.
            var queryx = string.Format(
                "INSERT INTO stiLog(intProvider, intFacility, vcDate, vcAge, vcPatientID, vcSex, vcGUV, vcGUNV, vcLAP,vcHEP, vcGON, vcGU, vcHIV, vcSYP, vcUD, vcVD, vcSS, vcCC, vcCAN, vcHER, vcNC, vcPT, vcTR, vcOTHER_SERVICE, vcOTHER_NAME, vcREMARKS,synced)VALUES({0});",
                ParameterNames(val.Count));

            using (var cmd = new SQLiteCommand(queryx, m_dbConnection))
            {
                AddParameters(cmd, val);
                cmd.ExecuteNonQuery();
            }

            // Closed before count, because count opens the connection itself.
            m_dbConnection.Close();

            return count("STI");
        }

        /// <summary>
        /// Returns the row count of fpLog, stiLog or StockLog for the keys "FP", "STI" or
        /// "FP_Stock". It opens m_dbConnection itself, so callers must have closed it first.
        /// </summary>
        public string count(string val)
        {
            
            m_dbConnection.Open();
            string count_value = null;

            string query = null;
            switch (val)
            {
                case "FP":
                    query = "Select COUNT(*) from fpLog;";
                    break;
                case "STI":
                    query = "Select COUNT(*) from stiLog;";
                    break;
                case "FP_Stock":
                    query = "Select COUNT(*) from StockLog;";
                    break;
            }
            


            using (SQLiteCommand cmd = new SQLiteCommand(query, m_dbConnection))
            {
                using (SQLiteDataReader read = cmd.ExecuteReader())
                {
                    while (read.Read())
                    {
                        // COUNT(*) always returns exactly one row, so the loop sets the value
                        // once; an empty table gives "0".
                        count_value = Convert.ToString(read.GetInt32(0));
                    }
                }
            }
            m_dbConnection.Close();

            return count_value;
        }

        private static string ParameterNames(int count)
        {
            return string.Join(",", Enumerable.Range(0, count).Select(i => "@p" + i));
        }

        /// <summary>
        /// Binds each value under the name ParameterNames gave its position, so the value list and
        /// the column list must have the same order and length.
        /// </summary>
        private static void AddParameters(SQLiteCommand cmd, IList<object> values)
        {
            for (int i = 0; i < values.Count; i++)
            {
                // Every value is bound as text: Convert.ToString turns null into "", and numbers
                // become their current-culture text; SQLite column affinity then converts numeric
                // text in INTEGER columns.
                cmd.Parameters.AddWithValue("@p" + i, Convert.ToString(values[i]));
            }
        }
    }
}
