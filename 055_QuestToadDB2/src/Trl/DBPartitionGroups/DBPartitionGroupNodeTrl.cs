/*
 * Lists the distinct partition (node) numbers found in SYSCAT.NODEGROUPDEF, in ascending order, as
 * a SQL-backed node that shows its data through a DBObjectLiveCache. Init must build the shared
 * statement before an instance is created, because the constructor only assigns it. The query does
 * not depend on any locator value, so every instance returns the same list.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.DBPartitionGroups
{
    public sealed class DBPartitionGroupNodeTrl : SqlTrl, ITrlHelpTopic
    {

        private static Sql sqlDBPartitionGroupNodes;

        /// <summary>
        /// Idempotent initialization of the Sql object associated with this class.
        /// Multiple calls to this method is NOT an error.
        /// </summary>
        public static void Init()
        {
            // Calling Init again builds a new Sql object and replaces the previous one.
            sqlDBPartitionGroupNodes = new Sql(typeof(DBPartitionGroupNodeTrl),
              "VolumeCatalogs",
              "DB Partition Group Nodes",
              @"SELECT DISTINCT
               NODENUM
               FROM SYSCAT.NODEGROUPDEF
               ORDER BY NODENUM
               FOR FETCH ONLY WITH UR",
             "DB2", "8.1");
        }

        public DBPartitionGroupNodeTrl(string trl, TrlParser parser, IConnection conn)
           : base(trl, conn)
        {
            Sql = sqlDBPartitionGroupNodes;
        }

        public DBPartitionGroupNodeTrl(string trl, IConnection conn)
          : this(trl, new TrlParser(trl), conn)
        {
        }

        public override string Name
        {
            get
            {
                return "DBPartitionGroupNodes";
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        //---------------------------------------
        // Help
        //---------------------------------------

        public string HelpTopic
        {
            get
            {
                return "1003";
            }
        }

        public string HelpFile
        {
            get
            {
                return "Toad.chm";
            }
        }

    }
}
