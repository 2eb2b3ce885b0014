/*
 * Shows general host, instance and database facts for a DB2 server as a property view grouped into
 * categories. Init sets two shared statics: the query, and a map from each category caption to the
 * result columns it holds. Constructors copy the query and Show hands the map to the view control,
 * so Init must run first. After the query completes, Done gives every column a localized caption
 * and turns the partitionable flag into a localized No or Yes before the base completion runs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public sealed class DBSysInfoTrl : SqlTrl, ITrlShowExtended, ITrlHelpTopic
    {
        #region Private Methods/Fields

        /// <summary>
        /// for displaying the result in categories
        /// <remarks>key: category name; Value: a list of columns of the category</remarks>
        /// </summary>
        private static Dictionary<string, List<string>> categories;

        // DB2 9.1 SQL statement
        private static Sql sqlSysInfo;

        #endregion Private Methods/Fields

        public DBSysInfoTrl(string trl, IConnection conn) 
            : base(trl, conn)
        {
            Sql = sqlSysInfo;
        }

        /// <summary>
        /// The statement comma-joins the system view, the instance view and the SNAP_GET_DB table
        /// function with no join condition, so each result row combines system, instance and
        /// database snapshot values. IS_INST_PARTITIONABLE is cast to character so that it can be
        /// mapped as text later.
        /// </summary>
        public static void Init()
        {
            // DB2 9.1 SQL statement
            sqlSysInfo = new Sql(typeof(DBRegistryTrl),
            "DBSysInfo",
            "DB General System and Instance Information",
            "SELECT OS_NAME, OS_VERSION, OS_RELEASE, HOST_NAME, TOTAL_CPUS, CONFIGURED_CPUS, TOTAL_MEMORY,\r\n                     INST_NAME, CHAR(IS_INST_PARTITIONABLE) as IS_INST_PARTITIONABLE, NUM_DBPARTITIONS, INST_PTR_SIZE, RELEASE_NUM, \r\n                     SERVICE_LEVEL, BLD_LEVEL, PTF, FIXPACK_NUM, DB.LAST_BACKUP\r\n              FROM SYSIBMADM.ENV_SYS_INFO, SYSIBMADM.ENV_INST_INFO, TABLE(SNAP_GET_DB(CAST (NULL AS VARCHAR(128)), -2)) AS DB\r\n              FOR FETCH ONLY WITH UR",
            "DB2",
            "9.1");

            // Column names here must match the query's result names. LAST_BACKUP appears without
            // its qualifier because the result column drops the DB. prefix. The three lists cover
            // all 17 selected columns: 7 host, 9 instance and 1 database.
            categories = new Dictionary<string, List<string>>();
            categories.Add(GlobalString.Host, new List<string>() { 
                "OS_NAME", "OS_VERSION", "OS_RELEASE", "HOST_NAME", "TOTAL_CPUS", 
                "CONFIGURED_CPUS", "TOTAL_MEMORY" 
            });

            categories.Add(GlobalString.Instance, new List<string>() { 
                "INST_NAME", "IS_INST_PARTITIONABLE", "NUM_DBPARTITIONS", "INST_PTR_SIZE", 
                "RELEASE_NUM", "SERVICE_LEVEL", "BLD_LEVEL", "PTF", "FIXPACK_NUM"
            });

            categories.Add(GlobalString.Database, new List<string>() { 
                "LAST_BACKUP"
            });
        }

        public override string Name
        {
            get { return GlobalString.SystemGeneral; }
        }

        /// <summary>
        /// The finished table is adjusted before base.Done is called, so the base completion sees
        /// the localized captions and values.
        /// </summary>
        protected override void Done(object sender, System.EventArgs args)
        {
            FastTable table = FastTable;
            setColumnCaptions(table);
            replaceRowValue(table);
            base.Done(sender, args);
        }

        // Rename Column captions
        private void setColumnCaptions(FastTable ft)
        {
            FastUtil.RenameCaption(ft, "OS_NAME", Global.GetString("OS name"));
            FastUtil.RenameCaption(ft, "OS_VERSION", Global.GetString("OS version"));
            FastUtil.RenameCaption(ft, "OS_RELEASE", Global.GetString("OS release"));
            FastUtil.RenameCaption(ft, "HOST_NAME", Global.GetString("Host name"));
            FastUtil.RenameCaption(ft, "TOTAL_CPUS", Global.GetString("Total CPUs"));
            FastUtil.RenameCaption(ft, "CONFIGURED_CPUS", Global.GetString("Configured CPUs"));
            FastUtil.RenameCaption(ft, "TOTAL_MEMORY", Global.GetString("Total memory (MB)"));
            FastUtil.RenameCaption(ft, "INST_NAME", Global.GetString("Instance Name"));
            FastUtil.RenameCaption(ft, "IS_INST_PARTITIONABLE", Global.GetString("Partitionable"));
            FastUtil.RenameCaption(ft, "NUM_DBPARTITIONS", Global.GetString("Partition count"));
            FastUtil.RenameCaption(ft, "INST_PTR_SIZE", Global.GetString("Instance bit type"));
            FastUtil.RenameCaption(ft, "RELEASE_NUM", Global.GetString("Release number"));
            FastUtil.RenameCaption(ft, "SERVICE_LEVEL", Global.GetString("Service level"));
            FastUtil.RenameCaption(ft, "BLD_LEVEL", Global.GetString("Build level"));
            FastUtil.RenameCaption(ft, "PTF", Global.GetString("PTF level"));
            FastUtil.RenameCaption(ft, "FIXPACK_NUM", Global.GetString("Fixpack number"));
            FastUtil.RenameCaption(ft, "LAST_BACKUP", Global.GetString("Last backup"));
        }

        private void replaceRowValue(FastTable table)
        {
            // A negative index means the column is absent, and then no row is touched. Otherwise
            // each row's "0" or "1" becomes GlobalString.No or GlobalString.Yes, matched by
            // position in the two arrays.
            int columnIndex = table.Columns.IndexOf("IS_INST_PARTITIONABLE");
            if (columnIndex >= 0)
            {
                foreach (FastRow row in table.Rows)
                {
                    DBUtil.ReplaceRowValue(row, 
                        "IS_INST_PARTITIONABLE",
                        new string[]{"0", "1"},
                        new string[]{GlobalString.No, GlobalString.Yes});
                }
            }
        }

        Control ITrlShow.Show()
        {
            // Null stands in for a previous control, so nothing is offered for reuse.
            return Show(null);
        }
        
        public Control Show(Control previous)
        {
            // CheckControl receives both this translator and the previous control. Trl and
            // PropertyCategories are then set on whatever it returns, so the shared category map
            // drives the grouping on every call.
            CategorizedPropertyViewControl ctrl = CategorizedPropertyViewControl.CheckControl(this, previous);
            ctrl.Trl = this;
            ctrl.PropertyCategories = categories;

            return ctrl;
        }

        public string HelpTopic
        {
            get { return @"Databases\Database.htm"; }
        }

        public string HelpFile
        {
            get { return "TS90.chm"; }
        }
    }
}
