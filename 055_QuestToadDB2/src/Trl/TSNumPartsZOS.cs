/*
 * Reads the PARTITIONS count of one z/OS tablespace from SYSIBM.SYSTABLESPACE, filtered by
 * database name then tablespace name. Init builds the static query that each instance uses, and
 * results are wrapped in a DBObjectLiveCache.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl
{
    public sealed class TSNumPartsZOS : SqlTrl
    {
		static private Sql sqlTSParts;

		/// <summary>
		/// Relies on Init having run first; before that the static query is null.
		/// </summary>
		public TSNumPartsZOS(string trl, TrlParser parser, Quest.Toad.Db.IConnection conn) : base(trl, conn)
		{
			Sql = sqlTSParts;
		}

		public TSNumPartsZOS(string trl, Quest.Toad.Db.IConnection conn) : this(trl, new TrlParser(trl), conn) {}

		public static void Init()
		{
			sqlTSParts = new Sql(
				 typeof(TSNumPartsZOS), 
				 "TSNumParts", 
				 "Number of partitions in a tablespace", 

				 "SELECT PARTITIONS FROM SYSIBM.SYSTABLESPACE WHERE DBNAME = ? AND NAME = ? FOR FETCH ONLY WITH UR",

				 "DB2ZOS",
				 "8.1");
		}

		public override string Name
		{
			get { return "TSNumPartsZOS"; }
		}

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
