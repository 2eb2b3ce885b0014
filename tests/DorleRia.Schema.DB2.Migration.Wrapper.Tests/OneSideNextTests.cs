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
                File.WriteAllText(path, "CREATE TABLE APP.T1 (ID INTEGER NOT NULL);");
                var source = new Quest.Toad.DB2.DB2ConnectMediator();
                source.ExtraParameters["isDDL"] = "Yes";
                source.ExtraParameters["DDLProvider"] = "DB2";
                source.ExtraParameters["DDLFiles"] = path + ";";
                Find<ConnectToDBPage>(host.Document).DualConnect.SourceConnOpts = source;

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
    }
}
