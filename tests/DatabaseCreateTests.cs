using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Xunit;
using zalvovik.Classes;

namespace zalvovik.Tests
{
    public class DatabaseCreateTests : DatabaseTest
    {
        List<string> Columns(string table) => Rows("PRAGMA table_info(" + table + ");").Select(r => r["name"]).ToList();

        /// <summary>
        /// Opens its own short-lived connection, so the older schema is on disk before SqliteHelper
        /// opens the file.
        /// </summary>
        void Execute(string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + DatabaseFile))
            {
                connection.Open();
                using (var cmd = new SQLiteCommand(sql, connection))
                    cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void Create_on_a_new_file_makes_every_table()
        {
            CreatedDatabase();

            Assert.True(File.Exists(DatabaseFile));
            foreach (var table in new[] { "login_response", "Providers", "Method", "Stock", "fpLog", "StockLog", "stiLog", "Email" })
                Assert.NotEmpty(Columns(table));
            Assert.Contains("AppOrder", Columns("Method"));
            Assert.Contains("MaritalStatus", Columns("fpLog"));
        }

        /// <summary>
        /// Runs twice: once with a Method table lacking AppOrder, and once with AppOrder already
        /// present, so Create must cope whether or not the column exists.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData(", AppOrder int")]
        public void Create_on_an_older_file_adds_the_newer_columns(string methodColumns)
        {
            new SqliteHelper();
            SQLiteConnection.CreateFile(DatabaseFile);
            // The older file holds a login row ('True', 7), but no Email, Stock or stiLog tables,
            // and fpLog has only four columns.
            Execute("create TABLE login_response (result varchar(20), userid int);" +
                    "create TABLE Providers (pkid int, vcloginname varchar(50), intFacility varchar(50), showname varchar(50));" +
                    "create TABLE Method (pkid int, vcname varchar(50), vcType varchar(50)" + methodColumns + ");" +
                    "CREATE TABLE fpLog(id INTEGER PRIMARY KEY ASC, firstV INTEGER, age INTEGER, clientID TEXT);" +
                    "INSERT INTO login_response VALUES ('True', 7);");

            var helper = CreatedDatabase();

            Assert.Contains("AppOrder", Columns("Method"));
            Assert.Contains("MaritalStatus", Columns("fpLog"));
            Assert.Contains("Lastfacility", Columns("fpLog"));
            // The old login row must not count as a signed-in user once Create has run on the
            // file.
            Assert.False(helper.checkUserExistence());
            // Providers gains the newer intNHIAlegible and intClosing columns, and stiLog, which
            // the older file lacked, is created.
            Assert.Contains("intNHIAlegible", Columns("Providers"));
            Assert.Contains("intClosing", Columns("Providers"));
            Assert.NotEmpty(Columns("stiLog"));
        }
    }
}
