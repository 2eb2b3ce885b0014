/*
 * Holds a table alias together with base table, schema and catalog names as a plain mutable value
 * object that makes no driver calls.
 */
namespace Quest.Toad.NativeOdbc
{
    public sealed class OdbcSqlInfo
    {

        /// <summary>
        /// Stores the arguments as given without checking them, so any may be null or empty, and
        /// each can be replaced later through its setter.
        /// </summary>
        public OdbcSqlInfo(string tableAlias, string baseTableName, string baseSchemaName, string baseCatalogName)
        {
            this.tableAlias = tableAlias;
            this.baseTableName = baseTableName;
            this.baseSchemaName = baseSchemaName;
            this.baseCatalogName = baseCatalogName;
        }

        string tableAlias;
        public string TableAlias
        {
            get { return tableAlias; }
            set { tableAlias = value; }
        }
        string baseTableName;
        public string BaseTableName
        {
            get { return baseTableName; }
            set { baseTableName = value; }
        }
        string baseSchemaName;
        public string BaseSchemaName
        {
            get { return baseSchemaName; }
            set { baseSchemaName = value; }
        }
        string baseCatalogName;
        public string BaseCatalogName
        {
            get { return baseCatalogName; }
            set { baseCatalogName = value; }
        }
    }
}
