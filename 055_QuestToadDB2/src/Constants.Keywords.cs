/*
 * Holds string constants shared across the DB2 plug-in: the filter dialogs' category for extra
 * fields, the connection server type names, two names for the no-schema path segment, the object
 * node type names, and the BIND and REBIND option keywords. Every member is a const, so code that
 * uses them gets the value copied in when it is compiled, and a changed value reaches other
 * assemblies only after they are rebuilt.
 */
namespace Quest.Toad.DB2
{
    public static partial class Constants
    {
        /// <summary>
        /// Category under which the filter dialogs show the fields that are not in every filter.
        /// </summary>
        public const string AdditionalFieldsCategoryName = "Additional Fields";

        /// <summary>The server types of a connection (IConnection.Type).</summary>
        public const string DB2 = "DB2";
        /// <summary>
        /// Compared as an exact string against a connection's Type, so its case and the lack of any
        /// separator matter.
        /// </summary>
        public const string DB2ZOS = "DB2ZOS";

        /// <summary>The schema segment of a node path that stands for no schema (the same as NoneSchema).</summary>
        public const string QUEST_SCHEMA_PLACE_HOLDER = NoneSchema;
        /// <summary>
        /// This and the constant above both take NoneSchema's value when compiled, so the two can
        /// be used interchangeably in comparisons, and changing NoneSchema changes all three
        /// together.
        /// </summary>
        public const string PlaceHolder = NoneSchema;

        /// <summary>The node type names of object nodes (the type segment of a node path).</summary>
        public static class ObjectTypes
        {
            /// <summary>
            /// Each value spells its constant's own name, so a type segment read from a node path
            /// matches by plain string equality; for example, "TABLE" equals TABLE.
            /// </summary>
            public const string ALIAS = "ALIAS";
            public const string AUXTABLE = "AUXTABLE";
            public const string CGTTABLE = "CGTTABLE";
            public const string CONSTRAINT = "CONSTRAINT";
            public const string DATASETTEMPLATE = "DATASETTEMPLATE";
            public const string EXTTABLE = "EXTTABLE";
            public const string FUNCTION = "FUNCTION";
            public const string INDEXEXTENSION = "INDEXEXTENSION";
            public const string MASK = "MASK";
            public const string MQTABLE = "MQTABLE";
            public const string NICKNAME = "NICKNAME";
            public const string PACKAGE = "PACKAGE";
            /// <summary>
            /// A separate type from PACKAGE, so code that matches packages by their type segment
            /// treats the two as different nodes.
            /// </summary>
            public const string PLSQLPACKAGE = "PLSQLPACKAGE";
            public const string PROCEDURE = "PROCEDURE";
            public const string ROWPERMISSION = "ROWPERMISSION";
            public const string ROWTYPE = "ROWTYPE";
            public const string SCHEMA = "SCHEMA";
            public const string SEQUENCE = "SEQUENCE";
            public const string STRUCTUREDTYPE = "STRUCTUREDTYPE";
            public const string SYNONYM = "SYNONYM";
            public const string TABLE = "TABLE";
            public const string TRANSFORM = "TRANSFORM";
            public const string USAGELIST = "USAGELIST";
            public const string VARIABLE = "VARIABLE";
            public const string VIEW = "VIEW";
        }

        /// <summary>
        /// BIND and REBIND option keywords, as written in the command and shown in the package
        /// property descriptions.
        /// </summary>
        public static class Keywords
        {
            /// <summary>
            /// Each value is the keyword as written in a BIND or REBIND command, so the same string
            /// serves as command text and as a property label.
            /// </summary>
            public const string ACTION = "ACTION";
            public const string APREUSE = "APREUSE";
            public const string BLOCKING = "BLOCKING";
            public const string CLIPKG = "CLIPKG";
            public const string COMMENT = "COMMENT";
            public const string CONCURRENTACCESSRESOLUTION = "CONCURRENTACCESSRESOLUTION";
            public const string DATETIME = "DATETIME";
            public const string DEGREE = "DEGREE";
            public const string DYNAMICRULES = "DYNAMICRULES";
            public const string EXPLAIN = "EXPLAIN";
            public const string EXPLSNAP = "EXPLSNAP";
            public const string FEDERATED = "FEDERATED";
            /// <summary>
            /// Keeps its underscore in both name and value, unlike other multi-word keywords such
            /// as CONCURRENTACCESSRESOLUTION.
            /// </summary>
            public const string FEDERATED_ASYNCHRONY = "FEDERATED_ASYNCHRONY";
            public const string FUNCPATH = "FUNCPATH";
            public const string GRANT = "GRANT";
            public const string INSERT = "INSERT";
            public const string ISOLATION = "ISOLATION";
            public const string OPTPROFILE = "OPTPROFILE";
            public const string OWNER = "OWNER";
            public const string QUALIFIER = "QUALIFIER";
            public const string QUERYOPT = "QUERYOPT";
            public const string REOPT = "REOPT";
            public const string REPLVER = "REPLVER";
            public const string RESOLVE = "RESOLVE";
            public const string SQLERROR = "SQLERROR";
            public const string SQLWARN = "SQLWARN";
            public const string STATICREADONLY = "STATICREADONLY";
            public const string VALIDATE = "VALIDATE";
        }
    }
}
