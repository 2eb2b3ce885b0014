/*
 * Tests the migration wizard's options dialog from three sides: settings written through
 * PropertySettings into a root manager's PL settings change the generated sync script, the
 * AdvanceOptions panel's OK copies its grid rows back into its settings, and the panel's vertical
 * grid shows readable captions and values. Both panel tests host the panel on a shown Form and
 * link it to parameters whose source server comes from a one-table DDL script. They then load
 * settings and call LoadUISettings, in that order, before inspecting anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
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
            // The source table has a CITY column that the target lacks, and a shorter NAME, so the
            // table is recreated; the callback stores the dialog's choices in the root manager's
            // PL settings before the compare runs.
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50) NOT NULL, CITY VARCHAR(30));",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(80) NOT NULL);", r =>
                {
                    var settings = new PropertySettings();
                    settings.CommonPL.UseDataPreservation = true;
                    settings.CommonPL.AlwaysGenerateDmlComands = true;
                    settings.CommonPL.Save(r.PLSettings);
                });
            string script = rm.ScriptGenerate(true, null).Text;

            // The expected export lists only ID and NAME, the columns both sides share, not CITY.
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
            // The stored value is true; after LoadUISettings the rows show true even once the
            // settings object is set to false.
            var pl = new CNSPLSettings();
            pl.SetOption(PlOptionIdx.UseDataPreservation, true);
            using (var form = new Form())
            {
                var panel = new AdvanceOptions { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                // A fresh GUID-named folder under the temp path keeps each run's saved options
                // apart.
                panel.LinkParametres = new CNSParameters { SourceServer = rm.ServerFirst, Options = new CNS2OptionsMigration { UserFolder = Path.Combine(Path.GetTempPath(), "opts-" + Guid.NewGuid().ToString("N")) } };
                panel.OptionsControl.Settings.Load(pl);
                panel.OptionsControl.LoadUISettings();
                // Changing only the settings object, not the rows, lets the assertion show that OK
                // copied the rows' true back over this false.
                panel.OptionsControl.Settings.CommonPL.UseDataPreservation = false;

                // The OK button is looked up by its text among the buttons of the panel's direct
                // FlowLayoutPanel children; Single fails if none or several match.
                var ok = panel.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "OK");
                ok.PerformClick();

                Assert.Equal(DialogResult.OK, panel.DialogResult);
                Assert.True(panel.OptionsControl.Settings.CommonPL.UseDataPreservation);
            }
        }

        /// <summary>
        /// The advanced-options panel reads as words: its rows' captions (from the resources and from the panel's
        /// designer resources) and a choice row's value are texts, not resource names.
        /// </summary>
        [Fact]
        public void AdvancedOptionsRows_ReadAsWords()
        {
            var rm = new CNS2RootManager();
            rm.SetServerFirst(CompareCommanderTests.Ddl("CREATE TABLE APP.T1 (ID INTEGER NOT NULL);"));
            using (var form = new Form())
            {
                var panel = new AdvanceOptions { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                panel.LinkParametres = new CNSParameters { SourceServer = rm.ServerFirst, Options = new CNS2OptionsMigration { UserFolder = Path.Combine(Path.GetTempPath(), "opts-" + Guid.NewGuid().ToString("N")) } };
                panel.OptionsControl.Settings.Load(new CNSPLSettings());
                panel.OptionsControl.LoadUISettings();

                // Declared null first so the lambda can call itself: C# requires the variable to
                // be assigned before the lambda body refers to it.
                Func<Control, IEnumerable<Control>> all = null;
                all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(all));
                Func<BaseRow, IEnumerable<BaseRow>> rows = null;
                // Rows can nest under category rows, so each row is flattened together with all
                // its descendants.
                rows = r => new[] { r }.Concat(r.ChildRows.SelectMany(rows));
                var shown = all(panel).OfType<VGridControl>().Single().Rows.SelectMany(rows).ToList();

                Assert.Contains(shown, r => r.Properties.Caption == "Statement delimiter");
                Assert.Contains(shown, r => r.Properties.Caption == "Ignore lock size");
                // Row names start with "er", so a caption beginning with "er" or "Schema_UI_"
                // would be an unresolved resource name.
                Assert.DoesNotContain(shown, r => r.Properties.Caption.StartsWith("er") || r.Properties.Caption.StartsWith("Schema_UI_"));
                Assert.Equal("Do not compare or script", shown.Single(r => r.Name == "erIgnoreRoutineExternalName").Properties.Value);
            }
        }
    }
}
