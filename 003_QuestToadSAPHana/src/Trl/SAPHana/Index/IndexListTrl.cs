/*
 * Lists the indexes of one schema, excluding fulltext indexes. Init registers the query on the
 * shared ListIndexes statement, and each instance binds the schema as its single parameter. The
 * base machinery passes every result row to CreateTrl. CreateTrl reads the row into an IndexData,
 * deriving uniqueness and a reduced type from INDEX_TYPE, and wraps it with schema and index name
 * in an IndexTrl. ExtraColumnsAvailable offers Table and Table Owner as optional display columns.
 */
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Index
{
    using System;
    using Quest.FastData;
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Trl.Base;
    using Quest.Toad.SAPHana.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;
    using System.Data;

    public sealed class IndexListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Empty until Init runs; shared by every instance and every schema.
        /// </summary>
        public static readonly Sql ListIndexes = new Sql(typeof(IndexListTrl), "ListIndexes", "List available indexes in a schema or database.");

        public IndexListTrl(string schema, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(IndexListTrl), schema, null, null, null, conn), conn)
        {
            this.Sql = ListIndexes;
            this.Parameters = new object[] { schema };
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            // The left join to OWNERSHIP keeps indexes whose table has no TABLE ownership row,
            // leaving their owner and table schema null; rows are sorted by index name.
            sb.Append(@"SELECT DISTINCT
                  I.SCHEMA_NAME,I.INDEX_NAME,I.INDEX_TYPE,
                  I.TABLE_NAME,TTO.OWNER_NAME AS TABLE_OWNER,
                  TTO.SCHEMA_NAME AS TABLE_SCHEMA_NAME,'' as COLUMNS
                  FROM INDEXES I 
                  LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_TYPE='TABLE' AND I.SCHEMA_NAME=TTO.SCHEMA_NAME
                  AND I.TABLE_NAME=TTO.OBJECT_NAME
                  WHERE I.SCHEMA_NAME = {{StringQuote(?)}}
                  AND I.INDEX_TYPE != 'FULLTEXT'
                  ORDER BY I.INDEX_NAME ASC");

            ListIndexes.Add(sb.ToString(), "SAP Hana", "1.0.0");
        }

        #region BaseSqlTrl overrides

        protected override ITrl CreateTrl(FastRow row)
        {
            IndexTrl indexTrl = null;
            string rowSchemaName = string.Empty;
            string rowIndexName = string.Empty;
            string rowColumns = string.Empty;
            string rowTableSchemaName = string.Empty;
            string rowTableName = string.Empty;
            string rowTableOwner = string.Empty;

            string rowIndexType = string.Empty;
            string rowIndexTypeIndented = string.Empty;

            bool rowIsUnique = false;

            if (row["TABLE_SCHEMA_NAME"] != null)
                rowTableSchemaName = row["TABLE_SCHEMA_NAME"].ToString();

            // Each column is copied only when non-null, so absent values stay empty strings.
            if (row["SCHEMA_NAME"] != null)
                rowSchemaName = row["SCHEMA_NAME"].ToString();

            if (row["INDEX_NAME"] != null)
                rowIndexName = row["INDEX_NAME"].ToString();

            if (row["TABLE_NAME"] != null)
                rowTableName = row["TABLE_NAME"].ToString();

            if (row["TABLE_OWNER"] != null)
                rowTableOwner = row["TABLE_OWNER"].ToString();
            

            if (row["INDEX_TYPE"] != null)
            {
                rowIndexType = row["INDEX_TYPE"].ToString();

                // Uniqueness is a case-insensitive substring test, so a type such as "UNIQUE
                // CPBTREE" yields true.
                rowIsUnique = rowIndexType.IndexOf("UNIQUE", System.StringComparison.InvariantCultureIgnoreCase) >= 0;

                // CPBTREE is tested first because it contains "BTREE"; in the other order
                // "CPBTREE" would be reported as BTREE. For example, "UNIQUE CPBTREE" gives
                // CPBTREE and "BTREE" gives BTREE, while a type containing neither leaves the
                // reduced type empty.
                if (rowIndexType.IndexOf("CPBTREE", System.StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    rowIndexTypeIndented = "CPBTREE";
                }
                else if (rowIndexType.IndexOf("BTREE", System.StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    rowIndexTypeIndented = "BTREE";
                }
            }

            // IndexType here holds only the reduced value, not the full INDEX_TYPE text.
            IndexData dataIndex = new IndexData() { TableSchema = rowTableSchemaName, TableName = rowTableName, TableOwner = rowTableOwner, IsUnique = rowIsUnique, IndexType = rowIndexTypeIndented};
            
            // The index's own schema goes into the location, while the table's schema travels in
            // IndexData.
            indexTrl = new IndexTrl(rowSchemaName, rowIndexName, dataIndex, this.Connection);
            return indexTrl;
        }

        public override String Description
        {
            get { return "List of Indexes"; }
        }

        public override string Name
        {
            get { return "Indexes"; }
        }
        #endregion

        #region ITrlContainer Members

        public bool InSchema
        {
            get { return true; }
        }
        #endregion


        #region ITrlImages Members

        public string ParentDescription
        {
            get { return null; }
        }
        #endregion

        #region ITrlType Members

        public string SubFolder
        {
            get { return null; }
        }
        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)ToadImages.Index;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return (int)ToadImages.Index;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
        #endregion


        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // A new list is built on each read, so a caller may change it without affecting
                // later reads.
                List<TrlExtraColumn> list 
                    = new List<TrlExtraColumn>{
                    new SimpleExtraColumn(Global.GetString("Table"), "3", true),
                    new SimpleExtraColumn(Global.GetString("Table Owner"), "4", true)
                };
                return list;
            }
        }
    }
}
