using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class SaveProjectTests
    {
        private static string Loaded(string projectFile)
        {
            var param = new CNS2Parameters { Options = new CNS2OptionsMigration(), ProjectFileName = projectFile };
            param.UsedBy = new WhoUseIt(ApplicationInd.Plugins, ManageModeInd.Comparison, DBTypeInd.DB2);
            var args = new ConnectDlgEventArgs { Parameters = param, Connect1 = new ConnectParams(), Connect2 = new ConnectParams(), Project = new CNS2RootManager().LoadProjectInfo(null) };
            using (var page = new MigrationSaveCtrl { Args = args })
            {
                page.LoadOptions();
                page.GetCurrentOptions();
            }
            return param.ProjectFileName;
        }

        /// <summary>The compare wizard's save page names the project file as a compare project (its own extension).</summary>
        [Fact]
        public void CompareProject_FileTakesTheCompareExtension()
        {
            string folder = Path.GetTempPath();
            Assert.Equal(Path.Combine(folder, "orders.db2cprj"), Loaded(Path.Combine(folder, "orders.prj")));
        }

        /// <summary>A compare project not saved yet (no file name) opens the save page with the name left empty.</summary>
        [Fact]
        public void CompareProjectNotSavedYet_NameLeftEmpty()
        {
            Assert.Equal("", Loaded(""));
        }
    }
}
