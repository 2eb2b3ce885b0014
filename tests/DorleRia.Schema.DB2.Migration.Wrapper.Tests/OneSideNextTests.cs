using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorleRia.General.UI;
using DorleRia.Schema.Common.PlInterfaces;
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

        /// <summary>
        /// After a compare, Back to the connections page and another target script: the review page lists the source's
        /// objects again (the source, set again with the target, comes with a filter of its own) and the compare reads
        /// the new pair, a view changed only in the new target being different.
        /// </summary>
        [Fact]
        public void AfterACompare_AnotherTarget_ReviewListsTheSourceAndComparesTheNewPair()
        {
            var host = new CompareEntryTests.ShowingHost();
            Quest.Toad.Util.Global.MainForm = host;
            try
            {
                MigrationFactory.CompareObjects(null, new ITrl[0]);
                string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ddl-" + Guid.NewGuid().ToString("N"))).FullName;
                const string source = "CREATE TABLE T231.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(40) NOT NULL);\nCREATE VIEW T231.V_CUST AS SELECT ID, NAME FROM T231.CUSTOMER;";
                var connect = Find<ConnectToDBPage>(host.Document);
                var wizard = Find<WizardControl>(host.Document);
                var report = Find<MigrationReportCtrl>(host.Document);
                Control next = wizard.Controls.Find("btnNext", true).Single();
                Control back = wizard.Controls.Find("btnBack", true).Single();
                // Each button is pressed once the wizard enables it, as a user would.
                Action<Func<bool>> wait = ready =>
                {
                    for (int i = 0; i < 400 && !ready(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                    Assert.True(ready());
                };
                connect.DualConnect.SourceConnOpts = DdlSide(Path.Combine(dir, "t231.sql"), source);
                connect.DualConnect.TargetConnOpts = DdlSide(Path.Combine(dir, "t231m.sql"), source.Replace("VARCHAR(40)", "VARCHAR(60)"));
                // Review, mapping, then the compare to the results; back three times to the connections.
                for (int i = 0; i < 3; i++) { wait(() => connect.LinkParameters.Connected && next.Enabled); wizard.GoToNextStep(); }
                wait(() => report.Visible && back.Enabled);
                for (int i = 0; i < 3; i++) { wait(() => back.Enabled); ((IButtonControl)back).PerformClick(); }
                Assert.True(connect.Visible);

                var target = connect.LinkParameters.TargetServer;
                connect.DualConnect.TargetConnOpts = DdlSide(Path.Combine(dir, "t231n.sql"), source.Replace("SELECT ID, NAME", "SELECT ID"));
                wait(() => connect.LinkParameters.TargetServer != target && next.Enabled);
                wizard.GoToNextStep();
                wait(() => next.Enabled);
                Assert.Equal(new[] { "CUSTOMER", "T231", "V_CUST" }, Find<MigrationReviewCtrl>(host.Document).DataSource.Select(o => o.KeyObject.Current.ToString()).OrderBy(n => n));
                wizard.GoToNextStep();
                wait(() => next.Enabled);
                wizard.GoToNextStep();
                wait(() => report.Visible && back.Enabled);

                Assert.Equal(CompareStatus.Equal.ToString(), report.Source.Single(r => r.SourceName == "CUSTOMER").Result);
                Assert.Equal(CompareStatus.Different.ToString(), report.Source.Single(r => r.SourceName == "V_CUST").Result);
            }
            finally
            {
                Quest.Toad.Util.Global.MainForm = null;
            }
        }
    }
}
