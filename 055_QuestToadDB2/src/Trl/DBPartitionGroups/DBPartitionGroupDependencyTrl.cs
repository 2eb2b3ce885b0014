/*
 * Lists what depends on a database partition group: the bufferpools and the tablespaces whose
 * NGNAME matches the group name. The static Init must run before any instance queries, because
 * GenerateDependUsedBy passes the two shared Sql objects it builds. Each query result goes through
 * QueryDone, which gives the three positional columns their schema, name and object-type captions.
 * The Uses side is always empty.
 */
using Quest.Toad.Trl;
using Quest.Toad.Db;
using System;



namespace Quest.Toad.DB2.Trl.DBPartitionGroups
{
    sealed internal class DBPartitionGroupDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Built once by Init and shared by every instance; each row is an empty schema, the
        /// trimmed bufferpool name and the literal 'Bufferpool', so it fits the same three-column
        /// layout as the tablespace rows.
        /// </summary>
        private static Db.Sql sqlUsedByBufferpool;
        /// <summary>
        /// The first variant returns DEFINER as the schema column; the variant added for DB2 9.0
        /// returns OWNER in that place instead.
        /// </summary>
        private static Db.Sql sqlUsedByTablespace;
        /// <summary>
        /// Query arguments taken from the name part of the locator, passed unchanged to both
        /// queries.
        /// </summary>
        private readonly object[] parameters;

        public static void Init()
        {
            // This null check makes repeated calls harmless: the statements and the 9.0 variant
            // are only built and registered the first time.
            if (sqlUsedByBufferpool == null)
            {
                sqlUsedByBufferpool = new Db.Sql(typeof(DBPartitionGroupDependencyTrl),
                  "UsedByBufferpool",
                  "Bufferpool Dependencies (Used By)",
                  @"SELECT '', SYSIBM.RTRIM(BPNAME), 'Bufferpool'  FROM SYSCAT.BUFFERPOOLS WHERE NGNAME = ?  for fetch only with UR",
                  "DB2", "8.1");

                sqlUsedByTablespace = new Db.Sql(typeof(DBPartitionGroupDependencyTrl),
                  "UsedByTablespace",
                  "Tablespace Dependencies (Used By)",
                  @" SELECT SYSIBM.RTRIM(DEFINER), SYSIBM.RTRIM(TBSPACE), 'Tablespace'  FROM SYSCAT.TABLESPACES WHERE NGNAME = ?  ORDER BY 3  for fetch only with UR",
                  "DB2", "8.1");
                sqlUsedByTablespace.Add(@" SELECT SYSIBM.RTRIM(OWNER), SYSIBM.RTRIM(TBSPACE), 'Tablespace'  FROM SYSCAT.TABLESPACES WHERE NGNAME = ?  ORDER BY 3  for fetch only with UR",
                  "DB2", "9.0");
            }
        }

        public DBPartitionGroupDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {

            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            TrlParser parser = new TrlParser(trl);
            // Both entries hold the same group name.
            parameters = new object[] { parser.DatabaseObject,
     parser.DatabaseObject
	};
            Description = "Database Partition Group " + parser.DatabaseObject;
        }

        protected override TrlCollection GenerateDependUsedBy()
        {

            TrlCollection collection = new TrlCollection();
            // Each query gets its own sub-location (SQL1 for bufferpools, SQL2 for tablespaces) so
            // the two result sets are kept apart, and bufferpool entries come before tablespace
            // entries in the combined collection.
            collection.AddRange(
              TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1",
                 Connection, sqlUsedByBufferpool, parameters, QueryDone
             )
            );
            collection.AddRange(
              TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2",
                 Connection, sqlUsedByTablespace, parameters, QueryDone
             )
            );

            return collection;
        }

        protected override TrlCollection GenerateDependUses()
        {
            return new TrlCollection();
        }

        //----------------------------------------------------------------
        // Column Name Mapping used by the Dependency caches

        public static void QueryDone(object sender, EventArgs e)
        {
            Quest.FastData.FastTable dataTable = TrlUtil.GetDataTable(sender);
            // Returns early when no data table can be taken from the sender, leaving the columns
            // unrenamed.
            if (dataTable == null)
            {
                return;
            }

            // Columns are addressed by their positional names "1" to "3", which matches the
            // three-column select lists above, whatever their source column names are.
            TrlUtil.SetColumnName(dataTable, "1", "SCHEMA", DB2.DB.DB2Captions.Schema);
            TrlUtil.SetColumnName(dataTable, "2", "NAME", DB2.DB.DB2Captions.Name);
            TrlUtil.SetColumnName(dataTable, "3", "OBJECT TYPE", DB2.DB.DB2Captions.ObjectType);
        }

        public int ImageIndex
        {
            get
            {
                // The same image index is used by DBPartitionGroupListTrl and
                // DBPartitionGroupSQLTrl, so list nodes and dependency nodes share an icon.
                return 489;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                // -1 means no state image is shown.
                return -1;
            }
        }
    }
}
