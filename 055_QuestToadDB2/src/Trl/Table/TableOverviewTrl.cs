/*
 * An overview node for a table that picks its description and layout file by connection type:
 * "DB2ZOS" gets the z/OS variants, and every other type gets the LUW ones. It offers data,
 * columns, properties and dependency as default child paths and uses image index 111.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Table
{
    public sealed class TableOverviewTrl : ObjectOverviewTrl
    {
        public TableOverviewTrl(string trl, IConnection conn, TrlCollection trls)
            : base(trl, conn, trls)
        {
        }


        public override string Description
        {
            get
            {
                if (Connection.Type == "DB2ZOS")
                    return Global.GetString("ZOS Database object overview");
                else
                    return Global.GetString("LUW Database object overview");
            }
            // Assigned values are discarded, because the text is always derived from the
            // connection type.
            set { }
        }

        public override string[] DefaultTrls
        {
            // Relative child paths. A new array is returned on each read.
            get { return new[] {"/DATA", "/COLUMNS", "/PROPERTIES", "/DEPENDENCY"}; }
        }

        public override string LayoutFile
        {
            get
            {
                if (Connection.Type == "DB2ZOS")
                    return "TableOverviewZOS";
                else
                    return "TableOverviewLUW";
            }
        }

        public override int ImageIndex
        {
            get { return 111; }
        }
    }
}
