/*
 * Models a DB2 data type in one of two ways: as a type code with length (Precision), scale,
 * subtype, string unit and locator flag, or as a reference to a user type through a NodeId.
 * Wherever the NodeId is tested, a non-null NodeId takes precedence over the type code. Static
 * helpers map type names to codes (SwitchType) and back (TypeName) and sort codes into families.
 * ShortDefinition and Definition build the DDL text from the fields, and GetFriendlyName, ToString
 * and IsEqualToStr reuse that text. CastingSupport starts from IsEquals, and CheckProperties
 * reports missing or inconsistent lengths and scales.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// The data type of a column, parameter, variable or field: a built-in type with its length
    /// (Precision), scale and subtype, or a user type named by Custom.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CNS2Datatype : ICloneable, IModelDifferences
    {
        /// <summary>The type code a DDL parse gives a type that refers to a user type.</summary>
        public const DataTypeInd DatatypeCATTypeCustom = DataTypeInd.Custom;

        /// <summary>
        /// The FOR_..._DATA names are aliases holding the same values as BIT, MIXED and SBCS, and
        /// NONE and None are both 0. Definition writes BIT, MIXED and SBCS as FOR ... DATA and the
        /// CCSID members as CCSID clauses.
        /// </summary>
        public enum SubtypeInd
        {
            NONE = 0,
            None = NONE,
            BIT,
            FOR_BIT_DATA = BIT,
            MIXED,
            FOR_MIXED_DATA = MIXED,
            SBCS,
            FOR_SBCS_DATA = SBCS,
            CCSID_1200,
            CCSID_1208,
        }

        /// <summary>
        /// None means no unit is written; for any other value ShortDefinition writes the member's
        /// name after the length.
        /// </summary>
        public enum StringUnitInd
        {
            None = 0,
            OCTETS,
            CODEUNITS16,
            CODEUNITS32,
        }

        /// <summary>
        /// Excluded from both binary and data-contract serialization, so a deserialized instance
        /// has no parent until Parent is set.
        /// </summary>
        [NonSerialized]
        private ICNSNode m_parent;
        [DataMember]
        private DataTypeInd m_typeInd;
        /// <summary>
        /// Unknown means "same as m_typeInd"; see BaseTypeInd.
        /// </summary>
        [DataMember]
        private DataTypeInd m_baseTypeInd;
        [DataMember]
        private int m_nPrecision;
        [DataMember]
        private int m_nScale;
        [DataMember]
        private SubtypeInd m_subtype;
        [DataMember]
        private StringUnitInd m_stringUnit;
        /// <summary>
        /// When non-null, the type is a user type for definitions, equality and casting, whatever
        /// m_typeInd holds.
        /// </summary>
        [DataMember]
        private NodeId m_custom;
        [DataMember]
        private bool m_bAsLocator;

        public CNS2Datatype(ICNSNode parent)
        {
            m_parent = parent;
        }

        public ICNSNode Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public DataTypeInd TypeInd
        {
            get { return m_typeInd; }
            set { m_typeInd = value; }
        }

        /// <summary>The built-in type a user type is sourced from (distinct types, z/OS SOURCETYPEID).</summary>
        public DataTypeInd BaseTypeInd
        {
            // When no base type was stored, the type code itself is returned.
            get { return m_baseTypeInd == DataTypeInd.Unknown ? m_typeInd : m_baseTypeInd; }
            set { m_baseTypeInd = value; }
        }

        public int Precision
        {
            get { return m_nPrecision; }
            set { m_nPrecision = value; }
        }

        public int Scale
        {
            get { return m_nScale; }
            set { m_nScale = value; }
        }

        public SubtypeInd Subtype
        {
            get { return m_subtype; }
            set { m_subtype = value; }
        }

        public StringUnitInd StringUnit
        {
            get { return m_stringUnit; }
            set { m_stringUnit = value; }
        }

        public bool AsLocator
        {
            get { return m_bAsLocator; }
            set { m_bAsLocator = value; }
        }

        /// <summary>The user type this type refers to; null for a built-in type.</summary>
        public NodeId Custom
        {
            get { return m_custom; }
            set { m_custom = value; }
        }

        public string Name
        {
            get { return this.GetName(); }
        }

        public void SetCustom(string sSchema, string sName)
        {
            SetCustom(sSchema, sName, SQLObject.Datatype);
        }

        /// <summary>
        /// Null schema or name parts become empty, trailing blanks are trimmed, and the schema's
        /// NodeId becomes the owner of the type's NodeId.
        /// </summary>
        public void SetCustom(string sSchema, string sName, SQLObject indType)
        {
            m_typeInd = DatatypeCATTypeCustom;
            m_custom = NodeId.Create(NodeId.Create((sSchema ?? string.Empty).TrimEnd(), SQLObject.Schema), (sName ?? string.Empty).TrimEnd(), indType);
        }

        public bool IsStringUnitSupported
        {
            get { return StringUnitSupported(m_typeInd); }
        }

        /// <summary>
        /// The same six character and graphic codes that the out overload accepts.
        /// </summary>
        public static bool StringUnitSupported(DataTypeInd ind)
        {
            switch (ind)
            {
                case DataTypeInd.Char:
                case DataTypeInd.VarChar:
                case DataTypeInd.CLOB:
                case DataTypeInd.GRAPHIC:
                case DataTypeInd.VARGRAPHIC:
                case DataTypeInd.DBCLOB:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the type takes a string unit, and which: character types count in OCTETS or
        /// CODEUNITS32, graphic types in CODEUNITS16 or CODEUNITS32 (used by the DB2 plug-in's
        /// column editors).
        /// </summary>
        public static bool StringUnitSupported(DataTypeInd ind, out StringUnitInd[] units)
        {
            switch (ind)
            {
                case DataTypeInd.Char:
                case DataTypeInd.VarChar:
                case DataTypeInd.CLOB:
                    units = new[] { StringUnitInd.OCTETS, StringUnitInd.CODEUNITS32 };
                    return true;
                case DataTypeInd.GRAPHIC:
                case DataTypeInd.VARGRAPHIC:
                case DataTypeInd.DBCLOB:
                    units = new[] { StringUnitInd.CODEUNITS16, StringUnitInd.CODEUNITS32 };
                    return true;
            }
            // For other types units is an empty array, not null.
            units = new StringUnitInd[0];
            return false;
        }

        /// <summary>Types written with a length: character, graphic, binary and LOB types.</summary>
        public static bool IsPreciseType(DataTypeInd ind)
        {
            switch (ind)
            {
                case DataTypeInd.Char:
                case DataTypeInd.VarChar:
                case DataTypeInd.CLOB:
                case DataTypeInd.GRAPHIC:
                case DataTypeInd.VARGRAPHIC:
                case DataTypeInd.DBCLOB:
                case DataTypeInd.BLOB:
                case DataTypeInd.Binary:
                case DataTypeInd.VARBINARY:
                case DataTypeInd.Decimal:
                case DataTypeInd.NUMERIC:
                case DataTypeInd.DECFLOAT:
                    return true;
            }
            return false;
        }

        /// <summary>Types written with a scale: DECIMAL, NUMERIC and TIMESTAMP.</summary>
        public static bool IsScaledType(DataTypeInd ind)
        {
            // For TIMESTAMP the scale is the fractional-seconds digits, which ShortDefinition
            // writes as TIMESTAMP(n) unless it is 6.
            return ind == DataTypeInd.Decimal || ind == DataTypeInd.NUMERIC || ind == DataTypeInd.Timestamp;
        }

        /// <summary>
        /// Blank text is never built-in. Any name missing from the table maps to UserDefined and is
        /// also not built-in.
        /// </summary>
        public static bool IsBuildInType(string sType)
        {
            if (string.IsNullOrWhiteSpace(sType))
                return false;
            DataTypeInd ind = SwitchType(sType);
            return ind != DataTypeInd.UserDefined && ind != DataTypeInd.Unknown;
        }

        /// <summary>
        /// Lookups ignore case, and the keys use single spaces because SwitchType collapses runs of
        /// whitespace before looking a name up. Several synonyms map to one code.
        /// </summary>
        private static readonly Dictionary<string, DataTypeInd> s_names = new Dictionary<string, DataTypeInd>(StringComparer.OrdinalIgnoreCase)
        {
            { "CHAR", DataTypeInd.Char }, { "CHARACTER", DataTypeInd.Char },
            { "VARCHAR", DataTypeInd.VarChar }, { "CHARACTER VARYING", DataTypeInd.VarChar }, { "CHAR VARYING", DataTypeInd.VarChar },
            { "LONG VARCHAR", DataTypeInd.LongVarChar },
            { "CLOB", DataTypeInd.CLOB }, { "CHARACTER LARGE OBJECT", DataTypeInd.CLOB }, { "CHAR LARGE OBJECT", DataTypeInd.CLOB },
            { "GRAPHIC", DataTypeInd.GRAPHIC }, { "VARGRAPHIC", DataTypeInd.VARGRAPHIC }, { "LONG VARGRAPHIC", DataTypeInd.LongGraphic },
            { "DBCLOB", DataTypeInd.DBCLOB },
            { "BLOB", DataTypeInd.BLOB }, { "BINARY LARGE OBJECT", DataTypeInd.BLOB },
            { "BINARY", DataTypeInd.Binary }, { "VARBINARY", DataTypeInd.VARBINARY }, { "BINARY VARYING", DataTypeInd.VARBINARY },
            { "SMALLINT", DataTypeInd.SMALLINT }, { "INTEGER", DataTypeInd.INTEGER }, { "INT", DataTypeInd.INTEGER },
            { "BIGINT", DataTypeInd.BIGINT },
            { "DECIMAL", DataTypeInd.Decimal }, { "DEC", DataTypeInd.Decimal }, { "NUMERIC", DataTypeInd.NUMERIC },
            { "DECFLOAT", DataTypeInd.DECFLOAT },
            { "REAL", DataTypeInd.Real }, { "DOUBLE", DataTypeInd.Double }, { "DOUBLE PRECISION", DataTypeInd.Double }, { "FLOAT", DataTypeInd.Float },
            { "DATE", DataTypeInd.Date }, { "TIME", DataTypeInd.Time }, { "TIMESTAMP", DataTypeInd.Timestamp },
            { "XML", DataTypeInd.XML }, { "ROWID", DataTypeInd.ROWID }, { "BOOLEAN", DataTypeInd.Boolean },
            { "DATALINK", DataTypeInd.DATALINK }, { "REFERENCE", DataTypeInd.Reference }, { "REF", DataTypeInd.Reference },
            { "CURSOR", DataTypeInd.Cursor }, { "ROW", DataTypeInd.Row }, { "ARRAY", DataTypeInd.ARRAY },
        };

        /// <summary>The type code of a type name as DB2 writes it (catalog TYPENAME or DDL); any other name is a user type.</summary>
        public static DataTypeInd SwitchType(string sType)
        {
            if (sType == null)
                return DataTypeInd.Unknown;
            // For example, "  character   varying(20) " becomes "character varying(20)", is cut at
            // the parenthesis to "character varying", and maps to VarChar.
            string s = System.Text.RegularExpressions.Regex.Replace(sType.Trim(), @"\s+", " ");
            int paren = s.IndexOf('(');
            // paren > 0 keeps a name that starts with '(' whole, so it falls through to
            // UserDefined.
            if (paren > 0)
                s = s.Substring(0, paren).TrimEnd();
            DataTypeInd ind;
            // Only null gives Unknown; any unmatched name, even an empty one, gives UserDefined.
            return s_names.TryGetValue(s, out ind) ? ind : DataTypeInd.UserDefined;
        }

        /// <summary>The built-in type's name as DB2 writes it.</summary>
        public static string TypeName(DataTypeInd ind)
        {
            switch (ind)
            {
                case DataTypeInd.Char: return "CHARACTER";
                case DataTypeInd.VarChar: return "VARCHAR";
                case DataTypeInd.LongVarChar: return "LONG VARCHAR";
                case DataTypeInd.CLOB: return "CLOB";
                case DataTypeInd.GRAPHIC: return "GRAPHIC";
                case DataTypeInd.VARGRAPHIC: return "VARGRAPHIC";
                case DataTypeInd.LongGraphic: return "LONG VARGRAPHIC";
                case DataTypeInd.DBCLOB: return "DBCLOB";
                case DataTypeInd.BLOB: return "BLOB";
                case DataTypeInd.Binary: return "BINARY";
                case DataTypeInd.VARBINARY: return "VARBINARY";
                case DataTypeInd.SMALLINT: return "SMALLINT";
                case DataTypeInd.INTEGER: return "INTEGER";
                case DataTypeInd.BIGINT: return "BIGINT";
                case DataTypeInd.Decimal: return "DECIMAL";
                case DataTypeInd.NUMERIC: return "NUMERIC";
                case DataTypeInd.DECFLOAT: return "DECFLOAT";
                case DataTypeInd.Real: return "REAL";
                case DataTypeInd.Double: return "DOUBLE";
                // FLOAT is written as DOUBLE, and Normal likewise treats the two codes as one
                // type.
                case DataTypeInd.Float: return "DOUBLE";
                case DataTypeInd.Date: return "DATE";
                case DataTypeInd.Time: return "TIME";
                case DataTypeInd.Timestamp: return "TIMESTAMP";
                case DataTypeInd.XML: return "XML";
                case DataTypeInd.ROWID: return "ROWID";
                case DataTypeInd.Boolean: return "BOOLEAN";
                case DataTypeInd.DATALINK: return "DATALINK";
                case DataTypeInd.Reference: return "REFERENCE";
                case DataTypeInd.Cursor: return "CURSOR";
                case DataTypeInd.Row: return "ROW";
                case DataTypeInd.ARRAY: return "ARRAY";
            }
            // Other codes use the enum member's name in upper case, with underscores turned into
            // spaces.
            return ind.ToString().ToUpperInvariant().Replace('_', ' ');
        }

        private static string Quote(string s, QuotingTypeInd quoting)
        {
            if (s == null)
                return string.Empty;
            // A null becomes empty. With quoting, embedded quotes are doubled and the whole name
            // is wrapped in quotes.
            return quoting == QuotingTypeInd.Quoting_NO ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The type as written in DDL without its subtype clause: NAME, NAME(length), DECIMAL(p,s),
        /// or the user type's name qualified unless its schema is sCurrentSchema.
        /// </summary>
        public string ShortDefinition(string sCurrentSchema, QuotingTypeInd quoting)
        {
            // A user type is written by name alone when its schema is empty or ordinally equal to
            // sCurrentSchema. For example, owner APP with current schema APP gives T, and with
            // current schema X gives "APP"."T" when quoting is on.
            if (m_custom != null)
            {
                string schema = m_custom.Owner;
                string name = Quote(m_custom.Name, quoting);
                if (string.IsNullOrEmpty(schema) || (sCurrentSchema != null && schema == sCurrentSchema))
                    return name;
                return Quote(schema, quoting) + "." + name;
            }
            string sName = TypeName(m_typeInd);
            // For example, VARCHAR with length 100 and unit CODEUNITS32 gives VARCHAR(100
            // CODEUNITS32).
            string sUnit = m_stringUnit == StringUnitInd.None ? string.Empty : " " + m_stringUnit.ToString();
            switch (m_typeInd)
            {
                case DataTypeInd.Char:
                case DataTypeInd.VarChar:
                case DataTypeInd.GRAPHIC:
                case DataTypeInd.VARGRAPHIC:
                case DataTypeInd.Binary:
                case DataTypeInd.VARBINARY:
                    return string.Format("{0}({1}{2})", sName, m_nPrecision, sUnit);
                case DataTypeInd.CLOB:
                case DataTypeInd.DBCLOB:
                case DataTypeInd.BLOB:
                    // LOB lengths are shortened by LobLength, so a length of 1048576 gives
                    // CLOB(1M).
                    return string.Format("{0}({1}{2})", sName, LobLength(m_nPrecision), sUnit);
                case DataTypeInd.Decimal:
                case DataTypeInd.NUMERIC:
                    // The comma is followed by a space, as in DECIMAL(10, 2); IsEqualToStr removes
                    // that space before comparing.
                    return string.Format("{0}({1}, {2})", sName, m_nPrecision, m_nScale);
                case DataTypeInd.DECFLOAT:
                    // Any precision other than 16, including 0, is written as DECFLOAT(34).
                    return m_nPrecision == 16 ? "DECFLOAT(16)" : "DECFLOAT(34)";
                case DataTypeInd.Timestamp:
                    // The default scale 6 is written as plain TIMESTAMP; scale 0 gives
                    // TIMESTAMP(0).
                    return m_nScale == 6 ? sName : string.Format("{0}({1})", sName, m_nScale);
            }
            // Every other type, including a user-defined or unknown code, is written by name with
            // no length.
            return sName;
        }

        private static string LobLength(int n)
        {
            // Picks the largest of G, M and K that divides the length exactly. For example,
            // 1073741824 gives 1G and 3072 gives 3K, while 1000 and 0 stay as plain numbers.
            if (n > 0 && n % (1024 * 1024 * 1024) == 0) return (n / (1024 * 1024 * 1024)) + "G";
            if (n > 0 && n % (1024 * 1024) == 0) return (n / (1024 * 1024)) + "M";
            if (n > 0 && n % 1024 == 0) return (n / 1024) + "K";
            return n.ToString();
        }

        public string ShortDefinitionForDrop(string sCurrentSchema, QuotingTypeInd quoting)
        {
            return ShortDefinition(sCurrentSchema, quoting);
        }

        /// <summary>The full type clause: the short definition with FOR BIT/MIXED/SBCS DATA or AS LOCATOR.</summary>
        public string Definition(string sCurrentSchema, QuotingTypeInd quoting)
        {
            var sb = new StringBuilder(ShortDefinition(sCurrentSchema, quoting));
            // The subtype clause is written only for built-in types; AS LOCATOR is added for user
            // types too.
            if (m_custom == null)
            {
                switch (m_subtype)
                {
                    case SubtypeInd.BIT: sb.Append(" FOR BIT DATA"); break;
                    case SubtypeInd.MIXED: sb.Append(" FOR MIXED DATA"); break;
                    case SubtypeInd.SBCS: sb.Append(" FOR SBCS DATA"); break;
                    case SubtypeInd.CCSID_1200: sb.Append(" CCSID 1200"); break;
                    case SubtypeInd.CCSID_1208: sb.Append(" CCSID 1208"); break;
                }
            }
            if (m_bAsLocator)
                sb.Append(" AS LOCATOR");
            return sb.ToString();
        }

        /// <summary>The definition; bShort leaves the subtype clause out.</summary>
        public string Definition(string sCurrentSchema, bool bNoSchema, QuotingTypeInd quoting, bool bShort)
        {
            // With bNoSchema, a user type's own owner is passed as the current schema, so
            // ShortDefinition leaves its name unqualified.
            string schema = bNoSchema && m_custom != null ? m_custom.Owner : sCurrentSchema;
            return bShort ? ShortDefinition(schema, quoting) : Definition(schema, quoting);
        }

        /// <summary>Reports an invalid type of the owning column, parameter or field.</summary>
        public void CheckProperties(ICNSNode owner)
        {
            // Collects the messages from the list overload and writes each one as a trace warning,
            // prefixed by the owner's name when there is an owner.
            var messages = new List<string>();
            CheckProperties(messages);
            foreach (string m in messages)
                System.Diagnostics.Trace.TraceWarning((owner == null ? string.Empty : owner.Name + ": ") + m);
        }

        /// <summary>Takes the type from a parsed TYPE element of a DDL statement.</summary>
        public void FillFromDDL(Quest.QP5.PiItem typeItem, ICollection<NodeId> nodesIdsInDDL, string sCurrentPath)
        {
            // The parsed type is read into a separate instance. A null result leaves this one
            // unchanged.
            var read = new DorleRia.Schema.DB2.DBModel.Loader.DDL.ColumnDatatypeReader().Read(typeItem);
            if (read == null)
                return;
            // All fields except the locator flag and the parent are copied over.
            m_typeInd = read.m_typeInd;
            m_baseTypeInd = read.m_baseTypeInd;
            m_nPrecision = read.m_nPrecision;
            m_nScale = read.m_nScale;
            m_subtype = read.m_subtype;
            m_stringUnit = read.m_stringUnit;
            m_custom = read.m_custom;
        }

        public string GetFriendlyName()
        {
            // With a null current schema, a user type is qualified whenever it has an owner, and
            // nothing is quoted.
            return Definition(null, QuotingTypeInd.Quoting_NO);
        }

        /// <summary>True when the text names this type (as a catalog or remote type string would).</summary>
        public bool IsEqualToStr(string sType)
        {
            if (sType == null)
                return false;
            string s = System.Text.RegularExpressions.Regex.Replace(sType.Trim(), @"\s+", " ");
            // Three attempts, all ignoring case. The text is tried as given, then with ", " turned
            // into ",", against the short definition (whose own ", " is also removed), and finally
            // against the full definition. For example, "decimal(10,2)" matches DECIMAL(10, 2).
            return string.Equals(s, ShortDefinition(null, QuotingTypeInd.Quoting_NO).Replace(", ", ","), StringComparison.OrdinalIgnoreCase)
                || string.Equals(s.Replace(", ", ","), ShortDefinition(null, QuotingTypeInd.Quoting_NO).Replace(", ", ","), StringComparison.OrdinalIgnoreCase)
                || string.Equals(s, GetFriendlyName(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same type, length, scale, subtype and locator use; user types are equal when they are
        /// the same or mapped to each other. bCheckSubtype false leaves the subtype out.
        /// </summary>
        public bool IsEquals(object oTarget, ICNSMapper iMapper, bool bStrictMode)
        {
            var other = oTarget as CNS2Datatype;
            if (other == null)
                return false;
            // A user type never equals a built-in type.
            if ((m_custom == null) != (other.m_custom == null))
                return false;
            if (m_custom != null)
            {
                // The mapper decides for user types; without a mapper, the two NodeIds are
                // compared with Equals.
                if (iMapper != null)
                    return iMapper.AreMappedOrEqual(m_custom, other.m_custom);
                return m_custom.Equals(other.m_custom);
            }
            // FLOAT and DOUBLE count as the same type here.
            if (Normal(m_typeInd) != Normal(other.m_typeInd))
                return false;
            // The length is compared only for types written with one, and the scale only for
            // DECIMAL, NUMERIC and TIMESTAMP.
            if (IsPreciseType(m_typeInd) && m_nPrecision != other.m_nPrecision)
                return false;
            if (IsScaledType(m_typeInd) && m_nScale != other.m_nScale)
                return false;
            // The subtype is compared only in strict mode, which the two-argument overload always
            // uses.
            if (bStrictMode && m_subtype != other.m_subtype)
                return false;
            // String units differ only when both sides set one. None on either side matches any
            // unit, so OCTETS against None counts as equal.
            if (m_stringUnit != other.m_stringUnit && m_stringUnit != StringUnitInd.None && other.m_stringUnit != StringUnitInd.None)
                return false;
            return m_bAsLocator == other.m_bAsLocator;
        }

        public bool IsEquals(object oTarget, ICNSMapper iMapper)
        {
            return IsEquals(oTarget, iMapper, true);
        }

        private static DataTypeInd Normal(DataTypeInd ind)
        {
            return ind == DataTypeInd.Float ? DataTypeInd.Double : ind;
        }

        public CNS2Datatype Clone()
        {
            // A shallow copy: the clone shares the same NodeId and parent as the original.
            var c = (CNS2Datatype)MemberwiseClone();
            return c;
        }

        public CNS2Datatype Clone(ICNSNode newParent)
        {
            var c = Clone();
            // Same copy as Clone(), with the parent replaced by newParent.
            c.m_parent = newParent;
            return c;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public void CheckProperties(List<string> lMessages)
        {
            // A built-in type with code Unknown has no type set. A user type passes this check
            // even when its code is Unknown.
            if (m_custom == null && m_typeInd == DataTypeInd.Unknown)
                lMessages.Add("The data type is not set.");
            // DECFLOAT is exempt, since ShortDefinition writes it as 16 or 34 whatever the length
            // holds.
            if (IsPreciseType(m_typeInd) && m_typeInd != DataTypeInd.DECFLOAT && m_nPrecision <= 0)
                lMessages.Add(string.Format("The length of {0} must be greater than 0.", TypeName(m_typeInd)));
            // TIMESTAMP is exempt because its scale is not bounded by a precision. For example,
            // DECIMAL with precision 5 and scale 7 is reported.
            if (IsScaledType(m_typeInd) && m_typeInd != DataTypeInd.Timestamp && m_nScale > m_nPrecision)
                lMessages.Add(string.Format("The scale of {0} cannot exceed its precision.", TypeName(m_typeInd)));
        }

        /// <summary>
        /// Orders the numeric types by width, with 0 meaning not numeric. DECIMAL shares a rank
        /// with NUMERIC, and FLOAT shares one with DOUBLE.
        /// </summary>
        private static int Rank(DataTypeInd ind)
        {
            switch (ind)
            {
                case DataTypeInd.SMALLINT: return 1;
                case DataTypeInd.INTEGER: return 2;
                case DataTypeInd.BIGINT: return 3;
                case DataTypeInd.Decimal:
                case DataTypeInd.NUMERIC: return 4;
                case DataTypeInd.Real: return 5;
                case DataTypeInd.Double:
                case DataTypeInd.Float: return 6;
                case DataTypeInd.DECFLOAT: return 7;
            }
            return 0;
        }

        private static bool IsCharacter(DataTypeInd ind)
        {
            return ind == DataTypeInd.Char || ind == DataTypeInd.VarChar || ind == DataTypeInd.CLOB || ind == DataTypeInd.LongVarChar;
        }

        private static bool IsGraphic(DataTypeInd ind)
        {
            return ind == DataTypeInd.GRAPHIC || ind == DataTypeInd.VARGRAPHIC || ind == DataTypeInd.DBCLOB || ind == DataTypeInd.LongGraphic;
        }

        private static bool IsBinary(DataTypeInd ind)
        {
            return ind == DataTypeInd.Binary || ind == DataTypeInd.VARBINARY || ind == DataTypeInd.BLOB;
        }

        private static bool IsDatetime(DataTypeInd ind)
        {
            return ind == DataTypeInd.Date || ind == DataTypeInd.Time || ind == DataTypeInd.Timestamp;
        }

        public static DB2TypeCastingInd CastingSupport(CNS2Datatype oSource, CNS2Datatype oTarget, DBInd indDB, ICNSVersion version, ICNSMapper iMapper, bool bDirection)
        {
            bool bReorg;
            // Assumes the column is in no key, index or partitioning key, and throws away the
            // reorg hint.
            return CastingSupport(oSource, oTarget, indDB, version, iMapper, bDirection, false, false, false, out bReorg);
        }

        /// <summary>
        /// Whether ALTER COLUMN SET DATA TYPE can change oSource into oTarget: the same type, a
        /// longer string of the same family or a wider number is implicit; a number or date into a
        /// string, or a shorter string, needs an explicit cast; character and graphic convert only
        /// in Unicode databases; anything else cannot be cast. A column in a key, a partitioning
        /// key or a dimension cannot change type. Narrowing asks for a reorg.
        /// </summary>
        public static DB2TypeCastingInd CastingSupport(CNS2Datatype oSource, CNS2Datatype oTarget, DBInd indDB, ICNSVersion version, ICNSMapper iMapper, bool bDirection,
            bool bPartOfKey, bool bPartOfIndex, bool bPartOfPartKey, out bool bReorgRecommended)
        {
            bReorgRecommended = false;
            // A missing side gives Unknown.
            if (oSource == null || oTarget == null)
                return DB2TypeCastingInd.Unknown;
            // Equality is tested first, so a user type equal or mapped to the other side is
            // implicit. Every other change involving a user type cannot be cast.
            if (oSource.IsEquals(oTarget, iMapper, true))
                return DB2TypeCastingInd.Implicitly;
            if (oSource.m_custom != null || oTarget.m_custom != null)
                return DB2TypeCastingInd.CanNotCast;
            // Once the two types differ, a column in a key, an index or a partitioning key can
            // never change type.
            if (bPartOfKey || bPartOfIndex || bPartOfPartKey)
                return DB2TypeCastingInd.CanNotCast;

            DataTypeInd s = Normal(oSource.m_typeInd), t = Normal(oTarget.m_typeInd);
            if (Rank(s) > 0 && Rank(t) > 0)
            {
                // A higher rank is implicit. At the same rank the change is implicit only when
                // neither the integer digits nor the scale shrink. For example, DECIMAL(10, 2) to
                // DECIMAL(12, 2) is implicit, since 10 ≥ 8 and 2 ≥ 2. DECIMAL(10, 2) to
                // DECIMAL(10, 4) drops to 6 integer digits and needs an explicit cast.
                if (Rank(t) > Rank(s) || (Rank(t) == Rank(s) && oTarget.m_nPrecision - oTarget.m_nScale >= oSource.m_nPrecision - oSource.m_nScale && oTarget.m_nScale >= oSource.m_nScale))
                    return DB2TypeCastingInd.Implicitly;
                // Any narrowing numeric change, for example INTEGER to SMALLINT, is explicit and
                // asks for a reorg.
                bReorgRecommended = true;
                return DB2TypeCastingInd.Explicitly;
            }
            if ((IsCharacter(s) && IsCharacter(t)) || (IsGraphic(s) && IsGraphic(t)) || (IsBinary(s) && IsBinary(t)))
            {
                // Within one family, a change that keeps or grows the length from a non-LOB source
                // is implicit when the code stays the same or the target is a varying type. For
                // example, CHAR(10) to VARCHAR(20) is implicit, while VARCHAR(10) to CHAR(20) is
                // explicit.
                if (oTarget.m_nPrecision >= oSource.m_nPrecision && s != DataTypeInd.CLOB && s != DataTypeInd.DBCLOB && s != DataTypeInd.BLOB)
                    return (s == t || t == DataTypeInd.VarChar || t == DataTypeInd.VARGRAPHIC || t == DataTypeInd.VARBINARY) ? DB2TypeCastingInd.Implicitly : DB2TypeCastingInd.Explicitly;
                // A shorter target or a LOB source is explicit and asks for a reorg.
                bReorgRecommended = true;
                return DB2TypeCastingInd.Explicitly;
            }
            if ((IsCharacter(s) && IsGraphic(t)) || (IsGraphic(s) && IsCharacter(t)))
                return DB2TypeCastingInd.ExplicitlyForUnicodeDBs;
            // A number, DATE, TIME or TIMESTAMP can become a character type only by an explicit
            // cast.
            if ((Rank(s) > 0 || IsDatetime(s)) && IsCharacter(t))
                return DB2TypeCastingInd.Explicitly;
            // TIMESTAMP to DATE or TIME is explicit; any other change between datetime types falls
            // through to CanNotCast.
            if (IsDatetime(s) && IsDatetime(t) && s == DataTypeInd.Timestamp && t != DataTypeInd.Timestamp)
                return DB2TypeCastingInd.Explicitly;
            // Any other pair cannot be cast, for example binary to character or character to a
            // number.
            return DB2TypeCastingInd.CanNotCast;
        }

        public override string ToString()
        {
            return GetFriendlyName();
        }

        /// <summary>
        /// The compare report's rows for a column's (parameter's, field's) type: both definitions when the types
        /// are not equal as the compare decides it (IsEquals, user types through the mapper); none when they are.
        /// </summary>
        public DifferenceTree GetDifferences(IModelDifferences pTarget)
        {
            var tree = new DifferenceTree();
            var other = pTarget as CNS2Datatype;
            // The mapper comes from the parent's RootManager when both exist, otherwise null. A
            // differing pair adds one Definition row holding both friendly names.
            if (other != null && !this.Compare(other, m_parent == null || m_parent.RootManager == null ? null : m_parent.RootManager.Mapper))
                tree.AddNode("Definition", GetFriendlyName(), other.GetFriendlyName(), null);
            return tree;
        }
    }
}
