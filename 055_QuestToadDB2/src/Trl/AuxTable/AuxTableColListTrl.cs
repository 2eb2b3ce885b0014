/*
 * Lists the columns of one table that could get an auxiliary table but still lack one in at least
 * one partition of the given table space. Init must run first to build the shared query. Each
 * constructor assigns that query, with parameters taken from the parsed location. GetTrls then
 * puts any nodes supplied by the caller ahead of the query results. CreateTrl turns each result
 * row into a plain child node named after the column.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.DB2.Trl.AuxTable
{
    public sealed class AuxTableColListTrl : DB2FilteredSqlTrl
    {
        /// <summary>
        /// Shared by all instances and null until Init runs.
        /// </summary>
        private static Sql sqlAuxLobColumns;
        /// <summary>
        /// Optional extra nodes that GetTrls merges into the list; null unless the constructor
        /// taking a TrlCollection is used.
        /// </summary>
        private readonly TrlCollection includeTrls;

        public static void Init()
        {
            // The left outer join plus the IS NULL test keeps only column/partition pairs with no
            // sysauxrels row. Distinct on the column name then lists a column once even when
            // several of its partitions lack an auxiliary table. Only columns whose data type id
            // or source type id is in the listed set are considered.
            sqlAuxLobColumns = new Sql(typeof(AuxTableColListTrl), "AuxTableEligibleLobColumns",
                "Aux Table Eligible Lob Columns", @"WITH LobColumns (Name, Partition, TBCreator, TBName) as (
                 select c.Name, p.Partition, c.TBCreator, c.TBName
                   from sysibm.syscolumns c 
                   join sysibm.systablepart p
                     on c.TBCreator = ? and c.TBName = ? and p.TSName = ?
                     where (c.Datatypeid in (404, 408, 412) or c.SourceTypeid in (404, 408, 412)))
          Select distinct l.Name, a.AuxTBOwner, a.AuxTBName
            from LobColumns l
              left outer join sysibm.sysauxrels a
                on l.TBCreator = a.TBOwner and l.TBName = a.TBName and
                   l.Name = a.ColName and l.Partition = a.Partition
                where AuxTBOwner is null and AuxTBName is null
 				    {{Filter}}
            order by Name
            for fetch only with UR", "DB2ZOS", "8.1");
        }

        public AuxTableColListTrl(string trl, string strTSName, TrlParser parser, IConnection conn)
            : base(trl, conn)
        {
            Sql = sqlAuxLobColumns;
            BackgroundProcessing = false;
            // Order must match the placeholders in the query: table creator, table name, table
            // space name.
            Parameters = new object[] { parser.Schema, parser.DatabaseObject, strTSName };
            Description = Global.GetString("Aux Table Eligible Lob Columns {0}.{1}", parser.Schema, parser.DatabaseObject);
        }

        public AuxTableColListTrl(string trl, string strTSName, TrlCollection include, IConnection conn)
            : this(trl, strTSName, new TrlParser(trl), conn)
        {
            includeTrls = include;
        }

        public AuxTableColListTrl(string trl, string strTSName, IConnection conn)
            : this(trl, strTSName, new TrlParser(trl), conn)
        {
        }

        public AuxTableColListTrl(string trl, IConnection conn)
            : this(trl, null, new TrlParser(trl), conn)
        {
        }

        #region ITrl

        public override string Name
        {
            get { return "AuxTableColList"; }
        }
        #endregion

        #region
        public override TrlCollection GetTrls()
        {
            // Each included node not already present is inserted at index 0, so included nodes end
            // up in reverse order before the query rows. For example, include [A, B] gives B, A,
            // then the query rows.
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

        #endregion

        #region FastTrl
        protected override ITrl CreateTrl(FastRow row)
        {
            // TrimEnd drops trailing blanks so they do not reach the node's location or display
            // name.
            string colname = row["NAME"].ToString().TrimEnd();
            // The encoded column name is appended straight to this list's location to form the
            // child location.
            BaseTrl trl = new BaseTrl(Location + TrlParser.Encode(colname), Connection);
            trl.Name = colname;
            trl.Description = Global.GetString("Unsupported/available lob column {0}", colname);

            return trl;
        }

        protected override object EncapsulateData(object data)
        {
            return new FilterLiveCache(this, data);
        }
        #endregion
    }
}
