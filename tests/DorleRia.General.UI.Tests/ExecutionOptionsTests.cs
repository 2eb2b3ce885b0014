using DorleRia.Schema.Common.PlInterfaces;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class ExecutionOptionsTests
    {
        /// <summary>
        /// The execution options page shows the options it loads: "run now" off stays off when the page showed it on
        /// before, and the compare details choices are ticked as saved.
        /// </summary>
        [Fact]
        public void LoadOptions_ShowsTheLoadedChoices()
        {
            using (var page = new MigrationExecutionOptionsCtrl())
            {
                page.Init(false);
                page.LoadOptions(new MigrationExecutionOptions { MigrateObjectsNow = true });

                page.LoadOptions(new MigrationExecutionOptions { OpenScriptInEditor = true, GenerateReport = true, AddCompareDetailsToReport = true, IgnoreEqualObjects = true });

                MigrationExecutionOptions shown = page.GetCurrentOptions();
                Assert.False(shown.MigrateObjectsNow);
                Assert.True(shown.OpenScriptInEditor);
                Assert.True(shown.AddCompareDetailsToReport);
                Assert.True(shown.IgnoreEqualObjects);
            }
        }
    }
}
