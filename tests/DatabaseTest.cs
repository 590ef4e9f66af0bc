/*
 * Gives every test instance a fresh data folder under the temp directory and points XDG_DATA_HOME
 * at it, so each SqliteHelper built in that test uses its own database. It also offers helpers
 * that create, fill or sign in to that database and read any table back as text. Dispose deletes
 * the folder. Parallel runs are turned off for the assembly, because the environment variable and
 * the static FP_DataModel fields are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;
using zalvovik.Classes;
using zalvovik.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zalvovik.Tests
{
    /// <summary>
    /// Each test gets its own LocalApplicationData (XDG_DATA_HOME on Linux), so its own database.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets a distinct
        /// folder under the shared zalvovik-tests folder.
        /// </summary>
        protected readonly string DataHome = Path.Combine(Path.GetTempPath(), "zalvovik-tests", Guid.NewGuid().ToString("N"));

        protected DatabaseTest()
        {
            Directory.CreateDirectory(DataHome);
            // This is set in the constructor, before any test body runs, so every SqliteHelper the
            // test creates sees this test's folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        }

        /// <summary>The database file as SqliteHelper names it.</summary>
        protected string DatabaseFile => Path.Combine(DataHome, "elleRelData") + @"\ellerelDB.db";

        /// <summary>
        /// Static, and takes no path: the file it creates is found only through the XDG_DATA_HOME
        /// value set by the constructor.
        /// </summary>
        internal static SqliteHelper CreatedDatabase()
        {
            var helper = new SqliteHelper();
            helper.Create();
            return helper;
        }

        /// <summary>A database holding the providers, as the sign-in download stores them.</summary>
        internal static SqliteHelper DatabaseWith(params FP_DataModel.Provider_Cache[] providers)
        {
            var helper = CreatedDatabase();
            helper.Insert_ProviderDB(providers.ToList());
            return helper;
        }

        /// <summary>A database holding the providers, signed in as one of them.</summary>
        internal static SqliteHelper SignedInAs(string userId, params FP_DataModel.Provider_Cache[] providers)
        {
            var helper = DatabaseWith(providers);
            // Insert_loginData takes no arguments, so the login it stores is placed first in the
            // static Result and Userid fields.
            FP_DataModel.Result = true;
            FP_DataModel.Userid = userId;
            helper.Insert_loginData();
            return helper;
        }

        /// <summary>
        /// Example: Provider("102", "2002") gives login name "user102", show name "Provider 102",
        /// and closing and NHIA flags of "0" unless they are passed.
        /// </summary>
        internal static FP_DataModel.Provider_Cache Provider(string pkid, string facility, string closing = "0", string nhia = "0") =>
            new FP_DataModel.Provider_Cache { pkid = pkid, intFacility = facility, vcloginname = "user" + pkid, showname = "Provider " + pkid, intCloseAccess = closing, intNHIAlegible = nhia };

        /// <summary>The rows of a query, each as column name to text.</summary>
        protected List<Dictionary<string, string>> Rows(string sql)
        {
            var rows = new List<Dictionary<string, string>>();
            using (var connection = new SQLiteConnection("Data Source=" + DatabaseFile))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, string>();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = Convert.ToString(reader.GetValue(i));
                        rows.Add(row);
                    }
            }
            return rows;
        }

        public void Dispose()
        {
            // The recursive delete also removes the database file.
            Directory.Delete(DataHome, true);
        }
    }
}
