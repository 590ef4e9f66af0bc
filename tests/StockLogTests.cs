/*
 * Saves stock movements after signing in and caching two commodities, by filling the static
 * Stock_Data page fields and calling Stock_data_insert. It then checks the stored StockLog row,
 * the Manage Log grid with readable names, the sync payload with raw codes, and deletion by id and
 * in full.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using zalvovik.Classes;
using zalvovik.Model;
using Stock = zalvovik.Model.FP_DataModel.Stock_Data;

namespace zalvovik.Tests
{
    /// <summary>Jobs 4 (a stock movement saved), 5 (its sync payload) and 6 (Manage Log).</summary>
    public class StockLogTests : DatabaseTest
    {
        static SqliteHelper SignedInWithStock()
        {
            // Signing in is needed here: the stored row's facility_id and the payload's Facility
            // and FacilityCode match the signed-in provider 101 and its facility 2001, not any
            // page field.
            var helper = SignedInAs("101", Provider("101", "2001"));
            helper.Insert_StockDB(new List<FP_DataModel.Stock_Cache>
            {
                new FP_DataModel.Stock_Cache { pkid = "1", vcname = "Microgynon" },
                new FP_DataModel.Stock_Cache { pkid = "2", vcname = "Male Condom" }
            });
            return helper;
        }

        static string SaveMovement(SqliteHelper helper, string commodity, string type, string source)
        {
            Stock.Page1_selectedCommodity = commodity;
            Stock.Page2_radioSelection = type;
            Stock.Page3_Quantity = "40";
            Stock.Page3_selectedOption = source;
            Stock.Page3_StockDate = "2026-12-02";
            return helper.Stock_data_insert();
        }

        [Fact]
        public void Movement_is_stored_and_shown_by_commodity_name_and_source()
        {
            var helper = SignedInWithStock();
            Assert.Equal("1", SaveMovement(helper, "2", "StockUpdate", "ghsstock"));
            SaveMovement(helper, "1", "Issued", "other");

            var row = Rows("select * from StockLog order by id").First();
            // facility_id holds the signed-in user's id "101", not the facility code "2001".
            Assert.Equal("101", row["facility_id"]);
            Assert.Equal("2", row["IdCommodity"]);

            var grid = helper.GetAllStockData_Grid();
            // The grid shows commodity names looked up by IdCommodity, "StockUpdate" as
            // "Received", and the sources "ghsstock" and "other" as "TALBEVIO STOCK" and "NON
            // TALBEVIO STOCK".
            Assert.Equal(new[] { "Male Condom", "Microgynon" }, grid.Select(g => g.Commodity));
            Assert.Equal(new[] { "Received", "Issued" }, grid.Select(g => g.TransType));
            Assert.Equal(new[] { "TALBEVIO STOCK", "NON TALBEVIO STOCK" }, grid.Select(g => g.ReceivedFrom));

            var sent = helper.GetAllStockData()[0];
            // The sync payload keeps the raw codes: commodity "2", type "StockUpdate" and source
            // "ghsstock".
            Assert.Equal(new[] { "2", "StockUpdate", "40", "ghsstock", "2026-12-02", "101", "2001" },
                new[] { sent.Commodity, sent.TransType, sent.Quantity, sent.ReceivedFrom, sent.Date, sent.Facility, sent.FacilityCode });
        }

        [Fact]
        public void Manage_log_deletes_only_the_checked_stock_row_and_sync_empties_the_table()
        {
            var helper = SignedInWithStock();
            SaveMovement(helper, "1", "StockUpdate", "ghsstock");
            SaveMovement(helper, "2", "StockUpdate", "ghsstock");

            // Grid row 0 is the first movement saved, Microgynon (commodity 1), so only Male
            // Condom should remain.
            helper.Delete_Stocklog_byID(helper.GetAllStockData_Grid()[0].ID);
            Assert.Equal(new[] { "Male Condom" }, helper.GetAllStockData_Grid().Select(g => g.Commodity));
            // count("FP_Stock") counts StockLog rows and returns the number as text.
            Assert.Equal("1", helper.count("FP_Stock"));

            // Delete_Stocklog takes no id and leaves the table empty.
            helper.Delete_Stocklog();
            Assert.Equal("0", helper.count("FP_Stock"));
        }
    }
}
