/*
 * Adds two report recipients, lists them in the order they were inserted, then deletes one by the
 * id the list returned.
 */
using System.Linq;
using Xunit;

namespace zalvovik.Tests
{
    /// <summary>Job 7: the list of report recipients.</summary>
    public class EmailListTests : DatabaseTest
    {
        [Fact]
        public void Recipients_are_added_listed_and_deleted_by_id()
        {
            var helper = CreatedDatabase();
            helper.InsertEmail("a@clinic.example");
            helper.InsertEmail("b@clinic.example");

            var list = helper.GetAll_Email();
            Assert.Equal(new[] { "a@clinic.example", "b@clinic.example" }, list.Select(e => e.Emailx));

            // The id comes from the listed row, so deleting the first entry must leave only the
            // second.
            helper.Delete_Email_byID(list[0].id);
            Assert.Equal(new[] { "b@clinic.example" }, helper.GetAll_Email().Select(e => e.Emailx));
        }
    }
}
