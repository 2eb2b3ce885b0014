/*
 * Stands for one database partition group as an object node. It supplies its name and description
 * from the locator, a DROP statement, help information, and its child nodes: properties,
 * partitions, dependencies and script history. Dependency lookups create a fresh
 * DBPartitionGroupDependencyTrl at Location + "/DEPENDENCY" for each call. MultiPartitioned is not
 * loaded here; it is set from outside, for example by DBPartitionGroupListTrl from the MULTYPART
 * column.
 */
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.DBPartitionGroups
{
    public sealed class DBPartitionGroupSQLTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlHelpTopic, ITrlDependencies
    {
        public DBPartitionGroupSQLTrl(string trl, IConnection conn)
           : base(trl, conn)
        {
            ImageIndex = 489;
            // Groups whose names begin with "IBM", such as IBMTEMPGROUP, are marked as system
            // objects.
            if (Parser.DatabaseObject.StartsWith("IBM"))
            {
                SystemObject = true;
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        //----------------------------------------------------------------
        // UI information

        public override string Description
        {
            get
            {
                // The locator is parsed again on each call, so Name and Description always follow
                // the current Location.
                TrlParser parser = new TrlParser(Location);

                return string.Format(DB2Captions.DatabasePartitionGroup + " {0}",
                  parser.DatabaseObject);
            }
        }

        public override string Name
        {
            get
            {
                TrlParser parser = new TrlParser(Location);

                return parser.DatabaseObject;
            }
        }

        //----------------------------------------------------------------
        // Reference Trls for inner objects

        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlParser parser = new TrlParser(Location);
            object[] parameters = new object[] { parser.DatabaseObject };

            // Each child gets its own sub-path under this node, except the script-history node,
            // which is given this node's Location itself.
            return new TrlCollection(
              new ITrl[]  {   new DBPartitionGroupPropertyTrl(
                         Location + "/PROPERTIES",
                         Connection),
                             new DBPartitionGroupPartitionTrl (
                         Location + "/PARTITIONS",
                         Connection),
                             new DBPartitionGroupDependencyTrl(
                              Location + "/DEPENDENCY", Connection),
                             DB2ScriptTrl.GetScriptHistoryTrl (
                              Location, Connection)
                          } );
        }

        //----------------------------------------------------------------
        // Column stuff to show in extra columns for the grid view

        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        //----------------------------------------------------------------
        // ITrlDrop

        public string GetDropSql(object optons)
        {
            // Note:  "IF EXIST" clause is not allowed.
            return string.Format("DROP DATABASE PARTITION GROUP {0}{1}",
              DB2TrlParser.DoubleQuote(Name.Trim()),
              DB2Settings.Instance.StatementTerminator);
        }

        //----------------------------------------------------------------
        // Execution

        private FastTable ExecuteSql(string sql, object[] parameters)
        {
            FastTable ft = new FastTable();

            // The connection comes from the DataSet pool and is returned in the finally block, so
            // it is released even when Fill throws.
            IDbConnection dbConn = Connection.Db(ConnectionType.DataSet);
            try
            {
                IFastDataAdapter adapter = Connection.Adapter(dbConn, sql, parameters);
                adapter.Fill(ft);
            }
            finally
            {
                Connection.Release(dbConn);
            }

            return ft;
        }

        //----------------------------------------------------------------
        // Help

        public string HelpTopic
        {
            get
            {
                return "1003";
            }
        }

        /// <summary>
        /// Indicates whether more than one partition is defined in this DBPG
        /// </summary>

        public bool? MultiPartitioned
        {
            // Null means no value has been assigned yet; DBPartitionGroupListTrl sets it to true
            // only when MULTYPART is 1.
            get;
            set;
        }

        public TrlCollection GetDependUses()
        {
            // A new dependency node is built on each call, so nothing is cached between calls.
            return new DBPartitionGroupDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new DBPartitionGroupDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
    }
}
