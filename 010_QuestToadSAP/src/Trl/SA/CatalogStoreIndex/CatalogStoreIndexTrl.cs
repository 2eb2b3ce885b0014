/*
 * Represents one index on an IQ or SQL Anywhere catalog table. It produces that index's create
 * text and its drop, rebuild and validate scripts. The source is built from a row of the index
 * list found by index name, and `SASqlBuilder` turns it into a create statement. `Init` registers
 * a detail query for the index under both IQ and SQLAnywhere. The location keeps owner and table
 * values in `Parser.Extra`, which the clone and the script methods read by position.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.SA.Dependency;

namespace Quest.Toad.SAP.Trl.SA.CatalogStoreIndex
{
    public sealed class CatalogStoreIndexTrl : BaseDatabaseObjectWithSourceTrl, ICloneable, ITrlDrop, IIndexRebuildSQLGenerator, IIndexValidateSQLGenerator, ITrlDependencies, ISupportScheduleJob
    {
        private string _subFolder;
        private CatalogStoreIndexData indexData;


        /// <summary>
        /// The owner and table name become part of the location, and `indexData` is hard-cast, so
        /// it must be a `CatalogStoreIndexData` or null.
        /// </summary>
        public CatalogStoreIndexTrl(string database, string indexName, string owner, string tableName, object indexData, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(CatalogStoreIndexTrl), database, indexName, owner, tableName, null, indexData, conn), conn)
        {
            this.indexData = (CatalogStoreIndexData)indexData;
        }

        public CatalogStoreIndexData IndexData { get { return indexData; } }

        public override string SubFolder
        {
            get
            {
                return _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("Index - ") + Parser.DatabaseObject;
            }
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection trls = base.GetTrls();

            return trls;
        }

        /// <summary>
        /// A static, shared query definition. It is empty until `Init` adds its text.
        /// </summary>
        public static readonly Sql SqlCatalogStoreIndexInfo = new Sql(typeof(CatalogStoreIndexTrl), "SqlCatalogStoreIndexInfo", "Retrieving detail information of index");

        /// <summary>
        /// Builds one query text and registers it unchanged under "IQ" and "SQLAnywhere" with
        /// "15.0.0". `LIST` joins the index's column names with ", " in key order. `unique` shows
        /// 'No' only when the catalog value is 4, and `clustered` is 'Yes' when the table's
        /// clustered index id equals this index id. Joins to remarks, file and proxy data are outer
        /// joins, so missing entries give nulls rather than dropping the index.
        /// </summary>
        public static void Init()
        {
            StringBuilder SqlCatalogStoreIndexInfoSqlBuilder = new StringBuilder();
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("SELECT  ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("I.index_id, I.table_id, T.creator, I.object_id,    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("I.index_name,T.table_name,U.user_name, T.table_type, ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("I.index_category, LIST( C.column_name, ', ' ORDER BY X.sequence ) AS \"columns\",         ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("case I.\"unique\" when 4 then 'No' else 'Yes' end \"unique\", ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("D.file_id, D.dbspace_name,    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("IF T.clustered_index_id IS NOT NULL AND T.clustered_index_id = I.index_id THEN 'Yes' ELSE 'No' ENDIF AS \"clustered\",   ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("NULL, R.remarks    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("FROM SYS.SYSIDX I LEFT OUTER JOIN SYS.SYSCONSTRAINT N ON N.ref_object_id = I.object_id    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("JOIN SYS.SYSTAB T ON T.table_id = I.table_id AND T.table_type IN ( 1, 2, 3 )    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("JOIN SYS.SYSUSER U ON U.user_id = T.creator    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("JOIN SYS.SYSIDXCOL X ON X.table_id = I.table_id AND X.index_id = I.index_id    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("LEFT OUTER JOIN SYS.SYSFILE D ON D.file_id = I.file_id AND I.phys_index_id IS NOT NULL    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = I.object_id    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("WHERE /*I.index_category = 3 AND (I.\"unique\" = 1 OR I.\"unique\" = 4) AND T.server_type = 1 AND  I.index_category IN ( 1, 2, 3 )   ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("and*/ I.index_name = {{StringQuote(?)}}  ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("GROUP BY I.index_id, I.phys_index_id, N.constraint_id, I.table_id, T.creator,    ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("I.object_id, I.index_name, N.constraint_name, T.table_name, U.user_name, T.table_type,   ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("P.existing_obj, I.index_category, I.\"unique\",     ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("D.file_id, D.dbspace_name, \"clustered\", R.remarks  ");
            SqlCatalogStoreIndexInfoSqlBuilder.AppendLine("ORDER BY I.index_name, T.table_name, U.user_name, I.index_category;  ");
            SqlCatalogStoreIndexInfo.Add(SqlCatalogStoreIndexInfoSqlBuilder.ToString(), "IQ", "15.0.0");
            SqlCatalogStoreIndexInfo.Add(SqlCatalogStoreIndexInfoSqlBuilder.ToString(), "SQLAnywhere", "15.0.0");
        }

        public override int ImageIndex
        {
            get
            {
                return 88;
            }
        }

        #region base class overrides

        /// <summary>
        /// Rebuilds the node from `Extra[0]` and `Extra[2]` as owner and table name, and shares the
        /// same `IndexData` object rather than a copy.
        /// </summary>
        public object Clone()
        {
            return new CatalogStoreIndexTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), Parser.Extra[2].ToString(), IndexData, Connection);
        }

        /// <summary>
        /// Looks up the first row of the index list whose `index_name` equals `Name`. Its `columns`
        /// and `orders` text is split on commas. For example, "c1, c2" gives "c1" and " c2",
        /// keeping the space. The index is unique only when the trimmed `unique` value is "1", and
        /// clustered only when `clustered` is exactly "Y". Table, owner and dbspace come from
        /// `IndexData`, so this needs a non-null `IndexData`.
        /// </summary>
        protected override string GetTrlSource()
        {

            var indexData = new CatalogStoreIndexListTrl(Parser.DatabaseObject, Connection);
            FastData.FastTable cachedTrlTable = (FastData.FastTable)indexData.Data;

            FastData.FastRow row = cachedTrlTable.FindFirstRow("index_name", Name);
            string[] indexColumns = row["columns"].ToString().Split(',');
            string[] indexOrders = row["orders"].ToString().Split(',');

            SASqlBuilder b = new SASqlBuilder(Connection)
            { Batch = false };
            string indexName = Name;
            string tableName = IndexData.TableName;
            string owner = IndexData.Owner;
            string dbsp = IndexData.DBSpaceName;
            string[] indexCols = indexColumns;
            bool unique = false;
            bool clustered = false;

            if ("1".Equals(row["unique"].ToString().Trim()))
            {
                unique = true;
            }
            clustered = row["clustered"].ToString() == "Y";

            b.CreateIQOrSAIndexOnCatalogTable(indexName, unique, clustered, tableName, owner, indexCols, indexOrders, dbsp);

            return b.ToString();
        }

        #endregion

        #region ISupportScheduleJob Members

        public bool IsSupportScheduleJob()
        {
            return true;
        }

        #endregion

        #region ITrlDrop Members

        //To generate Drop SQL
        public string GetDropSql(object options)
        {
            // Unlike the other scripts, this one is built against `Global.CurrentConnection`
            // rather than this node's `Connection`. It passes `Extra[2]` and `Extra[0]` after the
            // index name.
            SASqlBuilder b = new SASqlBuilder(Quest.Toad.Util.Global.CurrentConnection) { Batch = true };
            b.DropIQOrSAIndex(Name, Parser.Extra[2], Parser.Extra[0]);
            return b.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region dependency support
        /// <summary>
        /// Each read creates a new dependency node of the `CatalogStoreIndex` kind; the two
        /// `GetDepend` methods query through it.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                return new Quest.Toad.SAP.Trl.SA.Dependency.ObjectDependencyTrl(this, Connection, Quest.Toad.SAP.Trl.SA.Dependency.ObjDependency.CatalogStoreIndex, Quest.Toad.SAP.Trl.SA.Dependency.DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new Quest.Toad.SAP.Trl.SA.Dependency.ObjectDependencyTrl(this, Connection, Quest.Toad.SAP.Trl.SA.Dependency.ObjDependency.CatalogStoreIndex, Quest.Toad.SAP.Trl.SA.Dependency.DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }
        #endregion

        #region IIndexRebuildSQLGenerator Members

        /// <summary>
        /// Rebuild and validate use the same mapping, reading `Extra[2]` as the user and `Extra[0]`
        /// as the table. Both set `Batch` to true.
        /// </summary>
        public string GenerateRebuildSQL()
        {
            SASqlBuilder generator = new SASqlBuilder(Connection) { Batch = true };
            string index = this.Name;
            string user = Parser.Extra[2];
            string table = Parser.Extra[0];

            generator.RebuildIQOrSAIndex(index, user, table);

            return generator.ToString();
        }

        #endregion

        #region IIndexValidateSQLGenerator Members

        public string GenerateValidateSQL()
        {
            SASqlBuilder generator = new SASqlBuilder(Connection) { Batch = true };
            string index = this.Name;
            string user = Parser.Extra[2];
            string table = Parser.Extra[0];

            generator.ValidateIQOrSAIndex(index, user, table);

            return generator.ToString();
        }

        #endregion

    }
}
