using System;
using System.IO;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.General.UI;
using Quest.Toad.DB2;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class OpenProjectTests
    {
        /// <summary>A main window that keeps the wizard's document unshown.</summary>
        private class Host : Quest.Toad.Gui.ToadMainForm
        {
            public override void AddDocument(System.Windows.Forms.Form document) { }
        }

        private static string Ddl(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// A saved compare project opened as the compare wrapper opens it (its manage and wizard modes):
        /// the wizard treats it as an opened project and puts its saved sides on the connect page.
        /// </summary>
        [Fact]
        public void CompareWrapperModes_OpenProjectWithItsSavedSides()
        {
            string source = Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(40));");
            var rm = new CNS2RootManager();
            rm.ManageMode = ManageModeInd.Comparison;
            rm.SetServerFirst(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, IsFake = true, DbType = "DB2/LINUXX8664", Path = source });
            rm.SetServerSecond(new ConnectionOptions { ConnectionType = ConnectionTypeInd.DDLFile, IsFake = true, DbType = "DB2/LINUXX8664",
                Path = Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL, NAME VARCHAR(20));") });
            string project = Path.Combine(Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N") + ".db2cprj");
            rm.SaveProject(project, new CNSProjectOptions { NoSnapshots = true, IncludePLSettings = true });
            // The scripts are gone by the time the project is opened, so the wizard stops at its sides (loads nothing).
            File.Delete(source);

            var param = new CNS2Parameters { Options = new CNS2OptionsMigration() };
            param.UsedBy = new WhoUseIt(ApplicationInd.Plugins, ManageModeInd.SyncSchemas, DBTypeInd.DB2);
            var args = new ConnectDlgEventArgs { InstanceEnvironment = new CNS2Instance(null), Parameters = param };
            args.InstanceEnvironment.LinkParameters = param;
            args.Connect1 = (ConnectParams)param.Options.ConnectionList[0];
            args.Connect2 = (ConnectParams)param.Options.ConnectionList[1];
            Quest.Toad.Util.Global.MainForm = new Host();
            try
            {
                // Left open: its background connect finishes on its own.
                var wizard = new MigrationWizardDlg(null, args) { LoadProjectManager = new CNS2RootManager(), MigrationMode = MigrationModeInd.DB2ToSQL };
                wizard.ProjectFile = project;
                wizard.Start();

                var side = (DB2ConnectMediator)wizard.PageConnect.DualConnect.SourceConnOpts;
                Assert.NotNull(side);
                Assert.Equal(source + ";", side.ExtraParameters["DDLFiles"]);
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm = null;
            }
        }
    }
}
