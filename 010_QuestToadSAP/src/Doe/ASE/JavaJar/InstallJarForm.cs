/*
 * Builds the SQL script that installs a Java jar into a chosen database. GetScript first checks
 * the jar path and name fields. If either is empty, it returns error entries and a notice instead
 * of SQL. Otherwise it emits a batched statement that switches to the database shown in the combo,
 * followed by the jar install for the given name and path.
 */
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.JavaJar
{
    public sealed partial class InstallJarForm : SybaseBaseDoeForm
    {
        public InstallJarForm()
        {
            this.InitializeComponent();
            base.DatabaseType = Global.GetString("Java Jar");
        }

        /// <summary>
        /// Each empty field adds its own error tied to the general page and that field, so both
        /// problems can be reported together.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.tePath.Text))
            {
                ScriptError item = new ScriptError(Global.GetString("Missing file path"), Global.GetString("Please provide the path to the Jar file"), this.doeGeneral, this.tePath, null);
                script.Errors.Add(item);
            }

            if (string.IsNullOrEmpty(this.teName.Text))
            {
                ScriptError item = new ScriptError(Global.GetString("Missing name"), Global.GetString("Please provide a name for the Jar file"), this.doeGeneral, this.teName, null);
                script.Errors.Add(item);
            }
        }

        protected override void Initialize()
        {
            // The database list is built from the current connection, then the parser's schema is
            // preselected by name.
            this.dbCombo.Trl = new DatabaseListTrl(base.Connection);
            this.dbCombo.SelectItemByName(this.Trl.Parser.Schema);
        }

        public override ScriptInfo GetScript()
        {
            var info = new ScriptInfo();
            CheckForErrors(info);

            NotificationInfo item = new NotificationInfo(ObjectActivity.None, this.Trl);

            //Declaration Errors
            if (info.Errors.Count > 0)
            {
                // When any error exists, the notification holds only this notice and no SQL.
                item.Append(Global.GetString("-- Errors encountered generating script"));
                item.Append("\n");
                item.Append(Global.GetString("-- Select items in the error list to the left"));
                info.NotificationInfo.Add(item);

                return info;
            }

            var builder = new AseSqlBuilder(base.Connection)
            {
                Batch = true
            };

            // The database name comes from the combo's text, not from a selected item.
            builder.Use(this.dbCombo.Text).InstallJavaJar(teName.Text, tePath.Text);
            item.Append(builder.ToString());
            info.NotificationInfo.Add(item);

            return info;
        }

    }
}
