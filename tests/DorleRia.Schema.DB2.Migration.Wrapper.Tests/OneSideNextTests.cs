using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorleRia.General.UI;
using DorleRia.Schema.DB2.Migration.Wrapper;
using Quest.Toad.Trl;
using Quest.Windows.UI;
using Xunit;

namespace DorleRia.Schema.DB2.Migration.Wrapper.Tests
{
    public class OneSideNextTests
    {
        private static T Find<T>(Control control) where T : Control
        {
            if (control is T) return (T)control;
            return control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);
        }

        /// <summary>A DB2 side that is a DDL script (what the connect page's "DDL scripts..." picks).</summary>
        private static Quest.Toad.DB2.DB2ConnectMediator DdlSide(string path, string text)
        {
            File.WriteAllText(path, text);
            var side = new Quest.Toad.DB2.DB2ConnectMediator();
            side.ExtraParameters["isDDL"] = "Yes";
            side.ExtraParameters["DDLProvider"] = "DB2";
            side.ExtraParameters["DDLFiles"] = path + ";";
            return side;
        }

        /// <summary>The compare wizard's Next with only the source picked stays on the first page and says so.</summary>
        [Fact]
        public void NextWithOnlyTheSource_StaysAndSaysSo()
        {
            var host = new CompareEntryTests.Host();
            Quest.Toad.Util.Global.MainForm = host;
            try
            {
                MigrationFactory.CompareObjects(null, new ITrl[0]);
                string path = Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N") + ".sql");
                Find<ConnectToDBPage>(host.Document).DualConnect.SourceConnOpts = DdlSide(path, "CREATE TABLE APP.T1 (ID INTEGER NOT NULL);");

                // The refusal is a message box: it is noted and closed as it shows (before, Next failed on the next page).
                bool refused = false;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) { refused = true; f.Close(); } };
                timer.Start();
                Find<WizardControl>(host.Document).GoToNextStep();
                timer.Stop();

                Assert.True(refused);
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm = null;
            }
        }

        /// <summary>
        /// Past the first page with two DDL scripts, the wizard's default file names (its project's, and the report
        /// dialog's, made alike) are the scripts' names joined without their extensions, so the report's save dialog
        /// adds the extension of the type picked.
        /// </summary>
        [Fact]
        public void NextWithTwoScripts_DefaultNamesAreTheScriptNamesJoined()
        {
            var host = new CompareEntryTests.Host();
            Quest.Toad.Util.Global.MainForm = host;
            try
            {
                MigrationFactory.CompareObjects(null, new ITrl[0]);
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N"))).FullName;
                var connect = Find<ConnectToDBPage>(host.Document);
                connect.DualConnect.SourceConnOpts = DdlSide(Path.Combine(dir, "src.sql"), "CREATE TABLE APP.T1 (ID INTEGER NOT NULL);");
                connect.DualConnect.TargetConnOpts = DdlSide(Path.Combine(dir, "tgt.sql"), "CREATE TABLE APP.T1 (ID INTEGER);");
                // The sides' servers are made by the wizard's commands, which report back on the window's thread; the
                // wizard enables Next again once its filter is set up, and only then is it pressed, as a user would.
                var wizard = Find<WizardControl>(host.Document);
                Control next = wizard.Controls.Find("btnNext", true).Single();
                for (int i = 0; i < 400 && !(connect.LinkParameters.Connected && next.Enabled); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                Assert.True(next.Enabled);
                wizard.GoToNextStep();

                Assert.Equal("src_tgt.db2mprj", Path.GetFileName(connect.LinkParameters.ProjectFileName));
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm = null;
            }
        }
    }
}
