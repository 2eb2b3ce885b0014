/*
 * Reads the DEGREE and INSTANCES settings of the table under a materialized view and exposes them
 * as trimmed strings. Init registers a DBA_TABLES variant and an ALL_TABLES variant, and the
 * constructor binds owner and name. Degree and Instances both read the first fetched row.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    internal sealed class MaterializedViewParallelDetailsTrl : SqlTrl
    {
        private static Sql MViewParallelInfo = new Sql(typeof(MaterializedViewParallelDetailsTrl), "MViewParallelInfo", "Gets degree and instances details for materialized view");
        private static string GetParallelInfoDBA = "SELECT DEGREE, INSTANCES FROM DBA_TABLES WHERE OWNER = :f1 AND TABLE_NAME = :f2";
        private static string GetParallelInfoUser = "SELECT DEGREE, INSTANCES FROM ALL_TABLES WHERE OWNER = :f1 AND TABLE_NAME = :f2";
        public MaterializedViewParallelDetailsTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = MViewParallelInfo;
            var trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = Global.GetString("Parallel info");
        }

        public static void Init()
        {
            MViewParallelInfo.Add(GetParallelInfoUser, "Oracle", "8.1", "NONDBA");
            MViewParallelInfo.Add(GetParallelInfoDBA, "Oracle", "8.1", "DBA");
        }

        public string Degree
        {
            get
            {
                string degree = null;
                // Returns an empty string when no row came back, when the column is NULL, or when
                // the value is not a string, since the as cast then yields null. Otherwise the
                // value is trimmed, so "   4" becomes "4".
                if (FastTable.Rows.Count > 0)
                {
                    degree = FastTable.Rows[0].IsNull(0) ? string.Empty : FastTable.Rows[0][0] as string;
                }
                if (degree == null)
                {
                    return string.Empty;
                }
                return degree.Trim();
            }
        }

        public string Instances
        {
            get
            {
                string instances = null;
                if (FastTable.Rows.Count > 0)
                {
                    // Same rules as Degree, reading column 1 (INSTANCES) instead of column 0.
                    instances = FastTable.Rows[0].IsNull(1) ? string.Empty : FastTable.Rows[0][1] as string;
                }
                if (instances == null)
                {
                    return string.Empty;
                }
                return instances.Trim();
            }
        }
    }
}
