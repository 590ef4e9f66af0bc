/*
 * Saves family-planning visits the way the wizard does: it fills the static Daily_log page fields
 * and calls fp_data_insert. It then checks the stored fpLog row, the sync payload from
 * GetAllFpData, the Manage Log grid, and deletion by id and in full. Because the page fields are
 * static, each SaveVisit overwrites all of them, and a visit takes whatever values are set at the
 * moment it is saved.
 */
using System.Data;
using System.Linq;
using Xunit;
using zalvovik.Classes;
using zalvovik.Model;
using Log = zalvovik.Model.FP_DataModel.Daily_log;

namespace zalvovik.Tests
{
    /// <summary>Jobs 2 and 3 (a visit saved from the wizard), 5 (its sync payload) and 6 (Manage Log).</summary>
    public class FpLogTests : DatabaseTest
    {
        /// <summary>Fills the wizard's fields as its pages do and saves the visit.</summary>
        static string SaveVisit(SqliteHelper helper, string provider, int firstVisit, string clientId)
        {
            Log.Page1_selectedProvider = provider;
            Log.Page2_radioSelection = firstVisit;
            Log.Page3_CheckSelection = 1;
            Log.Page3_Age = "28";
            Log.Page3_maritalstatus = "Married";
            Log.Page3_clientID = clientId;
            Log.Page3_cardNumber = "12345678";
            Log.Page3_ContactNumber = "0240000000";
            // The padded first and last names check that the sync payload comes back trimmed, as "
            // AMA " becomes "AMA".
            Log.Page3_firstName = " AMA ";
            Log.Page3_LastName = "MENSAH  ";
            Log.Page3_DOB = "01-02-1998";
            Log.Page3_Gender = "F";
            Log.Page3_ccCode = "12345";
            Log.Page3_RRID = "07/11";
            Log.Page4_selectedValueText = "New Acceptor";
            // Page4b_selectedMethod is stored as LastMethod ("7"), while Page6_selectedMethod
            // below becomes methodValue ("3").
            Log.Page4b_selectedMethod = "7";
            Log.Page4c_selectedValueText = "6 Month";
            Log.Page4d_selectedvalueText = "Side effects";
            Log.Page4e_selectedValueText = "Same facility";
            Log.Page5_selectedValueText = "short";
            Log.Page6_selectedMethod = "3";
            Log.Page7_quantity = "2";
            Log.Page8_stock = 1;
            Log.Page8_date = "2026-12-01";
            Log.Page8_comment = "ok";
            return helper.fp_data_insert();
        }

        [Fact]
        public void Visit_is_stored_with_the_providers_facility_and_read_back_for_sync()
        {
            // The two providers have different facilities, so the tests can see that a visit's
            // facility is looked up from the chosen provider.
            var helper = DatabaseWith(Provider("101", "2001"), Provider("102", "2002"));

            // The first save returns "1" and the second returns "2".
            Assert.Equal("1", SaveVisit(helper, "102", 1, "C-1"));
            Assert.Equal("2", SaveVisit(helper, "101", 2, "C-2"));

            var row = Rows("select * from fpLog order by id").First();
            Assert.Equal("102", row["username"]);
            // The username column holds the provider's pkid "102", and facility holds that
            // provider's intFacility "2002".
            Assert.Equal("2002", row["facility"]);
            Assert.Equal("Married", row["MaritalStatus"]);
            Assert.Equal("3", row["methodValue"]);
            Assert.Equal("7", row["LastMethod"]);
            // A newly saved visit is stored with synced set to 0.
            Assert.Equal("0", row["synced"]);

            var sent = helper.GetAllFpData();
            Assert.Equal(new[] { "C-1", "C-2" }, sent.Select(s => s.clientID));
            var visit = sent[0];
            // maleInv "1" comes from Page3_CheckSelection, nonStock "1" from Page8_stock, and
            // provider and facility from the first visit's provider 102.
            Assert.Equal(new[] { "1", "1", "28", "Married", "New Acceptor", "short", "3", "2", "1", "2026-12-01", "ok", "102", "2002" },
                new[] { visit.firstV, visit.maleInv, visit.age, visit.maritalstatus, visit.fpOption, visit.fpMethod, visit.methodValue, visit.qty, visit.nonStock, visit.serviceDate, visit.comments, visit.provider, visit.facility });
            // clientName comes back empty even though the first and last names are set.
            Assert.Equal(new[] { "07/11", "12345678", "0240000000", "7", "6 Month", "Side effects", "Same facility", "", "01-02-1998", "F", "12345" },
                new[] { visit.RRID, visit.CardNumber, visit.ContactNumber, visit.LastMethod, visit.Duration, visit.Reason, visit.Lastfacility, visit.clientName, visit.clientDOB, visit.Gender, visit.ccCode });
            Assert.Equal("AMA", visit.firstName);
            Assert.Equal("MENSAH", visit.lastName);
            // The second visit, saved under provider 101, carries facility 2001.
            Assert.Equal("2001", sent[1].facility);
        }

        [Fact]
        public void Manage_log_shows_the_rows_and_deletes_only_the_checked_one()
        {
            var helper = DatabaseWith(Provider("101", "2001"));
            SaveVisit(helper, "101", 1, "C-1");
            SaveVisit(helper, "101", 2, "C-2");

            var grid = helper.GetAllFpData_Grid();
            // The grid shows firstV as text: the first visit's 1 becomes "Yes" and the second's 2
            // becomes "No".
            Assert.Equal(new[] { "Yes", "No" }, grid.Select(g => g.firstV));
            Assert.Equal("New Acceptor", grid[0].fpOption);

            // FP_Grid copies each row into GridData.GridTbl by position, then deletes by DATAID.
            var table = new GridData().GridTbl;
            foreach (var g in grid)
                table.Rows.Add(typeof(FP_DataModel.syncModel).GetProperties().Select(p => p.GetValue(g)).ToArray());
            // The first property, id, lands in the DATAID column, which the delete step later
            // reads.
            Assert.Equal(grid[0].id, table.Rows[0]["DATAID"]);
            Assert.Equal("C-2", table.Rows[1]["clientID"]);

            helper.Delete_fplog_byID(grid[0].id);
            Assert.Equal(new[] { "C-2" }, helper.GetAllFpData_Grid().Select(g => g.clientID));
            // count("FP") returns the remaining row count as text.
            Assert.Equal("1", helper.count("FP"));

            // Delete_fplog takes no id and removes every visit.
            helper.Delete_fplog();
            Assert.Empty(helper.GetAllFpData());
            Assert.Equal("0", helper.count("FP"));
        }
    }
}
