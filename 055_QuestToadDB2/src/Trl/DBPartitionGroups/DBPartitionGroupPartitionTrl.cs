/*
 * Shows the partitions of one database partition group in a grid: each partition number, whether
 * it is in use, and its host name. The constructor asks the connection whether DB partitions
 * exist. If they do, it uses a query joined with the DB_PARTITIONS() table function. If not, it
 * uses a query that returns an empty HOST_NAME. Both queries take the group name from the locator
 * as their only parameter. GetTrls turns the loaded rows into one child locator per partition.
 */
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov.DBPartitionGroups;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.DBPartitionGroups
{
    class DBPartitionGroupPartitionTrl : DB2BaseSqlTrl, ITrlList, ITrlHelpTopic
    {
        private static Sql _sqlDbPartitionGroupPartitionList;
        private static Sql _sqlDbPartitionGroupPartitionListWse;

        public static void Init()
        {

            // Both statements must be built by Init before construction, because the constructor
            // only chooses between them.
            _sqlDbPartitionGroupPartitionList = new Sql(typeof(DBPartitionGroupPartitionTrl),
              "DBPartitionGroupPartitionList",
              "DBPartitionGroup Partition List",
              strDBPartitionGroupPartitionList,
              "DB2", "8.1");

            _sqlDbPartitionGroupPartitionListWse = new Sql(typeof(DBPartitionGroupPartitionTrl),
              "DBPartitionGroupPartitionListWSE",
              "DBPartitionGroup Partition List for WSE",
              strDBPartitionGroupPartitionListWSE,
              "DB2", "8.1");
        }

        public DBPartitionGroupPartitionTrl(string trl, IConnection conn)
          : base(trl, conn)
        {
            TrlParser parser = new TrlParser(trl);

            // Checked once per instance, so a change in partition availability only takes effect
            // for instances created after it.
            if (this.IsDbPartitionsExists())
            {
                Sql = _sqlDbPartitionGroupPartitionList;
            }
            else
            {
                Sql = _sqlDbPartitionGroupPartitionListWse;
            }
            // parameters	: 1- DBPGNAME

            Name = DB2Captions.Partitions;
            Parameters = new object[] { parser.DatabaseObject };
        }

        protected override Control GetControl(Control previous)
        {
            BaseGridViewControl view;
            // An existing grid is reused when the previous control is already a
            // BaseGridViewControl; otherwise a new one is made, and in both cases it is linked to
            // this locator.
            if (previous is BaseGridViewControl)
            {
                view = (BaseGridViewControl)previous;
            }
            else
            {
                view = new BaseGridViewControl();
            }

            view.Trl = this;

            return view;
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            TrlUtil.SetColumnCaption(table, "DBPARTITIONNUM", Global.GetString("Partition Number"));
            TrlUtil.SetColumnCaption(table, "IN_USE", Global.GetString("In Use"));
            TrlUtil.SetColumnCaption(table, "HOST_NAME", Global.GetString("Host Name"));
        }

        public virtual TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
            // While the query is still running, an empty collection is returned instead of reading
            // a table that is still being filled.
            if (!Processing)
            {
                for (int i = 0; i < this.FastTable.Rows.Count; ++i)
                {
                    // The first column (DBPARTITIONNUM) is encoded and added as a path segment;
                    // for example, partition 0 gives Location + "/0".
                    BaseTrl trl = new BaseTrl(this.Location + "/" + TrlParser.Encode(((FastRow)this.FastTable.Rows[i])[0].ToString()), this.Connection);

                    trls.Add(trl);
                }
            }
            return trls;
        }

        private bool IsDbPartitionsExists()
        {
            // The cast needs the connection to be a DB2ToadConnection.
            return ((DB2ToadConnection)this.Connection).RegDB_PartitionsExists();
        }

        //---------------------------------------
        // text definitions
        //---------------------------------------
        private static string strDBPartitionGroupPartitionList =
    @"SELECT
          A.DBPARTITIONNUM,
          A.IN_USE,
          B.HOST_NAME
        FROM SYSCAT.DBPARTITIONGROUPDEF A,
             TABLE (DB_PARTITIONS()) AS B
        WHERE DBPGNAME = ? 
        AND A.DBPARTITIONNUM = B.PARTITION_NUMBER 
        ORDER BY 2
        FOR FETCH ONLY WITH UR";

        /// <summary>
        /// The variant used when no DB partitions are found has no table-function join and returns
        /// HOST_NAME as an empty string, so the grid keeps the same three columns either way.
        /// </summary>
        private static string strDBPartitionGroupPartitionListWSE =
  @"SELECT
          A.DBPARTITIONNUM,
          A.IN_USE,
          '' HOST_NAME
        FROM SYSCAT.DBPARTITIONGROUPDEF A
        WHERE DBPGNAME = ? 
        ORDER BY 2
        FOR FETCH ONLY WITH UR";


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
