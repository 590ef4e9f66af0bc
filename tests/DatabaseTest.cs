using System;
using System.IO;
using Xunit;
using zalvovik.Classes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zalvovik.Tests
{
    /// <summary>
    /// Each test gets its own LocalApplicationData (XDG_DATA_HOME on Linux), so its own database.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        protected readonly string DataHome = Path.Combine(Path.GetTempPath(), "zalvovik-tests", Guid.NewGuid().ToString("N"));

        protected DatabaseTest()
        {
            Directory.CreateDirectory(DataHome);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
        }

        /// <summary>The database file as SqliteHelper names it.</summary>
        protected string DatabaseFile => Path.Combine(DataHome, "elleRelData") + @"\ellerelDB.db";

        internal static SqliteHelper CreatedDatabase()
        {
            var helper = new SqliteHelper();
            helper.Create();
            return helper;
        }

        public void Dispose()
        {
            Directory.Delete(DataHome, true);
        }
    }
}
