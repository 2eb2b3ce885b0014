/*
 * Lists the partitions of one table column that have no auxiliary table yet in the given table
 * space. Unlike the column list, it hands the row-to-node step to the base list through
 * createPartitionCallback. The column name comes from the second extra segment of the parsed
 * location. Init must run before construction so the shared query exists.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.AuxTable
{
    public sealed class AuxTablePartListTrl : ShowListTrl
    {
        private static Sql sqlAuxLobColumnPartitions;
        /// <summary>
        /// Optional extra nodes that GetTrls merges in; null unless the constructor taking a
        /// TrlCollection is used.
        /// </summary>
        private readonly TrlCollection includeTrls;

        public static void Init()
        {
            // Uses the same anti-join as the column list, but for one named column and with no
            // type check, so it returns partitions instead of column names.
            sqlAuxLobColumnPartitions = new Sql(typeof(AuxTablePartListTrl), "AuxTableEligibleLobColumnPartitions",
                "Aux Table Eligible Lob Column Partitions", @"WITH LobPartitions (ColumnName, Partition, TBCreator, TBName) as (
                 select c.Name, p.Partition, SYSIBM.RTRIM(c.TBCreator), c.TBName
                   from sysibm.syscolumns c 
                   join sysibm.systablepart p
                     on c.TBCreator = ? and c.TBName = ? and c.Name = ? and p.TSName = ? )
          Select distinct l.Partition, a.AuxTBOwner, a.AuxTBName
            from LobPartitions l
              left outer join sysibm.sysauxrels a
                on l.TBCreator = a.TBOwner and l.TBName = a.TBName and
                   l.ColumnName = a.ColName and l.Partition = a.Partition
                where AuxTBOwner is null and AuxTBName is null
            order by Partition
            for fetch only with UR", "DB2ZOS", "8.1");
        }

        public AuxTablePartListTrl(string trl, string strTSName, TrlParser parser, IConnection conn)
            : base(trl, conn, null, createPartitionCallback)
        {
            Sql = sqlAuxLobColumnPartitions;
            BackgroundProcessing = false;
            string strCol = string.Empty;
            // Falls back to an empty column name when the location has fewer than two extra
            // segments.
            if (parser.Extra != null && parser.Extra.Length >= 2)
            {
                strCol = parser.Extra[1];
            }
            // Order matches the placeholders: creator, table, column, table space.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, strCol, strTSName };
            Description = Global.GetString("Aux Table Eligible Lob Column Partitions {0}.{1}.{2}", base.Parser.Schema, base.Parser.DatabaseObject, strCol);
        }

        public AuxTablePartListTrl(string trl, string strTSName, TrlCollection include, IConnection conn)
            : this(trl, strTSName, new TrlParser(trl), conn)
        {
            includeTrls = include;
        }

        public AuxTablePartListTrl(string trl, string strTSName, IConnection conn)
            : this(trl, strTSName, new TrlParser(trl), conn)
        {
        }

        public AuxTablePartListTrl(string trl, IConnection conn)
            : this(trl, null, new TrlParser(trl), conn)
        {
        }

        public override TrlCollection GetTrls()
        {
            // Included nodes not already present are inserted at index 0, so they come before the
            // partitions, in reverse order.
            TrlCollection baseTrls = base.GetTrls();
            if (includeTrls != null)
            {
                foreach (ITrl child in includeTrls)
                {
                    if (!baseTrls.Contains(child))
                        baseTrls.Insert(0, child);
                }
            }

            return baseTrls;
        }

        /// <summary>
        /// Static so it can be passed to the base constructor before the instance exists; it reads
        /// only parent and row.
        /// </summary>
        public static ITrl createPartitionCallback(ITrl parent, FastRow row)
        {
            string partitionid = row["PARTITION"].ToString().TrimEnd();
            // Unlike the column list, a "/" separates the encoded partition number from the parent
            // location.
            BaseTrl trl = new BaseTrl(parent.Location + "/" + TrlParser.Encode(partitionid), parent.Connection);
            trl.Name = partitionid;
            trl.Description = Global.GetString("Unsupported/available lob column partition {0}", partitionid);

            return trl;
        }

        public override string Name
        {
            get { return "AuxTablePartList"; }
        }
    }
}
