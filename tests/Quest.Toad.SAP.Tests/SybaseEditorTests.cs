/*
 * Drives the ASE database backup form as the browser opens it, sets its private controls through
 * Field, and checks the dump script that GetScript builds. Field<T> is shared with
 * SybaseObjectsMendTests. It reads a non-public instance field by name and casts it, so a wrong
 * name or type throws instead of returning a default.
 */
using System.Reflection;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.ASE.Database;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.Trl.ASE.Database;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseEditorTests
    {
        internal static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void AseBackupEditor_ScriptsCompressedDumpFromItsFields()
        {
            SybaseSchemeRegistration.Register();
            var med = new SybaseConnectMediator { HostName = "ase1", UserName = "sa" };
            var conn = new SybaseConnection(new SybaseProvider(), med);
            // The version is written into the private _version field as NewConnection does, since
            // the session is never opened.
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("15.7.0"));

            // The editor as the browser opens it on a database node (its designer resources give the combo's levels).
            using (var form = new DatabaseBackupForm())
            {
                form.Connection = conn;
                form.Trl = new DatabaseTrl(conn, "sales", null, "dbo");
                // The path contains a space and double quotes. The script wraps it in double
                // quotes and doubles each inner quote.
                Field<Control>(form, "tePath").Text = "/backups/sales \"q1\".dmp";
                Field<CheckBox>(form, "ceCompression").Checked = true;
                var levels = Field<DevExpress.XtraEditors.ComboBoxEdit>(form, "compressionCombo");
                // Index 10 in the designer-loaded list gives "compression = 100" in the expected
                // script.
                levels.SelectedIndex = 10;

                var script = form.GetScript();
                Assert.Empty(script.Errors);
                Assert.Equal("dump database sales to \"/backups/sales \"\"q1\"\".dmp\"\nwith compression = 100\ngo\n",
                    script.NotificationInfo[0].Sql.Replace("\r\n", "\n"));
            }
        }
    }
}
