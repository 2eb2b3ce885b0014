/*
 * Represents one index in the tree and produces its DDL. Construction keeps the IndexData only
 * when one is passed, and Clone rebuilds the object from schema, name and that same data.
 * GetDropSql and GenerateRebuildSQL quote schema and name through the connection's SAP HANA
 * scheme. GetTrls exposes a single columns child. Each dependency member builds a fresh
 * ObjectDependencyTrl for one direction and fetches from it. Init registers the column-listing
 * query on a shared static statement.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Index
{
    using System;
    using System.Data;
    using System.Text;
    using Quest.Toad.Cache;
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Doe;
    using Quest.Toad.SAPHana.Trl.Base;
    using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
    using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
    using Quest.Toad.SAPHana.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public sealed class IndexTrl : BaseSchemaObjectTrl, ITrlDrop, ICloneable, IIndexRebuildSQLGenerator, ITrlDependencies
    {
        /// <summary>
        /// Takes two parameters in order, schema then index name, filling the two
        /// {{StringQuote(?)}} placeholders.
        /// </summary>
        public static readonly Sql SqlListIndexColumns = new Sql(typeof(IndexTrl), "SqlListIndexColumns", "List index columns");

        private IndexData extraData;

        public IndexData ExtraData
        {
            get { return this.extraData; }
        }

        public IndexTrl(string schema, string name, Object extraData, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(IndexTrl), schema, name, null, extraData, conn), conn)
        {
            // Any other type, or null, leaves extraData null, so ExtraData must be null-checked by
            // callers.
            if (null != extraData && extraData is IndexData)
            {
                this.extraData = (IndexData)extraData;
            }
        }

        public static void Init()
        {
            StringBuilder sb = new StringBuilder();
            // The left join to INDEX_COLUMNS yields one row per index column; ASCENDING_ORDER maps
            // TRUE to ASC and FALSE to DESC, and any other value becomes null.
            sb.Append(@"SELECT DISTINCT
                  I.SCHEMA_NAME,I.INDEX_NAME,I.INDEX_TYPE,
                  I.TABLE_NAME,TTO.OWNER_NAME AS TABLE_OWNER,
                  COLS.COLUMN_NAME,COLS.CONSTRAINT,COLS.POSITION,
                  CASE WHEN COLS.ASCENDING_ORDER='FALSE' THEN 'DESC'
                       WHEN COLS.ASCENDING_ORDER='TRUE' THEN 'ASC'
                       END AS ASCENDING_ORDER
                  FROM INDEXES I 
                  LEFT JOIN OWNERSHIP TTO ON TTO.OBJECT_TYPE='TABLE' AND I.SCHEMA_NAME=TTO.SCHEMA_NAME
                  AND I.TABLE_NAME=TTO.OBJECT_NAME
                  LEFT JOIN INDEX_COLUMNS COLS ON I.INDEX_OID=COLS.INDEX_OID
                  WHERE I.SCHEMA_NAME = {{StringQuote(?)}} AND I.INDEX_NAME={{StringQuote(?)}}");

            SqlListIndexColumns.Add(sb.ToString(), "SAP Hana", "1.0.0");
        }
        
        public override String SubFolder
        {
            get
            {
                return null;
            }
        }
        
        public override int ImageIndex
        {
            get
            {
                return (int)ToadImages.Index;
            }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("Index - ") + Parser.DatabaseObject;
            }
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            // The cast throws InvalidCastException when the connection's scheme is not a
            // SAPHanaScheme.
            SAPHanaScheme scheme = (SAPHanaScheme)Connection.Scheme;
            string schemaSql = scheme.GetQuotedObjectName(Connection, Parser.Schema);
            string objectName = scheme.GetQuotedObjectName(Connection, Name);

            return string.Format("DROP INDEX {0}.{1}", schemaSql, objectName);
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The new object shares the same IndexData instance, so changes to it show in both.
            return new IndexTrl(Parser.Schema, Name, ExtraData, Connection);
        }
        #endregion

        #region BaseTrl overrides

        public override TrlCollection GetTrls()
        {
            TrlCollection collection = new TrlCollection();
            // The index's only child node is the columns list built by IndexTab.
            collection.Insert(0, IndexTab.CreateColumnsTrl(this));
            return collection;
        }
        #endregion

        /// <summary>
        /// Gets the objects this index uses
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get {
                // A new ObjectDependencyTrl is built on every read; nothing is kept between reads.
                return new ObjectDependencyTrl(this, Connection, ObjDependency.INDEX, DependencyType.DependUses);
            }
        }

        /// <summary>
        /// Gets the objects that use this index
        /// </summary>
        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new ObjectDependencyTrl(this, Connection, ObjDependency.INDEX, DependencyType.DependUsedBy);
            }
        }

        public Quest.Toad.Trl.TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }
        
        public Quest.Toad.Trl.TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        public string GenerateRebuildSQL()
        {
            SAPHanaScheme scheme = (SAPHanaScheme)Connection.Scheme;
            string schemaSql = scheme.GetQuotedObjectName(Connection, Parser.Schema);
            string objectName = scheme.GetQuotedObjectName(Connection, Name);
            // Uses the same quoting as GetDropSql, giving ALTER INDEX schema.name REBUILD.
            return string.Format("ALTER INDEX {0}.{1} REBUILD", schemaSql, objectName);
        }
    }
}
