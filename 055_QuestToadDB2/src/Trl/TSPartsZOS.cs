/*
 * Lists the partitions of one z/OS tablespace from SYSIBM.SYSTABLEPART and exposes each row as a
 * child node. The constructor takes the two filter values from the TRL. ReplaceRowValue rewrites
 * partition 0 to 1 in fetched rows. GetTrls builds one child TRL per row under this node's
 * location.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl
{
    public class TSPartsZOS : DB2BaseSqlTrl, ITrlList
    {
		
		/// <summary>
		/// The placeholders are TSNAME then DBNAME, so Parameters must supply values in that order.
		/// </summary>
		private static string strTablepart =
			" Select PARTITION, TSNAME, DBNAME, VCATNAME, IPREFIX " +
			" from SYSIBM.SYSTABLEPART " +
			" where (TSNAME = ? and DBNAME = ?) " +
			" order by DBNAME, TSNAME, PARTITION " + 
			" for fetch only with UR";

		static private Sql sqlTablespaceDataset;

		public static new void Init()
		{
			sqlTablespaceDataset = new Sql(
				 typeof(TSPartsZOS), 
				 "TablespacePartitions", 
				 "Tablespace Partitions", 
				 strTablepart,
				 "DB2ZOS",
				 "8.1");

			
		}
		private void replaceRowValue(FastRow row, string rowName, string[] originals, string[] substitutions)
		{
            DBUtil.ReplaceRowValue(row, rowName, originals, substitutions);
		}

        public TSPartsZOS(string trl, Toad.Db.IConnection conn)
            : base(trl, conn)
		{
            Sql = sqlTablespaceDataset;

			TrlParser parser = new TrlParser(trl);
			// The TRL's object segment fills TSNAME and its schema segment fills DBNAME.
			Parameters = new object[] { 
									parser.DatabaseObject, 
									parser.Schema
			};
		}

		/// <summary>
		/// A stored PARTITION of 0 is shown as 1, and other values are left as they are. int.Parse
		/// throws if the cell text is not an integer.
		/// </summary>
		protected override void ReplaceRowValue(FastTable table)
		{
			if (table == null)
				return;

			foreach (FastRow row in table.Rows)
			{
				int partition = int.Parse(row["PARTITION"].ToString());
				if (partition == 0)
				{
					row["PARTITION"] = 1;
				}
			}
		}

        protected override Control GetControl(Control previous) { return null; }

        #region ITrlList Members

        /// <summary>
        /// While the query is still processing, an empty collection is returned. Otherwise each
        /// row's first column, the partition number, is appended to Location as one segment, e.g.
        /// Location/3.
        /// </summary>
        public TrlCollection GetTrls()
        {
			FastTable table = FastTable;
            if (Processing)
                return new TrlCollection();
            TrlCollection branch = new TrlCollection();
            foreach (FastRow row in table.Rows)
            {
                ITrl trl = new BaseTrl(Location + "/" + row[0],
                                         Connection);
                if (trl != null)
                    branch.Add(trl);
            }
            return branch;
        }

        #endregion
	}
}
