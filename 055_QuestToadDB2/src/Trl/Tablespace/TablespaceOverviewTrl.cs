/*
 * Builds the overview page for a tablespace. Its title, default sub-pages and layout name each
 * switch on whether the connection type is DB2ZOS or not.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Overview;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Tablespace
{
    /// <summary>
    /// Summary description for TablespaceOverviewTrl.
    /// </summary>
    public sealed class TablespaceOverviewTrl : ObjectOverviewTrl
    {
        public TablespaceOverviewTrl(string trl, IConnection conn, TrlCollection trls) : base(trl, conn, trls)
        {
        }

        /// <summary>
        /// Recomputed on each read, so it follows the connection's current type.
        /// </summary>
        public override string Description
        {
            get
            {
                if (this.Connection.Type == "DB2ZOS")
                    return Global.GetString("ZOS Database object overview");
                else
                    return Global.GetString("LUW Database object overview");
            }
            set
            {
                // doing nothing on purpose, to ignore the setting from outside.
            }
        }

        public override string[] DefaultTrls
        {
            get
            {
                // z/OS shows privileges where LUW shows containers; the properties and dependency
                // pages are shared.
                if (this.Connection.Type == "DB2ZOS")
                    return new string[] { "/PROPERTIES", "/PRIVILEGES", "/DEPENDENCY" };
                else
                    return new string[] { "/PROPERTIES", "/CONTAINERS", "/DEPENDENCY" };
            }
        }

        public override string LayoutFile
        {
            get
            {
                if (this.Connection.Type == "DB2ZOS")
                    return "TablespaceOverviewZOS";
                else
                    return "TablespaceOverviewLUW";
            }
        }

        public override int ImageIndex => 112;
    }
}
