/*
 * Lists the indexes on base tables of a SQL Anywhere database, together with their constraint and
 * foreign-key details, and builds one SAIndexTrl per returned row. Init registers a single query
 * for SQL Anywhere from 9.0.0 only, with no IQ entry. The constructor makes that query this list's
 * Sql and keeps the database name for the TRLs it creates. CreateTrl copies row values into an
 * SAIndexData and builds each TRL from the database, index name, owner and table name.
 * ExtraColumnsAvailable offers five extra grid columns, and EncapsulateData wraps the data in a
 * DBObjectLiveCache tied to this list.
 */
using System.Collections.Generic;
using System.Text;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.SAIndex
{
    public sealed class SAInexListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Public and static, so every instance and outside code share one Sql object; Init fills
        /// it.
        /// </summary>
        public static readonly Sql SqlListSAIndexes = new Sql(typeof(SAInexListTrl), "SqlListSAIndexes", "List SA indexes");

        /// <summary>
        /// Kept so that CreateTrl can pass the database to each SAIndexTrl.
        /// </summary>
        private readonly string _database;

        public SAInexListTrl(string database, IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(SAInexListTrl), database, null, null, null, conn),
                conn)
        {
            // Stored before Sql is assigned; CreateTrl relies on it for every row it builds.
            _database = database;
            Sql = SqlListSAIndexes;
        }

        /// <summary>
        /// Unlike the other lists, only null is checked here, so a DBNull column becomes an empty
        /// string through ToString.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            // These defaults apply when a column value is null.
            string indexName = string.Empty;
            string tableName = string.Empty;
            string userName = string.Empty;
            bool unique = false;
            bool uniqueConstraint = false;
            string dbspaceName = string.Empty;
            string remarks = string.Empty;
            string indexType = string.Empty;
            bool onPrimaryKey = false;
            bool onForeignKey = false;
            string constraintName = string.Empty;
            bool isConstraint = false;
            string fTableName = string.Empty;
            string fTableOwner = string.Empty;
            string pTableName = string.Empty;
            string pTableOwner = string.Empty;
            string fColumns = string.Empty;

            if (row["index_name"] != null)
                indexName = row["index_name"].ToString();

            if (row["table_name"] != null)
                tableName = row["table_name"].ToString();

            if (row["user_name"] != null)
                userName = row["user_name"].ToString();

            // "1" or "2" sets unique, and only "2" also sets uniqueConstraint. For example, "2"
            // sets both, "1" sets unique only, and any other value leaves both false.
            if (row["unique"] != null)
            {
                if (row["unique"].ToString() == "2" || row["unique"].ToString() == "1")
                {
                    unique = true;
                    uniqueConstraint = (row["unique"].ToString() == "2");
                }
            }

            if (row["dbspace_name"] != null)
                dbspaceName = row["dbspace_name"].ToString();

            if (row["remarks"] != null)
                remarks = row["remarks"].ToString();

            // index_type holds I.index_category, which the query's CASE labels 1 primary key, 2
            // foreign key, 3 secondary index.
            if (row["index_type"] != null)
                indexType = row["index_type"].ToString();

            // True only when index_category is 1.
            if (row["index_type"] != null)
                onPrimaryKey = row["index_type"].ToString().Equals("1");

            // True only when index_category is 2.
            if (row["index_type"] != null)
                onForeignKey = row["index_type"].ToString().Equals("2");

            if (row["constraint_name"] != null)
                constraintName = row["constraint_name"].ToString();

            // The query sets isConstraint to 1 when a SYSCONSTRAINT row references the index and
            // to 0 otherwise.
            if (row["isConstraint"] != null)
                isConstraint = row["isConstraint"].ToString().Equals("1");

            // The foreign-key fields below are filled only when the SYSFOREIGNKEY join matched;
            // otherwise they come back as empty strings.
            if (row["f_table_name"] != null)
                fTableName = row["f_table_name"].ToString();

            if (row["f_table_owner"] != null)
                fTableOwner = row["f_table_owner"].ToString();

            if (row["p_table_name"] != null)
                pTableName = row["p_table_name"].ToString();

            if (row["p_table_owner"] != null)
                pTableOwner = row["p_table_owner"].ToString();

            // f_columns is the column text from SYS.SYSFOREIGNKEYS for the matched foreign key.
            if (row["f_columns"] != null)
                fColumns = row["f_columns"].ToString();

            SAIndexData indexData =
                new SAIndexData
                {
                    UniqueIndex = unique,
                    UniqueConstraint = uniqueConstraint,
                    DBSpaceName = dbspaceName,
                    TableName = tableName,
                    Owner = userName,
                    Comment = remarks,
                    IndexType = indexType,
                    OnPrimaryKey = onPrimaryKey,
                    OnForeignKey = onForeignKey,
                    IsConstraint = isConstraint,
                    ConstraintName = constraintName,
                    ForeignKeyTableName = fTableName,
                    ForeignKeyTableOwner = fTableOwner,
                    PrimaryKeyTableName = pTableName,
                    PrimaryKeyTableOwner = pTableOwner,
                    FColumns = fColumns
                };


            // The owner and table name are passed alongside the index name, so the same index name
            // on different tables gives different TRLs.
            ITrl newTrl = new SAIndexTrl(_database, indexName, userName, tableName, indexData, Connection);
            return newTrl;
        }

        public static void Init()
        {
            // The inner select groups by every non-aggregate column because LIST joins the index's
            // column names, separated by ", ", in key order (X.sequence).
            var sb = new StringBuilder();
            // The inner joins to SYSIDXCOL and SYSTABCOL drop indexes that have no column rows.
            // The filters drop index_category 4, keep only table_type 1 with table_type_str
            // 'BASE', and exclude the owners ml_server, dbo, rs_systabgroup and sys.
            // SYSFOREIGNKEYS is matched on role, both table names and both creators to fetch
            // f_columns. p_columns is always NULL and hash_limit is always 10. The derived table a
            // is sorted by index name, table, owner and index type.
            sb.AppendLine(@"select * from (  
                      SELECT
                     CASE I.index_category
                     WHEN 1 THEN 'Primary key'
                     WHEN 2 THEN 'Foreign key'
                     WHEN 3 THEN 'Secondary index'
                     End as Catagory, 
                     CASE I.[unique] 
                     WHEN 2 THEN 'YES'
                     else 'NO'
                     end as 'Index/Constraint', 
                      LIST( C.column_name, ', ' ORDER BY X.sequence ) AS [columns], 
                      case when N.constraint_name is null then 0 else 1 end as isConstraint,
                      I.index_category as index_type, 
                      T.table_type, 
                      I.index_name,I.index_id, T.table_name,U.user_name,
                      user_name(st1.creator) as f_table_owner,
                       st1.table_name as f_table_name,
                       user_name(st2.creator) as p_table_owner,
                       st2.table_name as p_table_name,
                       sfks.columns as f_columns,
                      I.phys_index_id, N.constraint_id, I.table_id,   
                      T.creator, I.object_id,  N.constraint_name,  
                      P.existing_obj, I.[unique],    
                      NULL AS p_columns,  
                      D.dbspace_id, D.dbspace_name,    
                      IF T.clustered_index_id IS NOT NULL AND T.clustered_index_id = I.index_id THEN 'Y' ELSE 'N' ENDIF AS [clustered],    
                      10 as [hash_limit], R.remarks/*, Q.delimited_by, Q.limit ,II.index_type */
                      FROM SYS.SYSIDX I /*JOIN SYS.SYSIQIDX II on I.table_id = II.table_id and I.index_id = II.index_id   */ 
                      LEFT OUTER JOIN SYS.SYSCONSTRAINT N ON N.ref_object_id = I.object_id  
                      left outer join SYS.SYSFOREIGNKEY sfk on I.object_id = sfk.object_id
                     left outer join SYS.SYSTAB st1 on sfk.foreign_table_id = st1.table_id
                     left outer join SYS.SYSTAB st2 on sfk.primary_table_id = st2.table_id
                     left outer join SYS.SYSFOREIGNKEYS sfks on sfk.role = sfks.role AND sfks.foreign_tname = st1.table_name
                     AND sfks.primary_tname = st2.table_name
                     AND sfks.foreign_creator = user_name(st1.creator)
                     AND sfks.primary_creator = user_name(st2.creator)
                      JOIN SYS.SYSTAB T ON T.table_id = I.table_id and T.table_type_str = 'BASE'   
                      JOIN SYS.SYSUSER U ON U.user_id = T.creator   
                      LEFT OUTER JOIN SYS.SYSPROXYTAB P ON P.table_object_id = T.object_id    
                      JOIN SYS.SYSIDXCOL X ON X.table_id = I.table_id AND X.index_id = I.index_id     
                      JOIN SYS.SYSTABCOL C ON C.table_id = X.table_id AND C.column_id = X.column_id    
                      LEFT OUTER JOIN SYS.SYSDBSPACE D ON D.dbspace_id = I.dbspace_id   
                      LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = I.object_id    
                      --LEFT OUTER JOIN SYS.SYSIQTABLE IT     
                      --LEFT OUTER JOIN SYS.SYSIQINDEX Q ON Q.table_id=T.table_id AND Q.index_id = I.index_id     
                      WHERE (I.index_category not in(4)) and T.table_type IN ( 1 )
                      and U.[user_name] not in('ml_server','dbo','rs_systabgroup','sys') 
                      GROUP BY I.index_id, I.phys_index_id, N.constraint_id, I.table_id, T.creator, I.object_id, I.index_name,    
                      N.constraint_name, T.table_name, U.user_name, T.table_type, P.existing_obj, I.index_category, I.[unique],     
                      D.dbspace_id, D.dbspace_name, [clustered], [hash_limit], R.remarks,
                      st1.creator,st1.table_name,st2.creator,st2.table_name,sfks.columns/*, Q.delimited_by,     
                      Q.limit, II.index_type, II.index_owner   */ 
                      )  
                      a  
                      ORDER BY index_name,table_name,user_name, index_type; ");
            // Registered only for SQLAnywhere.
            SqlListSAIndexes.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // Fixed index 88; SelectedImageIndex reuses it.
            get { return 88; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrlType Members

        public override string Description
        {
            get { return Global.GetString("List of IQ store Indexes"); }
        }

        public override string Name
        {
            get { return Global.GetString("Indexes"); }
        }

        public bool InSchema
        {
            // True, so these indexes are treated as schema objects.
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        /// <summary>
        ///     Returns an object that internally encapsulates the object passed in. This encapsulation keeps a handle on
        ///     the TRL and the data passed in to the extent that if the cache begins to run low on memory, that TRL and
        ///     data can be freed. If data is accessed on an object after it's been freed, then a re-execution of the
        ///     TRL will take place to get a new copy fo the data. This is all transparent to the object's consumer.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlExtraColumnsAvailable Members
        /// <summary>
        /// A new list is built on every read, so one caller's changes never reach another; each
        /// entry pairs a localized caption with a key string.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("Table"), "8", true),
                    new SimpleExtraColumn(Global.GetString("Owner"), "9", false),
                    new SimpleExtraColumn(Global.GetString("Index Type"), "0", false),
                    new SimpleExtraColumn(Global.GetString("Unique"), "1", false),
                    new SimpleExtraColumn(Global.GetString("Columns"), "2", false)
                };
                return columns;
            }
        }


        #endregion ITrlExtraColumnsAvailable Members
        #endregion
    }
}
