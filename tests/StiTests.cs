/*
 * Saves one STI visit through the static STI_DataModel page fields and checks every stored column,
 * the facility looked up from the chosen provider, and the STI count.
 */
using Xunit;
using zalvovik.Model;

namespace zalvovik.Tests
{
    public class StiTests : DatabaseTest
    {
        [Fact]
        public void STI_visit_is_stored_with_the_providers_facility()
        {
            var helper = DatabaseWith(Provider("101", "2001"), Provider("102", "2002"));
            STI_DataModel.Page1_selectedProvider = "102";
            STI_DataModel.Page2_vcDate = "2026-12-01";
            STI_DataModel.Page2_vcAge = "25";
            STI_DataModel.Page2_vcPatientID = "P-7";
            STI_DataModel.Page2_vcsex = "F";
            STI_DataModel.Page3_Syphilis = "1";
            STI_DataModel.Page3_vcremarks = "follow up";

            // The first saved STI visit returns "1".
            Assert.Equal("1", helper.STI_insert());

            var row = Assert.Single(Rows("select * from stiLog"));
            Assert.Equal("102", row["intProvider"]);
            // No facility is set on the page fields, and 2002 comes from provider 102's row.
            Assert.Equal("2002", row["intFacility"]);
            Assert.Equal("2026-12-01", row["vcDate"]);
            Assert.Equal("25", row["vcAge"]);
            Assert.Equal("P-7", row["vcPatientID"]);
            Assert.Equal("F", row["vcSex"]);
            Assert.Equal("1", row["vcSYP"]);
            // vcHIV is not set in this test and is stored as 0.
            Assert.Equal("0", row["vcHIV"]);
            Assert.Equal("follow up", row["vcREMARKS"]);
            Assert.Equal("0", row["synced"]);
            Assert.Equal("1", helper.count("STI"));
        }
    }
}
