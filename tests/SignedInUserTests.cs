/*
 * Checks that the signed-in user's details are read through the login row joined to the providers
 * table, and that clear_oldData removes the login.
 */
using Xunit;

namespace zalvovik.Tests
{
    /// <summary>Who is signed in: the login row joined to the providers; log out clears it.</summary>
    public class SignedInUserTests : DatabaseTest
    {
        [Fact]
        public void Signed_in_user_is_read_through_the_providers()
        {
            // Signed in as 102, so each value must come from that provider's row: facility 2002,
            // closing access "2", NHIA "1" and login name "user102".
            var helper = SignedInAs("102", Provider("101", "2001", "1", "1"), Provider("102", "2002", "2", "1"));

            Assert.True(helper.checkUserExistence());
            Assert.Equal("102", helper.GetUserid());
            Assert.Equal("2002", helper.GetFacility());
            Assert.Equal("2", helper.GetPermission());
            Assert.Equal("user102", helper.DisplayLoginUser());
            Assert.Equal("1", helper.getEligibility());
        }

        [Fact]
        public void Log_out_clears_the_login()
        {
            var helper = SignedInAs("101", Provider("101", "2001"));

            // clear_oldData acts as log out: afterwards the getters return empty strings rather
            // than null.
            helper.clear_oldData();

            Assert.False(helper.checkUserExistence());
            Assert.Equal("", helper.GetUserid());
            Assert.Equal("", helper.DisplayLoginUser());
        }
    }
}
