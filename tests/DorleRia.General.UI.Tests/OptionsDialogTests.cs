using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorleRia.General.UI.MigrationWizard.Controls;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.DBModel.Tests;
using Xunit;

namespace DorleRia.General.UI.Tests
{
    public class OptionsDialogTests
    {
        /// <summary>
        /// The wizard's options dialog saves "use data preservation" and "always generate data manipulation
        /// commands/utilities" on: the sync script exports a recreated table's rows before the drop and imports them.
        /// </summary>
        [Fact]
        public void DataPreservationFromTheDialog_RecreatedTableExportedAndImported()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50) NOT NULL, CITY VARCHAR(30));",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(80) NOT NULL);", r =>
                {
                    var settings = new PropertySettings();
                    settings.CommonPL.UseDataPreservation = true;
                    settings.CommonPL.AlwaysGenerateDmlComands = true;
                    settings.CommonPL.Save(r.PLSettings);
                });
            string script = rm.ScriptGenerate(true, null).Text;

            Assert.Contains("SELECT ID, NAME FROM \"APP\".\"CUSTOMER\"", script);
            Assert.Contains("INSERT INTO APP.CUSTOMER", script);
        }

        /// <summary>
        /// The advanced-options panel's OK: the values its rows show are taken into its settings (the wizard saves
        /// them on the panel's close) and the panel reports OK.
        /// </summary>
        [Fact]
        public void AdvancedOptionsOk_RowsTakenIntoSettings()
        {
            var rm = new CNS2RootManager();
            rm.SetServerFirst(CompareCommanderTests.Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL);"));
            var pl = new CNSPLSettings();
            pl.SetOption(PlOptionIdx.UseDataPreservation, true);
            using (var form = new Form())
            {
                var panel = new AdvanceOptions { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                panel.LinkParametres = new CNSParameters { SourceServer = rm.ServerFirst, Options = new CNS2OptionsMigration { UserFolder = Path.Combine(Path.GetTempPath(), "opts-" + Guid.NewGuid().ToString("N")) } };
                panel.OptionsControl.Settings.Load(pl);
                panel.OptionsControl.LoadUISettings();
                panel.OptionsControl.Settings.CommonPL.UseDataPreservation = false;

                var ok = panel.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "OK");
                ok.PerformClick();

                Assert.Equal(DialogResult.OK, panel.DialogResult);
                Assert.True(panel.OptionsControl.Settings.CommonPL.UseDataPreservation);
            }
        }
    }
}
