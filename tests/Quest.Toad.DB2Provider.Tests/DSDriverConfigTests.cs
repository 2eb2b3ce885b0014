/*
 * Drives the driver-configuration import wizard against a db2dsdriver.cfg written to a fresh temp
 * directory and checks the database entry it reads back. The test builds a ClientInfo whose common
 * data path is that directory, shows the wizard, selects the Databases section in its radio group,
 * advances one page and reads GetResults.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.DB2;
using Quest.Toad.DB2.ProviderCommon;
using Xunit;

namespace DB2ProviderTests
{
    public class DSDriverConfigTests
    {
        [Fact]
        public void ImportWizard_ReadsTheDatabaseEntriesOfDb2dsdriverCfg()
        {
            // A GUID-named folder under the temp path keeps runs from sharing or overwriting one
            // another's files.
            string common = Path.Combine(Path.GetTempPath(), "dsd" + Guid.NewGuid().ToString("N"));
            var client = new ClientInfo("DSD", common, new Version(11, 5), "", "DB2COPY1", DB2InstallationType.DataServerDriverPackage) { CommonDataPath = common };
            // The client composes the Windows path (common\IBM\DB2\<copy>\cfg\db2dsdriver.cfg): here it names one file,
            // which the XML reader opens with '/' for '\'.
            string cfg = string.Format("{0}\\IBM\\DB2\\{1}\\cfg\\{2}", common, "DB2COPY1", "db2dsdriver.cfg");
            Directory.CreateDirectory(Path.Combine(common, "IBM", "DB2", "DB2COPY1", "cfg"));
            foreach (string file in new[] { cfg, cfg.Replace('\\', '/') })
                File.WriteAllText(file, "<configuration><databases><database name=\"SAMPLE\" host=\"db2host\" port=\"50000\">" +
                    "<parameter name=\"UserID\" value=\"db2inst1\"/></database></databases></configuration>");

            using (var wizard = new DB2DSDriverConfigWizard(client, true))
            {
                wizard.Show();
                // the user's choice of section (the designer's values are in the layout resources, not in the repository)
                Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
                // A recursive walk yields a control and all its descendants; all is declared as
                // null first so the lambda can refer to itself.
                all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
                all(wizard).OfType<DevExpress.XtraEditors.RadioGroup>().Single().EditValue = "Databases";
                // Advancing past the section page is what makes the chosen section's entries
                // available to GetResults.
                wizard.Controls.OfType<Quest.Toad.Controls.Wizard.Wizard>().Single().Next();

                // Single fails if the file yields no entry or more than one; host and port, given
                // as separate attributes, come back joined as host:port.
                var entry = wizard.GetResults().Single();
                Assert.Equal("SAMPLE", entry.Name);
                Assert.Equal("db2host:50000", entry.HostAndPort);
                Assert.Equal("db2inst1", entry.UserId);
            }
        }
    }
}
