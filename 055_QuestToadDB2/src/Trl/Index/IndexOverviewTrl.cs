/*
 * Overview for a single index: the description and layout file switch on whether Connection.Type
 * is "DB2ZOS", and the default child locations are properties, columns and dependency.
 */
using System;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.Index
{
    public sealed class IndexOverviewTrl : ObjectOverviewTrl
    {
        public IndexOverviewTrl(string trl, IConnection conn, TrlCollection trls) : base(trl, conn, trls)
        {
        }

        public override string Description
        {
            get => Connection.Type == "DB2ZOS"
                ? Global.GetString("ZOS Database object overview")
                : Global.GetString("LUW Database object overview");
	        // Assignments are ignored, so the description always follows the connection type.
	        set {}
        }

        public override string[] DefaultTrls =>new[] {"/PROPERTIES", "/COLUMNS", "/DEPENDENCY" };

        public override string LayoutFile => Connection.Type == "DB2ZOS" ? "IndexOverviewZOS" : "IndexOverviewLUW";

        public override int ImageIndex { get { return 88; } }     
    }
}
