/*
 * Lists a UDF's extended properties. Init must run first: it registers one shared query set, one
 * for version 8.0 and one for 9.0, and the 9.0 query also serves PDW and all Azure targets. Each
 * constructor attaches that shared set.
 */
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Trl.CommonTrl;
using Quest.Toad.Trl;
using Quest.Toad.Sys;
using IConnection = Quest.Toad.Db.IConnection;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    public sealed class UdfExtendedPropertiesTrl : BaseExtendedPropertiesTrl
    {
        private static Sql _sql;

        static public void Init()
        {
            _sql = new Sql(typeof(UdfExtendedPropertiesTrl), "UdfExtendedProperties", "List Udf Extended Properties");
            _sql.AddSqlServer(Query.Udfs.UdfExtProperties2K, "8.0");
            _sql.AddSqlServer(Query.Udfs.UdfExtProperties2005, "9.0");
            _sql.AddPDW(Query.Udfs.UdfExtProperties2005);
            _sql.AddAzureAll(Query.Udfs.UdfExtProperties2005);
        }

        public UdfExtendedPropertiesTrl(string trl, IConnection conn) : base(trl, conn)
        {
		    HelpFile = "TS20.chm";
			HelpTopic = "UDFs\\UDFs.htm";
            // Takes whatever Init stored; before Init runs this is null.
            Sql = _sql;
        }
    }
}
