/*
 * Defines the DB2 type names as constants on DB2ObjectTypeInfo. Some alias the shared
 * Constants.Types values, so they always equal the names used for those types elsewhere; the rest
 * are DB2-only literals. Because they are const, each value is copied into the code that uses it
 * at compile time, so changing one requires rebuilding that code.
 */
namespace Quest.Toad.DB2
{
    partial class DB2ObjectTypeInfo
    {
        // The node type names of the DB2 scheme (the segment after the connection in a TRL path),
        // the server types, and the COLUMNS / ARCHIVE detail segments.
        public const string DB2 = "DB2";
        /// <summary>
        /// This is the same literal that SelectTableColumnsControl compares connection.Type with to
        /// choose the SYSIBM catalog.
        /// </summary>
        public const string DB2ZOS = "DB2ZOS";
        public const string Columns = "COLUMNS";
        /// <summary>
        /// From here on, a Constants.Types name on the right means the value is shared, not defined
        /// here.
        /// </summary>
        public const string View = Constants.Types.View;
        public const string Table = Constants.Types.Table;
        public const string Synonym = Constants.Types.Synonym;
        public const string Schema = Constants.Types.Schema;
        public const string Procedure = Constants.Types.Procedure;
        public const string Nickname = Constants.Types.Nickname;
        public const string Function = Constants.Types.Function;
        /// <summary>
        /// Database and LuwDatabase are different strings, so code that matches one never matches
        /// the other.
        /// </summary>
        public const string Database = "DATABASE";
        public const string Alias = Constants.Types.Alias;
        public const string Wrapper = "WRAPPER";
        public const string User = Constants.Types.User;
        public const string Trigger = Constants.Types.Trigger;
        /// <summary>
        /// LongTablespace and IndexTablespace further down are literals defined here, not shared
        /// values.
        /// </summary>
        public const string Tablespace = Constants.Types.TableSpace;
        public const string StructuredType = Constants.Types.StructuredType;
        public const string Storagegroup = Constants.Types.StorageGroup;
        public const string Server = "SERVER";
        public const string Sequence = "SEQUENCE";
        public const string Plan = "PLAN";
        public const string Package = "PACKAGE";
        public const string Method = Constants.Types.Method;
        public const string MQTable = Constants.Types.MQTable;
        public const string LuwDatabase = "LUWDATABASE";
        public const string Index = Constants.Types.Index;
        public const string Histogram = "HISTOGRAM";
        public const string GlobalVariable = "GLOBALVARIABLE";
        public const string DistinctType = Constants.Types.DistinctType;
        public const string DBPartitionGroup = "DBPARTITIONGROUP";
        public const string CursorType = Constants.Types.CursorType;
        public const string Collection = "COLLECTION";
        public const string CloneTable = Constants.Types.CloneTable;
        public const string Check = Constants.Types.Check;
        /// <summary>
        /// This member name differs in case from the shared Constants.Types.CGTTable it copies.
        /// </summary>
        public const string Cgttable = Constants.Types.CGTTable;
        /// <summary>
        /// Buffer holds BUFFERPOOL, just as IndexBuffer holds INDEXBUFFERPOOL, so search by value
        /// rather than by member name when tracing type strings.
        /// </summary>
        public const string Buffer = "BUFFERPOOL";
        public const string AuxTable = "AUXTABLE";
        /// <summary>
        /// Workload, WorkClassSet, WorkActionSet, Threshold and ServiceClass are all literals
        /// defined in this file.
        /// </summary>
        public const string Workload = "WORKLOAD";
        public const string WorkClassSet = "WORKCLASSSET";
        public const string WorkActionSet = "WORKACTIONSET";
        public const string Variable = Constants.Types.Variable;
        /// <summary>
        /// UserMapping and TypeMapping are literals, while FunctionMapping below takes the shared
        /// value.
        /// </summary>
        public const string UserMapping = "USERMAPPING";
        public const string TypeMapping = "TYPEMAPPING";
        public const string Threshold = "THRESHOLD";
        public const string Subsystem = "SUBSYSTEM";
        /// <summary>
        /// StoredProc holds STOREDPROCEDURE and is defined separately from Procedure, which takes
        /// the shared value.
        /// </summary>
        public const string StoredProc = "STOREDPROCEDURE";
        public const string ServiceClass = "SERVICECLASS";
        public const string SecurityLabel = Constants.Types.SecurityLabel;
        public const string RowType = Constants.Types.RowType;
        public const string Role = Constants.Types.Role;
        public const string Registers = "REGISTERS";
        public const string QMFQuery = "QMFQUERY";
        public const string LongTablespace = "LONGTABLESPACE";
        public const string JarObject = "JAROBJECT";
        public const string IndexTablespace = "INDEXTABLESPACE";
        public const string IndexBuffer = "INDEXBUFFERPOOL";
        public const string Group = Constants.Types.Group;
        public const string FunctionMapping = Constants.Types.FunctionMapping;
        public const string ExtTable = Constants.Types.ExtTable;
        public const string EventMonitor = Constants.Types.EventMonitor;
        public const string DatasetTemplate = "DATASETTEMPLATE";
        public const string Constraint = Constants.Types.Constraint;
        public const string BuiltInType = "BUILTINTYPE";
        public const string Authority = Constants.Types.Authority;
        public const string AssociativeArrayType = Constants.Types.AssociativeArrayType;
        public const string ArrayType = Constants.Types.ArrayType;
        public const string Archive = "ARCHIVE";
    }
}
