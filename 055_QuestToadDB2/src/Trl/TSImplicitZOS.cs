/*
 * Reads the IMPLICIT flag of one z/OS tablespace from SYSIBM.SYSTABLESPACE, filtered by database
 * name and tablespace name. Init builds the static query that every instance points to, and
 * fetched data is wrapped in a DBObjectLiveCache.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl
{
    public sealed class TSImplicitZOS : SqlTrl
    {
        static private Sql sqlTSImplicit;

        /// <summary>
        /// Init must have run before construction, because this copies the static query and that
        /// field is null until Init assigns it.
        /// </summary>
        public TSImplicitZOS(string trl, TrlParser parser, Quest.Toad.Db.IConnection conn) : base(trl, conn)																 
		{
            Sql = sqlTSImplicit;
        }

		public TSImplicitZOS(string trl, Quest.Toad.Db.IConnection conn) : this(trl, new TrlParser(trl), conn) {}

		public static void Init()
		{
			sqlTSImplicit = new Sql(
				 typeof(TSImplicitZOS),
				 "TSImplicit",
                 "Indicates whether or not a tablespace is implicit",
    
                 "SELECT IMPLICIT FROM SYSIBM.SYSTABLESPACE WHERE DBNAME = ? AND NAME = ? FOR FETCH ONLY WITH UR",
				 
				 "DB2ZOS",
				 "8.1");
		}

		public override string Name
		{
			get { return "TSImplicitZOS"; }
		}

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
