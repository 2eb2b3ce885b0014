/*
 * Maps DB2 catalog type codes and type names onto Toad object and column-type enums, and holds the
 * version thresholds those mappings test. A one-letter data-type metatype goes through
 * GetDataTypeObjectTypeByDataTypeMetaType to one of the Types strings, and GetToadDataType turns
 * such a string into a ToadObjectType. ConvertToCnsTypeInd turns a column type name into a
 * DataTypeInd. SupportsInlineLength combines the connection's IsLuw/IsZos checks with the Versions
 * fields. Nothing here keeps state beyond constants and static readonly fields, so the methods can
 * be called in any order.
 */
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.Db;
using System;

namespace Quest.Toad.DB2
{
    /// <summary>
    ///     Constants for DB2
    /// </summary>
    public static partial class Constants
    {
        /// <summary>
        /// if not neeed value to schema => "QUEST_SCHEMA_PLACE_HOLDER" will be generated
        /// </summary>
        public const string NoneSchema = "QUEST_SCHEMA_PLACE_HOLDER";

        /// <summary>
        /// Same text as DataTypes.INTEGER, so ConvertToCnsTypeInd maps this default to
        /// DataTypeInd.INTEGER.
        /// </summary>
        public const string DefaultColumnType = "INTEGER";

        /// <summary>
        /// GetToadDataType matches these uppercase keys exactly and case-sensitively. A key without
        /// a case there only resolves if ToadObjectType has a member of the same name, ignoring
        /// case; otherwise it becomes UNKNOWN. CGTTable, SessionUser, Method, Condition, UsageList,
        /// EventMonitor, CloneTable, ExtTable, JarObjects, Authority and the key/check constants
        /// are among those without a case.
        /// </summary>
        public static class Types
        {
            public const string Alias = "ALIAS";


            public const string Table = "TABLE";

            public const string CGTTable = "CGTTABLE";

            public const string TableSpace = "TABLESPACE";

            public const string SecurityLabelComponent = "SECURITYLABELCOMPONENT";
            public const string SecurityPolicy = "SECURITYPOLICY";
            public const string SecurityLabel = "SECURITYLABEL";
            public const string TrustedContext = "TRUSTEDCONTEXT";
            public const string AuditPolicy = "AUDITPOLICY";
            public const string Role = "ROLE";
            public const string User = "USER";
            public const string Group = "GROUP";
            public const string Mask = "MASK";
            public const string RowPermission = "ROWPERMISSION";
            public const string IndexExtension = "INDEXEXTENSION";
            public const string Variable = "VARIABLE";
            public const string Transform = "TRANSFORM";
            public const string PlSqlPackage = "PLSQLPACKAGE";
            public const string SessionUser = "SESSIONUSER";
            public const string Index = "INDEX";
            public const string Trigger = "TRIGGER";
            public const string Function = "FUNCTION";
            public const string Procedure = "PROCEDURE";
            public const string Method = "METHOD";
            public const string Module = "MODULE";
            public const string CursorType = "CURSORTYPE";
            public const string RowType = "ROWTYPE";
            public const string ArrayType = "ARRAYTYPE";
            public const string AssociativeArrayType = "ASSOCIATIVEARRAYTYPE";
            public const string StructuredType = "STRUCTUREDTYPE";
            public const string DistinctType = "DISTINCTTYPE";

            public const string FunctionMapping = "FUNCTIONMAPPING";

            /// <summary>
            /// The value is SERVER, not FEDERATEDSERVER. GetToadDataType maps exactly "SERVER" to
            /// ToadObjectType.FEDERATEDSERVER, while LUWDATABASE, ZOSDATABASE and SUBSYSTEM map to
            /// ToadObjectType.SERVER.
            /// </summary>
            public const string FederatedServer = "SERVER";
            public const string Condition = "CONDITION";
            public const string UsageList = "USAGELIST";
            public const string StorageGroup = "STORAGEGROUP";
            public const string Schema = "SCHEMA";
            public const string EventMonitor = "EVENTMONITOR";
            public const string Synonym = "SYNONYM";
            public const string View = "VIEW"; 
            /// <summary>
            /// KeyPrimary, KeyUnique, KeyForeign and Check have no case in GetToadDataType and rely
            /// only on its enum-name fallback.
            /// </summary>
            public const string KeyPrimary = "KEYPRIMARY";
            public const string KeyUnique = "KEYUNIQUE";
            public const string KeyForeign = "KEYFOREIGN";
            public const string Check = "CHECK";
            public const string Constraint = "CONSTRAINT";
            public const string Nickname = "NICKNAME";
            public const string CloneTable = "CLONETABLE";
            public const string MQTable = "MQTABLE";
            public const string ExtTable = "EXTTABLE";
            public const string SysdataType = "SYSDATATYPE";
            /// <summary>
            /// The value is singular (JAROBJECT) although the name is plural, so the enum-name
            /// fallback would need a member called JAROBJECT.
            /// </summary>
            public const string JarObjects = "JAROBJECT";
            public const string Authority = "AUTHORITY";

            /// <summary>
            /// Picks a Types key from only the first character of a data-type metatype. For example
            /// "R" gives STRUCTUREDTYPE, which GetToadDataType then maps to
            /// ToadObjectType.STRUCTUREDTYPE. Because only the first character is read, "RX" also
            /// gives STRUCTUREDTYPE.
            /// </summary>
            public static string GetDataTypeObjectTypeByDataTypeMetaType(string metatype, IConnection connection)
            {
                // Both arguments are checked before either is used, so a null connection throws
                // even when metatype alone would already lead to NotSupportedException.
                if (metatype == null)
                {
                    throw new ArgumentNullException(nameof(metatype));
                }

                if (connection == null)
                {
                    throw new ArgumentNullException(nameof(connection));
                }

                // Only LUW connections are decoded; any other connection falls through to
                // NotSupportedException. On an LUW connection an empty metatype throws
                // IndexOutOfRangeException from metatype[0], not NotSupportedException.
                if (connection.IsLuw())
                {
                    // This is a char comparison and is case-sensitive, so a lowercase 'r' reaches
                    // the throw below.
                    switch (metatype[0])
                    {
                        case 'A':
                            return ArrayType;
                        case 'C':
                            return CursorType;
                        case 'F':
                            return RowType;
                        case 'L':
                            return AssociativeArrayType;
                        case 'R':
                            return StructuredType;
                        case 'T':
                            return DistinctType;
                    }
                }

                // Reached for non-LUW connections, and for a first character other than A, C, F,
                // L, R or T.
                throw new NotSupportedException();
            }

            /// <summary>
            ///     Gets the toad data type.
            /// </summary>
            /// <param name="type">The type.</param>
            /// <returns></returns>
            public static ToadObjectType GetToadDataType(string type)
            {
                // A C# string switch is exact and case-sensitive, so only the uppercase spellings
                // hit these cases. Mixed-case input falls to the default branch.
                switch (type)
                {
                    case DistinctType:
                        return ToadObjectType.DISTINCTTYPE;
                    case AssociativeArrayType:
                        return ToadObjectType.ASSOCIATIVEARRAYTYPE;
                    case ArrayType:
                        return ToadObjectType.ARRAYTYPE;
                    case CursorType:
                        return ToadObjectType.CURSORTYPE;
                    case RowType:
                        return ToadObjectType.ROWTYPE;
                    // EVENT is not a Types key; catalog events are reported as
                    // ToadObjectType.SUBSCRIPTION.
                    case "EVENT":
                        return ToadObjectType.SUBSCRIPTION;
                    case TableSpace:
                        return ToadObjectType.TABLESPACE;
                    case Table:
                        return ToadObjectType.TABLE;
                    case Index:
                        return ToadObjectType.INDEX;
                    case MQTable:
                        return ToadObjectType.MQTABLE;
                    case Role:
                        return ToadObjectType.ROLE;
                    // AUXTABLE is treated as an ordinary TABLE.
                    case "AUXTABLE":
                        return ToadObjectType.TABLE;
                    // BUFFER maps to PARTITION, not to a buffer-specific member.
                    case "BUFFER":
                        return ToadObjectType.PARTITION;
                    case StructuredType:
                        return ToadObjectType.STRUCTUREDTYPE;
                    case Synonym:
                        return ToadObjectType.SYNONYM;
                    case Schema:
                        return ToadObjectType.SCHEMA;
                    case Constraint:
                        return ToadObjectType.CONSTRAINT;
                    case View:
                        return ToadObjectType.VIEW;
                    case "SEQUENCE":
                        return ToadObjectType.SEQUENCE;
                    case "DATABASE":
                        return ToadObjectType.DATABASE;
                    case Nickname:
                        return ToadObjectType.NICKNAME;
                    case Function:
                        return ToadObjectType.FUNCTION;
                    case Procedure:
                        return ToadObjectType.PROCEDURE;
                    case Alias:
                        return ToadObjectType.ALIAS;
                    case Trigger:
                        return ToadObjectType.TRIGGER;
                    case User:
                        return ToadObjectType.USER;
                    case Group:
                        return ToadObjectType.GROUP;
                    case "COLLECTION":
                        return ToadObjectType.COLLECTION;
                    case "WRAPPER":
                        return ToadObjectType.WRAPPER;
                    case StorageGroup:
                        return ToadObjectType.STORAGEGROUP;
                    case "DBPARTITIONGROUP":
                        return ToadObjectType.DBPARTITIONGROUP;
                    // These three names collapse to ToadObjectType.SERVER. The FederatedServer key
                    // "SERVER" instead yields FEDERATEDSERVER.
                    case "LUWDATABASE":
                    case "ZOSDATABASE":
                    case "SUBSYSTEM":
                        return ToadObjectType.SERVER;
                    case SecurityLabelComponent:
                        return ToadObjectType.SECURITYLABELCOMPONENT;
                    case SecurityPolicy:
                        return ToadObjectType.SECURITYPOLICY;
                    case SecurityLabel:
                        return ToadObjectType.SECURITYLABEL;
                    case TrustedContext:
                        return ToadObjectType.TRUSTEDCONTEXT;
                    case AuditPolicy:
                        return ToadObjectType.AUDITPOLICY;
                    case Mask:
                        return ToadObjectType.MASK;
                    case RowPermission:
                        return ToadObjectType.ROWPERMISSION;
                    case IndexExtension:
                        return ToadObjectType.INDEXEXTENSION;
                    case Variable:
                        return ToadObjectType.VARIABLE;
                    case Transform:
                        return ToadObjectType.TRANSFORM;
                    case PlSqlPackage:
                        return ToadObjectType.PLSQLPACKAGE;
                    case Module:
                        return ToadObjectType.MODULE;
                    case FunctionMapping:
                        return ToadObjectType.FUNCTIONMAPPING;
                    case FederatedServer:
                        return ToadObjectType.FEDERATEDSERVER;
                    case SysdataType:
                        return ToadObjectType.SYSDATATYPE;
                    default:
                        //try to automatch missing enum value
                        ToadObjectType enumValue;

                        // Fallback uses Enum.TryParse with ignoreCase true, so "table" or
                        // "Sequence" still resolve by member name. Because the fallback ignores
                        // case and the switch does not, "server" yields ToadObjectType.SERVER
                        // while "SERVER" yields FEDERATEDSERVER. A null type lands here and
                        // TryParse returns false, giving UNKNOWN. An integer string such as "3"
                        // parses to that numeric value.
                        return Enum.TryParse(
                            type,
                            true,
                            out enumValue)
                            ? enumValue : ToadObjectType.UNKNOWN;
                }
            }
        }

        /// <summary>
        /// data types durring connection generation
        /// </summary>
        public static class DataTypes
        {
            /// <summary>
            /// The spellings are uppercase with single spaces. ConvertToCnsTypeInd accepts these
            /// plus a few synonyms, matching them exactly.
            /// </summary>
            public const string BIGINT = "BIGINT";
            public const string CHARACTER = "CHARACTER";
            public const string DATE = "DATE";
            public const string DECIMAL = "DECIMAL";
            public const string DOUBLE = "DOUBLE";
            public const string INTEGER = "INTEGER";
            public const string REAL = "REAL";
            public const string SMALLINT = "SMALLINT";
            public const string TIME = "TIME";
            /// <summary>
            /// There is no case for DB2SECURITYLABEL in ConvertToCnsTypeInd, so it converts to
            /// DataTypeInd.Unknown.
            /// </summary>
            public const string DB2SECURITYLABEL = "DB2SECURITYLABEL";
            public const string TIMESTAMP = "TIMESTAMP";
            public const string BLOB = "BLOB";
            public const string DBCLOB = "DBCLOB";
            public const string CLOB = "CLOB";
            public const string XML = "XML";
            public const string VARCHAR = "VARCHAR";
            /// <summary>
            /// The embedded single space is part of the match; "LONG  VARCHAR" with two spaces, or
            /// "LONGVARCHAR", converts to Unknown.
            /// </summary>
            public const string LONG_VARCHAR = "LONG VARCHAR";
            public const string GRAPHIC = "GRAPHIC";
            public const string VARGRAPHIC = "VARGRAPHIC";
            public const string LONG_VARGRAPHIC = "LONG VARGRAPHIC";
            public const string DECFLOAT = "DECFLOAT";
            public const string BINARY = "BINARY";
            public const string VARBINARY = "VARBINARY";
            public const string ROWID = "ROWID";
            public const string TIMESTAMP_WITH_TIME_ZONE = "TIMESTAMP WITH TIME ZONE";
            /// <summary>
            /// Like DB2SECURITYLABEL, BOOLEAN has no case in ConvertToCnsTypeInd and converts to
            /// DataTypeInd.Unknown.
            /// </summary>
            public const string BOOLEAN = "BOOLEAN";

            /// <summary>
            /// Matches a type name exactly and case-sensitively. Short forms share a result with
            /// their long forms: CHAR with CHARACTER, DEC and NUMERIC with DECIMAL, INT with
            /// INTEGER, and BINARY LARGE OBJECT with BLOB. FLOAT stays separate from DOUBLE and
            /// REAL. Unmatched input becomes DataTypeInd.Unknown, including null, lowercase
            /// "varchar" and a name with a length suffix such as "VARCHAR(10)".
            /// </summary>
            public static DataTypeInd ConvertToCnsTypeInd(string type)
            {
                switch (type)
                {
                    case BIGINT:
                        return DataTypeInd.BIGINT;
                    case BINARY:
                        return DataTypeInd.Binary;
                    case "BINARY LARGE OBJECT":
                    case BLOB:
                        return DataTypeInd.BLOB;
                    case "CHAR":
                    case CHARACTER:
                        return DataTypeInd.Char;
                    case CLOB:
                        return DataTypeInd.CLOB;
                    case DATE:
                        return DataTypeInd.Date;
                    case DBCLOB:
                        return DataTypeInd.DBCLOB;
                    case DECFLOAT:
                        return DataTypeInd.DECFLOAT;
                    case "DEC":
                    case "NUMERIC":
                    case DECIMAL:
                        return DataTypeInd.Decimal;
                    case DOUBLE:
                        return DataTypeInd.Double;
                    case "FLOAT":
                        return DataTypeInd.Float;
                    case GRAPHIC:
                        return DataTypeInd.GRAPHIC;
                    case "INT":
                    case "INTEGER":
                        return DataTypeInd.INTEGER;
                    case LONG_VARCHAR:
                        return DataTypeInd.LONG_VARCHAR;
                    case LONG_VARGRAPHIC:
                        return DataTypeInd.LONG_VARGRAPHIC;
                    case REAL:
                        return DataTypeInd.Real;
                    case ROWID:
                        return DataTypeInd.ROWID;
                    case SMALLINT:
                        return DataTypeInd.SMALLINT;
                    case TIME:
                        return DataTypeInd.Time;
                    case TIMESTAMP:
                        return DataTypeInd.Timestamp;
                    case TIMESTAMP_WITH_TIME_ZONE:
                        return DataTypeInd.TIMESTAMP_TZ;
                    case VARBINARY:
                        return DataTypeInd.VARBINARY;
                    case VARCHAR:
                        return DataTypeInd.VarChar;
                    case VARGRAPHIC:
                        return DataTypeInd.VARGRAPHIC;
                    case XML:
                        return DataTypeInd.XML;
                    case "UNKNOWN":
                        return DataTypeInd.Unknown;
                    // Unlike the other keys, this one is mixed case with a space and must be
                    // passed exactly as "Distinct Type".
                    case "Distinct Type":
                        return DataTypeInd.Distinct;
                }

                return DataTypeInd.Unknown;
            }

            /// <summary>
            /// Because &amp;&amp; binds tighter than ||, the LOB test reads as (LUW and version ≥
            /// 9.7) or (zOS and version ≥ 10.0). An LUW 9.5 server gives false, while LUW 10.5 or
            /// zOS 10.0 gives true. XML needs only an LUW connection, at any version. Every other
            /// type, including null, returns false without reading connection.
            /// </summary>
            public static bool SupportsInlineLength(string type, IConnection connection)
            {
                switch (type)
                {
                    case BLOB:
                    case CLOB:
                    case DBCLOB:
                        return connection.IsLuw() && connection.Version >= Versions.V97 || connection.IsZos() && connection.Version >= Versions.V10;
                    case XML:
                        return connection.IsLuw();
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// These are static readonly rather than const because a DatabaseVersion instance cannot be
        /// a compile-time constant. Both two-part and three-part constructors are used; for example
        /// V971 is 9.7.1 and V10504 is 10.5.4.
        /// </summary>
        public static class Versions
        {
            public static readonly DatabaseVersion V8 = new DatabaseVersion(8, 0);
            public static readonly DatabaseVersion V817 = new DatabaseVersion(8, 1, 7);
            public static readonly DatabaseVersion V9 = new DatabaseVersion(9, 0);
            public static readonly DatabaseVersion V91 = new DatabaseVersion(9, 1);
            public static readonly DatabaseVersion V95 = new DatabaseVersion(9, 5);
            public static readonly DatabaseVersion V97 = new DatabaseVersion(9, 7);
            public static readonly DatabaseVersion V971 = new DatabaseVersion(9, 7, 1);
            public static readonly DatabaseVersion V98 = new DatabaseVersion(9, 8);
            /// <summary>
            /// Holds the same 9.8 numbers as V98, so a threshold test against either gives the same
            /// answer.
            /// </summary>
            public static readonly DatabaseVersion VpureScale = new DatabaseVersion(9, 8);
            public static readonly DatabaseVersion V10 = new DatabaseVersion(10, 0);
            public static readonly DatabaseVersion V105 = new DatabaseVersion(10, 5);
            public static readonly DatabaseVersion V10504 = new DatabaseVersion(10, 5, 4);
            public static readonly DatabaseVersion V11 = new DatabaseVersion(11, 0);
            public static readonly DatabaseVersion V111 = new DatabaseVersion(11, 1);
            public static readonly DatabaseVersion V115 = new DatabaseVersion(11, 5);
            public static readonly DatabaseVersion V12 = new DatabaseVersion(12, 0);
        }
    }
}
