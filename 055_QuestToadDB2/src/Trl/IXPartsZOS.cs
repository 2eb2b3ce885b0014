/*
 * Lists the index partitions of one DB2 for z/OS index by reading SYSIBM.SYSINDEXPART for the
 * index named in the locator, and turns each partition row into a child locator. Init must run
 * before any instance is built, because the constructor copies the shared query object it creates.
 * Rows are normalized after loading, then GetTrls makes one child per partition.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Trg;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Grd;
using Quest.Toad.DB2.DB;

using Quest.Toad.Util2;

using Quest.FastData;
using Quest.Toad.Cache;
namespace Quest.Toad.DB2.Trl
{
  public class IXPartsZOS : DB2BaseSqlTrl, ITrlList
  {
    // sql
    private static string strIndexpart = 
      " Select PARTITION, VCATNAME, IPREFIX " +
      " from SYSIBM.SYSINDEXPART " + 
      " where (IXCREATOR = ? and " + 
      " IXNAME = ?) " +
      " order by 1 " + 
      " for fetch only with UR";

    private static Sql sqlIndex;

    /// <summary>
    /// Builds the shared partition query for the DB2ZOS dialect; instances only take a reference to
    /// it.
    /// </summary>
    public static void Init()
    {
      sqlIndex = new Sql(typeof(TSPartsZOS), "IndexPartitions", "Index Partitions", IXPartsZOS.strIndexpart, "DB2ZOS", "8.1");
    }

    private void replaceRowValue(FastRow row, string rowName, string[] originals, string[] substitutions)
    {
      DBUtil.ReplaceRowValue(row, rowName, originals, substitutions);
    }


    public IXPartsZOS(string trl, IConnection conn): base(trl, conn)
    {
      sql = IXPartsZOS.sqlIndex;
      TrlParser p = new TrlParser(trl);
      // Bound in order to the two '?' markers: schema to IXCREATOR, object name to IXNAME.
      this.Parameters = new object[] {p.Schema, p.DatabaseObject};
    }

    protected override void ReplaceRowValue(FastTable table)
    {
      if (table == null) return;
      foreach (FastRow row in table.Rows)
      {
        // Int32.Parse throws if a PARTITION value is not numeric text.
        int partition = Int32.Parse(row["PARTITION"].ToString());
        // A partition number of 0 is shown as 1, so it matches the numbering of partitioned
        // indexes.
        if (partition == 0)
        {
          row["PARTITION"] = 1;
        }
      }
    }

    protected override Control GetControl(Control previous)
    {
      return null;
    }

    public TrlCollection GetTrls()
    {

      FastTable table = this.FastTable;
      // While the query is still running there are no children yet, so an empty collection is
      // returned.
      if (this.Processing) return new TrlCollection();
      TrlCollection result = new TrlCollection();
      foreach (FastRow r in table.Rows)
      {

        // r[0] is the PARTITION column, so an index at Location "…/IX1" with partition 2 yields
        // "…/IX1/2".
        ITrl trl = new BaseTrl(this.Location + "/" + r[0], this.Connection);

        if (trl != null) result.Add(trl);
      }

      return result;
    }


  }
}
