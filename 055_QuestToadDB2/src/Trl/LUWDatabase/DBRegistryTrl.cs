/*
 * Lists DB2 registry variables in a grid, one row per partition and variable. Init builds the
 * shared query, and each constructor points its Sql at it, so Init has to run before any instance
 * is created. When the query finishes, Done renames the columns to display captions and turns
 * coded values into readable text before the base completion runs. Show then binds the translator
 * to a reused or new DBRegistryViewControl.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public sealed class DBRegistryTrl : SqlTrl, ITrlShowExtended, ITrlHelpTopic
    {
        /// <summary>
        /// Shared by every instance and null until Init runs; a constructor called earlier would
        /// copy that null.
        /// </summary>
        private static Sql sqlRegVariables;

        public DBRegistryTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlRegVariables;
        }

        /// <summary>
        /// The CASE turns IS_AGGREGATE into 'N' or 'Y', and its ELSE also covers NULL, so
        /// replaceRowValue only has to handle those two letters. For example, 1 becomes 'Y' and
        /// then "True", and NULL becomes 'N' and then "False".
        /// </summary>
        public static void Init()
        {
            // DB2 v9 SQL statement
            sqlRegVariables = new Sql(typeof(DBRegistryTrl),
            "DBRegistryVariables",
            "DB Registry Variables",
            "SELECT DBPARTITIONNUM, REG_VAR_NAME, REG_VAR_VALUE,\r\n              CASE IS_AGGREGATE\r\n                WHEN 0 THEN 'N'\r\n                WHEN 1 THEN 'Y'\r\n                ELSE 'N'\r\n              END AS IS_AGGREGATE, AGGREGATE_NAME, LEVEL\r\n              FROM SYSIBMADM.REG_VARIABLES\r\n              ORDER BY DBPARTITIONNUM, REG_VAR_NAME\r\n              FOR FETCH ONLY WITH UR",
            "DB2",
            "9.1");
        }

        public override string Name
        {
            get { return GlobalString.RegistryVariables; }
        }

        /// <summary>
        /// The table is adjusted before base.Done so that the base completion works on the renamed
        /// and translated rows.
        /// </summary>
        protected override void Done(object sender, System.EventArgs args)
        {
            SetColumnCaptions(FastTable);
            replaceRowValue(FastTable);
            base.Done(sender, args);
        }

        private void SetColumnCaptions(FastTable table)
        {
            FastUtil.RenameCaption(table, "DBPARTITIONNUM", GlobalString.Partition);
            FastUtil.RenameCaption(table, "REG_VAR_NAME", GlobalString.Variable);
            FastUtil.RenameCaption(table, "REG_VAR_VALUE", DB2Captions.Value);
            FastUtil.RenameCaption(table, "IS_AGGREGATE", DB2Captions.AggregateVariable);
            FastUtil.RenameCaption(table, "AGGREGATE_NAME", DB2Captions.SetByAggregate);
            FastUtil.RenameCaption(table, "LEVEL", DB2Captions.Level);
        }

        private void replaceRowValue(FastTable table)
        {
            // IndexOf gives a negative index for a column the result lacks, and the matching step
            // below is then skipped for every row.
            int IS_AGGREGATE_Index = table.Columns.IndexOf("IS_AGGREGATE");
            int AGGREGATE_NAME_Index = table.Columns.IndexOf("AGGREGATE_NAME");
            int LEVEL_Index = table.Columns.IndexOf("LEVEL");

            foreach (FastRow row in table.Rows)
            {
                if (IS_AGGREGATE_Index >= 0)
                {
                    DBUtil.ReplaceRowValue(row, "IS_AGGREGATE", new string[] { "N", "Y" }, new string[] { "False", "True" });
                }
                if (LEVEL_Index >= 0)
                {
                    // The value and text arrays are paired by position, so 'G' becomes "Global"
                    // and 'E' becomes "Environment".
                    DBUtil.ReplaceRowValue(row, "LEVEL", new string[] { "I", "G", "N", "E" }, new string[] { "Instance", "Global", "Node", "Environment" });
                }
                // Remove DBNull Value
                if (AGGREGATE_NAME_Index >= 0 && row[AGGREGATE_NAME_Index].Equals(System.DBNull.Value))
                {
                    // A database null in AGGREGATE_NAME is replaced with an empty string, so that
                    // column holds only string values.
                    row[AGGREGATE_NAME_Index] = string.Empty;
                }
            }
        }

        public Control Show(Control previous)
        {
            DBRegistryViewControl ctrl = previous as DBRegistryViewControl;
            if (ctrl == null)
            {
                ctrl = new DBRegistryViewControl();
            }
            // These grid settings are applied on every call, so a reused control and a new one end
            // up configured the same way.
            ctrl.Grid.AllowOpenInReportDesigner = false;
            ctrl.Grid.AllowOpenInTableBrowser = false;
            ctrl.Grid.ShowNavigatorPanel = Grid.SettingOverride.On;

            ctrl.Trl = this;
            return ctrl;
        }

        Control ITrlShow.Show()
        {
            // Passing null offers no control for reuse, so this path always builds a fresh
            // DBRegistryViewControl.
            return Show(null);
        }

        public string HelpTopic
        {
            get { return @"14"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
    }
}
