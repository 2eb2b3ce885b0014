/*
 * Looks up how much space one table takes up. It sums the bytes and extent counts of every table,
 * partition and subpartition segment whose owner and name come from the location string, then
 * wraps the result in a live object cache. Init must register the query before it runs. DBA and
 * non-DBA connections get the same text, so both need read access to sys.dba_segments.
 */
using Quest.Toad.Grids;
using System.Collections.Generic;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Trl.Tables
{
    internal sealed class TableBytesTrl : SqlTrl
    {
        public TableBytesTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = ListTableBytes;
            TrlParser p = new TrlParser(uri);

            Parameters = new object[] { p.Schema, p.DatabaseObject };
        }

        private static readonly Sql ListTableBytes = new Sql(typeof(TableBytesTrl),
			"ListTableBytes", "List Bytes Data for a specific table.");


        /// <summary>
        /// With no matching segment, SUM returns one row of nulls rather than no row.
        /// </summary>
        private static string sqlBytes = "Select sum(bytes), sum(extents) \n"
                                         + "   from  sys.dba_segments \n"
                                         + "   Where segment_type in ('TABLE', 'TABLE PARTITION', 'TABLE SUBPARTITION') " +
                                         " \n" +
                                         "   and OWNER = :f1 \n"
                                         + "   and segment_name=:f2";


        public static void Init()
        {
            ListTableBytes.Add(sqlBytes, "Oracle", "8.1", "DBA");
            ListTableBytes.Add(sqlBytes, "Oracle", "8.1", "NONDBA");
        }
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }


}
