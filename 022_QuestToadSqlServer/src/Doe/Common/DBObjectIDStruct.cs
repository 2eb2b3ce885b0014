/*
 * Names one database object by its database, schema, object name and object kind.
 */
using Quest.Toad.Db;

namespace Quest.Toad.SqlServer.Doe.Common
{
    /// <summary>Names a database object: its database, schema, name and kind.</summary>
    public struct DBObjectIDStruct
    {
        public DBObjectIDStruct(string databaseName, string schemaName, string objectName, ToadObjectType objectType)
        {
            DatabaseName = databaseName;
            SchemaName = schemaName;
            ObjectName = objectName;
            ObjectType = objectType;
        }

        /// <summary>
        /// The fields are public and writable, and as a struct the value is copied whenever it is
        /// assigned or passed.
        /// </summary>
        public string DatabaseName;
        public string SchemaName;
        public string ObjectName;
        public ToadObjectType ObjectType;
    }
}
