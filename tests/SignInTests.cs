/*
 * Signs in against the local server that ServerTest starts, then checks what Get_login_Request
 * stored or refused.
 */
using System.Linq;
using Xunit;
using zalvovik.Classes;
using zalvovik.Model;

namespace zalvovik.Tests
{
    public class SignInTests : ServerTest
    {
        [Fact]
        public void Valid_user_is_stored_with_providers_methods_and_stock()
        {
            new Connection_Client().Get_login_Request("admin", "admin123");

            // A new helper reads the same file, so these checks see only what the sign-in saved to
            // disk.
            var helper = new SqliteHelper();
            Assert.True(helper.checkUserExistence());
            Assert.Equal("101", helper.GetUserid());
            Assert.Equal(new[] { "Ama Mensah", "Kofi Boateng" }, helper.get_ProviderList().Select(p => p.Showname));
            Assert.Equal("102", helper.get_ProviderList()[1].Facility);
            Assert.Contains("Microgynon", helper.getCommodity().Select(c => c.Showname));

            FP_DataModel.Daily_log.Page5_selectedValueText = "short";
            var methods = helper.get_MethodList().Select(m => m.mVcname).ToList();
            // For "short", both DMPA-SC entries are listed, and no name beginning with SAYANAPRESS
            // is.
            Assert.Contains("DMPA- SC (Service Provider)", methods);
            Assert.Contains("DMPA- SC (Self-Injection)", methods);
            Assert.DoesNotContain(methods, m => m.StartsWith("SAYANAPRESS"));
        }

        [Fact]
        public void Wrong_password_stores_no_login()
        {
            new Connection_Client().Get_login_Request("admin", "wrong");

            Assert.False(FP_DataModel.Result);
            // Refused credentials leave Result false, and even after Create the database holds no
            // signed-in user.
            Assert.False(DatabaseTest.CreatedDatabase().checkUserExistence());
        }
    }
}
