/*
 * Caches seven methods across five types, then checks which of them get_MethodList offers for each
 * wizard category, in what order, and under what display names.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using zalvovik.Classes;
using zalvovik.Model;

namespace zalvovik.Tests
{
    /// <summary>The methods the wizard offers for the chosen category.</summary>
    public class MethodListTests : DatabaseTest
    {
        static FP_DataModel.Method_Cache Method(string pkid, string name, string type, string order) =>
            new FP_DataModel.Method_Cache { pkid = pkid, vcname = name, vcType = type, AppearanceOrder = order };

        static string[] Names(SqliteHelper helper, string category)
        {
            // get_MethodList takes no argument, so the category is passed through the static
            // Page5_selectedValueText field.
            FP_DataModel.Daily_log.Page5_selectedValueText = category;
            return helper.get_MethodList().Select(m => m.mPkid + " " + m.mVcname).ToArray();
        }

        [Fact]
        public void Methods_are_listed_by_category_in_appearance_order()
        {
            var helper = CreatedDatabase();
            helper.Insert_MethodDB(new List<FP_DataModel.Method_Cache>
            {
                Method("3", "Microgynon", "ShortTermMethods", "10"),
                Method("9", "Postinor-2", "ShortTermandEmergencyMethods", "2"),
                Method("5", "Male Condom", "ShortTermMethods", "4"),
                Method("10", "Copper IUD", "EmergencyContraception", "1"),
                Method("32", "Nexplanon - Insertion", "LongTermMethods", "6"),
                Method("33", "Nexplanon - Removal", "LongTermMethods", "5"),
                Method("43", "Vasectomy", "PermanentMethods", "7")
            });

            // "short" covers both ShortTermMethods and ShortTermandEmergencyMethods. The orders 2,
            // 4 and 10 are sorted as numbers: sorted as text, "10" would come first.
            Assert.Equal(new[] { "9 Postinor-2", "5 Male Condom", "3 Microgynon" }, Names(helper, "short"));
            // The order 5 before 6 puts Removal first, and the stored "Nexplanon" names are listed
            // as "Implanon NXT".
            Assert.Equal(new[] { "33 Implanon NXT - Removal", "32 Implanon NXT - Insertion" }, Names(helper, "long"));
            // "emergency" lists EmergencyContraception (order 1) together with
            // ShortTermandEmergencyMethods (order 2).
            Assert.Equal(new[] { "10 Copper IUD", "9 Postinor-2" }, Names(helper, "emergency"));
            Assert.Equal(new[] { "43 Vasectomy" }, Names(helper, "permanent"));

            var all = Names(helper, "");
            // An empty category yields 7 entries, the last being a "0 None" entry that was never
            // inserted.
            Assert.Equal(7, all.Length);
            Assert.Equal("0 None", all.Last());
        }
    }
}
