/*
 * Checks that Clone copies UseCheckLob and UseImportExport, setting both to true so that the check
 * fails if the copy leaves them false.
 */
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    public class UtilTemplateSettingsMendTests
    {
        [Fact]
        public void Copy_of_a_template_keeps_the_check_lob_and_import_export_steps()
        {
            var settings = new UtilTemplateSettings { UseCheckLob = true, UseImportExport = true };

            var copy = (UtilTemplateSettings)settings.Clone();

            Assert.True(copy.UseCheckLob);
            Assert.True(copy.UseImportExport);
        }
    }
}
