/*
 * Builds the used-by dependency lists of a storage group, meaning the databases, indexes and
 * tablespaces that name it. Init fills three shared queries, and each returns owner, name and type
 * columns sorted by type, owner and name. GenerateDependUsedBy turns those queries into child
 * collections chosen by connection type, and each child reports back through QueryDone to relabel
 * its columns. The uses side is always empty. Init must run before GenerateDependUsedBy, or the
 * queries are null.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.StorageGroup
{
    sealed class StorageGroupDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        static Sql sqlUsedByDatabase;
        static Sql sqlUsedByIndex;
        static Sql sqlUsedByTablespace;
        /// <summary>
        /// The storage group name from the location, bound to the single ? in each query.
        /// </summary>
        private readonly object[] parameters;

        public static void Init()
        {
            // Builds the queries only once, so later calls leave the existing objects in place.
            if (sqlUsedByDatabase == null)
            {
                // Databases carry no owner column here, so a typed null fills owner and keeps the
                // same three-column shape as the other queries.
                sqlUsedByDatabase = new Sql(typeof(StorageGroupDependencyTrl), "UsedByDatabase", "Used By Database",
                    " SELECT" +
                    "\tcast(null as varchar(128)) as owner, SYSIBM.RTRIM(name) as name, 'Database' as type" +
                    "  FROM SYSIBM.SYSDATABASE" +
                    "  WHERE stgroup = ?" +
                    "  ORDER BY 3, 1, 2" +
                    "  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1")
                    ;

                // Joins each index to its partitions. DISTINCT collapses an index whose several
                // partitions use the storage group into one row.
                sqlUsedByIndex = new Sql(typeof(StorageGroupDependencyTrl), "UsedByIndex", "Used By Index",
                    " SELECT DISTINCT SYSIBM.RTRIM(i.creator) as owner, SYSIBM.RTRIM(i.name) as name, 'Index' as type" +
                    "  FROM SYSIBM.SYSINDEXES i, SYSIBM.SYSINDEXPART p " +
                    "  WHERE i.creator = p.ixcreator" +
                    "  AND i.name = p.ixname" +
                    "  AND p.storname = ?" +
                    "  ORDER BY 3, 1, 2" +
                    "  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1")
                    ;
                
                sqlUsedByTablespace = new Sql(typeof(StorageGroupDependencyTrl), "UsedByTablespace", "Used By Tablespace",
                    " SELECT DISTINCT SYSIBM.RTRIM(dbname) as owner, SYSIBM.RTRIM(tsname) as name, 'Tablespace' as type" +
                    " FROM SYSIBM.SYSTABLEPART" +
                    "  WHERE STORNAME = ?" +
                    "  ORDER BY 3, 1, 2" +
                    "  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1")
                    ;

                // For connection type DB2 the tablespace query reads syscat.tablespaces by sgname
                // instead, again with a null owner.
                sqlUsedByTablespace.Add(@"select
                        distinct cast(null as varchar(128)) as owner, sysibm.rtrim(tbspace) as name, 'Tablespace' as type
                    from syscat.tablespaces
                    where sgname = ?
                    order by 3, 1, 2;", "DB2", "10");

            }
        }

        public StorageGroupDependencyTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
            Description = Global.GetString("{0} {1}", GlobalString.StorageGroup, Parser.DatabaseObject);
            var p = new TrlParser(trl);
            parameters = new object[] { p.DatabaseObject };
        }

        protected override TrlCollection GenerateDependUsedBy()
        {
            var trl = new TrlCollection();

            // DB2ZOS lists databases, indexes and tablespaces under SQL1 to SQL3. Any other type
            // gets only the tablespace query, whose DB2 text was added in Init, at SQL1.
            switch (Connection.Type)
            {
                case "DB2ZOS":
                    trl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByDatabase, parameters, QueryDone));
                    trl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByIndex, parameters, QueryDone));
                    trl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByTablespace, parameters, QueryDone));
                    break;
                default:
                    trl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByTablespace, parameters, QueryDone));
                    break;
            }

            return trl;
        }

        protected override TrlCollection GenerateDependUses()
        {
            return new TrlCollection();
        }

        /// <summary>
        /// Runs when a dependency query finishes. It does nothing if the sender yields no table;
        /// otherwise it captions NAME and OWNER and renames TYPE to OBJECT TYPE with its caption.
        /// </summary>
        public static void QueryDone(object sender, EventArgs e)
        {
            var table = TrlUtil.GetDataTable(sender);
            if (table == null) return;

            TrlUtil.SetColumnCaption(table, "NAME", Global.GetString("Name"));

            TrlUtil.SetColumnCaption(table, "OWNER", Global.GetString("Owner"));
            TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
        }

        #region ITrlImages Members
        public int ImageIndex
        {
            get { return 480; }
        }

        /// <summary>
        /// Uses the same icon whether or not the node is selected.
        /// </summary>
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion
    }
}
