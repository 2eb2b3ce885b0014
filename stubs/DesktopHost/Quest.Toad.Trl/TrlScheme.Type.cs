// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>The object type names used in locations (the Type part of a TrlParser).</summary>
        public static class Type
        {
            public const string Table = "TABLE";
            public const string Cluster = "CLUSTER";
            public const string View = "VIEW";
            public const string ViewWithNestedTable = "VIEWWITHNESTEDTABLE";
            public const string Synonim = "SYNONYM";
            public const string PublicSynonym = "PUBLIC SYNONYM";
            public const string Trigger = "TRIGGER";
            public const string Schema = "SCHEMA";
            public const string SchemaWithIndexType = "SCHEMAWITHINDEXTYPE";
            public const string SchemaWithCluster = "SCHEMAWITHCLUSTER";
            public const string Package = "PACKAGE";
            public const string Function = "FUNCTION";
            public const string Procedure = "PROCEDURE";
            public const string StoredProcedure = "PROCEDURE";
            public const string MaterializedView = "MATERIALIZED VIEW";
            public const string MaterializedViewLog = "MATERIALIZED VIEW LOG";
            public const string Index = "INDEX";
            public const string IndexType = "INDEXTYPE";
            public const string Column = "COLUMN";
            public const string ColumunAndColumnTypes = "COLUMNANDCOLUMNTYPES";
            public const string Sequence = "SEQUENCE";
            public const string TableSpace = "TABLESPACE";
            public const string UserDefinedType = "TYPE";
            public const string Directory = "DIRECTORY";
            public const string DbLink = "DATABASE LINK";
            public const string RecycleBin = "RECYCLEBIN";
            public const string RecycleBinDBA = "RECYCLEBINDBA";
            public const string DependenciesUses = "DEPENDENCIESUSES";
            public const string DependenciesUsedBy = "DEPENDENCIESUSEDBY";
        }
    }
}
