/*
 * Checks the option text that GetRestoreOptions builds for RESTORE DATABASE.
 */
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Restore;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The RESTORE DATABASE command built from the restore options.</summary>
    public class RestoreCmdPropsMendTests
    {
        [Fact]
        public void RedirectSetBackToNo_LeavesOutGenerateScript()
        {
            var options = new RestoreCmdProps { Redirect = NoYesEnum.Yes, GenRedirectScript = NoYesEnum.Yes, RedirectScriptName = "redirect.clp" };
            // Redirect is set back to No while GenRedirectScript and the script name stay set; the
            // text must contain neither REDIRECT nor GENERATE SCRIPT.
            options.Redirect = NoYesEnum.No;

            string command = options.GetRestoreOptions();

            Assert.DoesNotContain("REDIRECT", command);
            Assert.DoesNotContain("GENERATE SCRIPT", command);
        }
    }
}
