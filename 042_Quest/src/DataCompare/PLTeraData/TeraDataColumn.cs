/*
 * Models one Teradata column for the compare engine. Catalog values held in the properties (a
 * short type code, a character-set code, length, precision, scale and an identity flag) are turned
 * into DDL-style type text by NativeTypeName and into a common datatype by GetCompatibleType.
 * IsTypeSupported and every IsType and IsActualFor check derive from GetCompatibleType, so mapping
 * a code there changes which comparison options apply. GetStringForSelect and GetStringForOrderBy
 * build the SQL fragments used when reading rows, and cast the sort expression when an integer
 * column is paired with a string column.
 */
using System;
using Quest.DataCompare.PL;

using Teradata.Client.Provider;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataColumn : ObjectColumn
    {
        /// <summary>
        /// Short type code such as "CV" or "I8". Both NativeTypeName and GetCompatibleType switch
        /// on it. An unlisted or null code gives "UNKNOWN TYPE" and TD_UNKNOWN.
        /// </summary>
        private string m_DataType;
        /// <summary>
        /// Numeric character-set code. CharacterSet reads it, and codes 2 and 4 make NativeTypeName
        /// halve Length for the character types.
        /// </summary>
        private int m_CharacterType;
        /// <summary>
        /// DECIMAL and the interval types print this value. The time, timestamp and period types
        /// only test it for zero, to decide whether a size suffix is shown.
        /// </summary>
        private int m_Precision;
        private int m_ColID;
        private int m_Scale;
        /// <summary>
        /// Length as stored. Byte types print it unchanged, and character types with set code 2 or
        /// 4 print half of it.
        /// </summary>
        private int m_Length;
        private bool m_IsIdentity;
        private string m_ColumnFormat;
        private string m_IdentityType;

        public override int Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        public string DataType
        {
            get { return m_DataType; }
            set { m_DataType = value; }
        }

        public int CharacterType
        {
            get { return m_CharacterType; }
            set { m_CharacterType = value; }
        }

        /// <summary>
        /// Codes outside 1 to 5, including the unset value 0, give an empty string instead of a set
        /// name.
        /// </summary>
        public string CharacterSet
        {
            get
            {
                switch (m_CharacterType)
                {
                    case 1:
                        return "LATIN";
                    case 2:
                        return "UNICODE";
                    case 3:
                        return "KANJISJIS";
                    case 4:
                        return "GRAPHIC";
                    case 5:
                        return "KANJI1";
                    default:
                        return string.Empty;
                }
            }
        }

        public int ColID
        {
            get { return m_ColID; }
            set { m_ColID = value; }
        }

        public int Precision
        {
            get { return m_Precision; }
            set { m_Precision = value; }
        }

        public int Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        public bool IsIdentity
        {
            get { return m_IsIdentity; }
            set { m_IsIdentity = value; }
        }

        public string IdentityType
        {
            get { return m_IdentityType; }
            set { m_IdentityType = value; }
        }

        public string ColumnFormat
        {
            get { return m_ColumnFormat; }
            set { m_ColumnFormat = value; }
        }

        /// <summary>
        /// Builds Teradata DDL type text from the code plus length, precision and scale. When the
        /// governing value is zero the size suffix is dropped, so a column with nothing set still
        /// yields a bare name such as VARCHAR.
        /// </summary>
        public override string NativeTypeName
        {
            get
            {
                switch (m_DataType)
                {
                    // Exact Numeric
                    case "I":
                        return "INTEGER";      // INTEGER
                    case "I1":
                        return "BYTEINT";       // BYTEINT
                    case "I2":
                        return "SMALLINT";      // SMALLINT
                    case "I8":
                        return "BIGINT";        // BIGINT
                    case "F":
                        return "FLOAT";        // FLOAT
                    case "D":                 // DECIMAL
                        // Zero precision gives a bare DECIMAL. Otherwise both numbers are printed,
                        // e.g. Precision 10 and Scale 2 give DECIMAL(10, 2).
                        if (m_Precision == 0 || m_Precision == 0)
                        {
                            return "DECIMAL";
                        }
                        return string.Format("DECIMAL({0}, {1})", m_Precision, m_Scale);

                    // Character String
                    case "CF":                     // CHAR
                        if (m_Length == 0)
                        {
                            return "CHAR";
                        }
                        // For UNICODE (2) and GRAPHIC (4) the length is halved, treating it as two
                        // bytes per character. Length 40 with CharacterType 2 gives CHAR(20),
                        // while CharacterType 1 gives CHAR(40). Integer division drops an odd
                        // remainder.
                        if (m_CharacterType == 2 || m_CharacterType == 4)
                        {
                            return string.Format("CHAR({0})", m_Length / 2);
                        }
                        return string.Format("CHAR({0})", m_Length);
                    case "CV":                     // VARCHAR
                        if (m_Length == 0)
                        {
                            return "VARCHAR";
                        }
                        // Same halving as CHAR: Length 200 with UNICODE gives VARCHAR(100).
                        if (m_CharacterType == 2 || m_CharacterType == 4)
                        {
                            return string.Format("VARCHAR({0})", m_Length / 2);
                        }
                        return string.Format("VARCHAR({0})", m_Length);
                    case "CO":                     // CLOB
                        if (m_Length == 0)
                        {
                            return "CLOB";
                        }
                        // Same halving rule as CHAR and VARCHAR, applied to the CLOB size.
                        if (m_CharacterType == 2 || m_CharacterType == 4)
                        {
                            return string.Format("CLOB({0})", m_Length / 2);
                        }
                        return string.Format("CLOB({0})", m_Length);

                    // Byte Types
                    case "BF":                     // BYTE
                        // Byte types ignore the character-set code and print Length as is, e.g.
                        // Length 16 gives BYTE(16).
                        if (m_Length == 0)
                        {
                            return "BYTE";
                        }
                        return string.Format("BYTE({0})", m_Length);
                    case "BV":                     // VARBYTE
                        if (m_Length == 0)
                        {
                            return "VARBYTE";
                        }
                        return string.Format("VARBYTE({0})", m_Length);
                    case "BO":                     // BLOB
                        if (m_Length == 0)
                        {
                            return "BLOB";
                        }
                        return string.Format("BLOB({0})", m_Length);

                    // Date and Time Data Types
                    case "DA":                     // DATE
                        return "DATE";
                    case "AT":                     // TIME
                        // Precision only decides whether a suffix appears, and the digit printed
                        // is Scale. Precision 15 with Scale 6 gives TIME(6). Precision 0 gives
                        // plain TIME whatever Scale holds.
                        if (m_Precision == 0)
                        {
                            return "TIME";
                        }
                        return string.Format("TIME({0})", m_Scale);
                    case "TS":                     // TIMESTAMP 
                        // Same rule as TIME: a nonzero Precision turns the suffix on and Scale
                        // fills it, so Scale 0 gives TIMESTAMP(0).
                        if (m_Precision == 0)
                        {
                            return "TIMESTAMP";
                        }
                        return string.Format("TIMESTAMP({0})", m_Scale);
                    case "TZ":                     // TIME WITH TIME ZONE
                        // The time-zone variants follow the same Precision-gate, Scale-value rule,
                        // e.g. Scale 3 gives TIME(3) WITH TIME ZONE.
                        if (m_Precision == 0)
                        {
                            return "TIME WITH TIME ZONE";
                        }
                        return string.Format("TIME({0}) WITH TIME ZONE", m_Scale);
                    case "SZ":                     // TIMESTAMP WITH TIME ZONE
                        if (m_Precision == 0)
                        {
                            return "TIMESTAMP WITH TIME ZONE";
                        }
                        return string.Format("TIMESTAMP({0}) WITH TIME ZONE", m_Scale);

                    // Interval Data Types
                    case "YR":
                        // Intervals that do not end in SECOND print only the leading precision,
                        // e.g. Precision 4 gives INTERVAL YEAR(4). Scale is not used for them.
                        if (m_Precision == 0)
                        {
                            return "INTERVAL YEAR";
                        }
                        return string.Format("INTERVAL YEAR({0})", m_Precision);
                    case "YM":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL YEAR TO MONTH";
                        }
                        return string.Format("INTERVAL YEAR({0}) TO MONTH", m_Precision);
                    case "MO":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL MONTH";
                        }
                        return string.Format("INTERVAL MONTH({0})", m_Precision);
                    case "DY":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL DAY";
                        }
                        return string.Format("INTERVAL DAY({0})", m_Precision);
                    case "DH":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL DAY TO HOUR";
                        }
                        return string.Format("INTERVAL DAY({0}) TO HOUR", m_Precision);
                    case "DM":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL DAY TO MINUTE";
                        }
                        return string.Format("INTERVAL DAY({0}) TO MINUTE", m_Precision);
                    case "DS":
                        // Intervals ending in SECOND print Precision as the leading precision and
                        // Scale as the fractional digits, e.g. Precision 2 and Scale 6 give
                        // INTERVAL DAY(2) TO SECOND(6).
                        if (m_Precision == 0 || m_Precision == 0)
                        {
                            return "INTERVAL DAY TO SECOND";
                        }
                        return string.Format("INTERVAL DAY({0}) TO SECOND({1})", m_Precision, m_Scale);
                    case "HR":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL HOUR";
                        }
                        return string.Format("INTERVAL HOUR({0})", m_Precision);
                    case "HM":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL HOUR TO MINUTE";
                        }
                        return string.Format("INTERVAL HOUR({0}) TO MINUTE", m_Precision);
                    case "HS":
                        if (m_Precision == 0 || m_Precision == 0)
                        {
                            return "INTERVAL HOUR TO SECOND";
                        }
                        return string.Format("INTERVAL HOUR({0}) TO SECOND({1})", m_Precision, m_Scale);
                    case "MI":
                        if (m_Precision == 0)
                        {
                            return "INTERVAL MINUTE";
                        }
                        return string.Format("INTERVAL MINUTE({0})", m_Precision);
                    case "MS":
                        if (m_Precision == 0 || m_Precision == 0)
                        {
                            return "INTERVAL MINUTE TO SECOND";
                        }
                        return string.Format("INTERVAL MINUTE({0}) TO SECOND({1})", m_Precision, m_Scale);
                    case "SC":
                        if (m_Precision == 0 || m_Precision == 0)
                        {
                            return "INTERVAL SECOND";
                        }
                        // Plain INTERVAL SECOND puts both numbers in one pair of parentheses, e.g.
                        // INTERVAL SECOND(2, 6).
                        return string.Format("INTERVAL SECOND({0}, {1})", m_Precision, m_Scale);

                    // Period Data Types
                    case "PD":
                        // PERIOD(DATE) carries no size, so no field is consulted.
                        return "PERIOD(DATE)";
                    case "PT":
                        // Period types follow the TIME and TIMESTAMP rule: Precision gates the
                        // suffix and Scale is printed, e.g. Scale 6 gives PERIOD(TIME(6)).
                        if (m_Precision == 0)
                        {
                            return "PERIOD(TIME)";
                        }
                        return string.Format("PERIOD(TIME({0}))", m_Scale);
                    case "PZ":
                        if (m_Precision == 0)
                        {
                            return "PERIOD(TIME) WITH TIME ZONE";
                        }
                        return string.Format("PERIOD(TIME({0}) WITH TIME ZONE)", m_Scale);
                    case "PS":
                        if (m_Precision == 0)
                        {
                            return "PERIOD(TIMESTAMP)";
                        }
                        return string.Format("PERIOD(TIMESTAMP({0}))", m_Scale);
                    case "PM":
                        if (m_Precision == 0)
                        {
                            return "PERIOD(TIMESTAMP) WITH TIME ZONE";
                        }
                        return string.Format("PERIOD(TIMESTAMP({0}) WITH TIME ZONE)", m_Scale);
                    // XML shares the default branch, so it prints as UNKNOWN TYPE just like any
                    // unlisted code.
                    case "XM":                     // XML
                    default:
                        return "UNKNOWN TYPE";
                }
            }
        }

        /// <summary>
        /// False exactly for the codes GetCompatibleType leaves unmapped, such as "XM" or a null
        /// code.
        /// </summary>
        public override bool IsTypeSupported
        {
            get { return GetCompatibleType() != Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_UNKNOWN; }
        }

        /// <summary>
        /// Collapses the type code into the engine's common datatype. Interval and period types map
        /// to TD_String, so they are compared as text. TIME WITH TIME ZONE and TIMESTAMP WITH TIME
        /// ZONE share TD_DateTimeOffset. Any code not listed falls through to TD_UNKNOWN.
        /// </summary>
        public override Quest.DataCompare.PL.Enumerators.CommonDatatype GetCompatibleType()
        {
            switch (m_DataType)
            {
                // Character String
                case "CF":
                case "CV":
                case "CO":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String;

                // Byte Types
                case "BF":
                case "BV":
                case "BO":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Binary;

                // Exact Numeric
                case "I":       // INTEGER
                case "I1":      // BYTEINT
                case "I2":      // SMALLINT
                case "I8":      // BIGINT
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Int;
                case "D":       // DECIMAL
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Decimal;

                // Float type
                case "F":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Float;

                // Date and Time
                case "TS":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_TimeStamp;
                case "DA":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Date;
                case "AT":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Time;
                case "TZ":  // TIME WITH TIME ZONE
                case "SZ":  // TIMESTAMP WITH TIME ZONE
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_DateTimeOffset;

                // Interval Data Types
                case "YR":
                case "YM":
                case "MO":
                case "DY":
                case "DH":
                case "DM":
                case "DS":
                case "HR":
                case "HM":
                case "HS":
                case "MI":
                case "MS":
                case "SC":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String;

                // Period Data Types
                case "PD":
                case "PT":
                case "PZ":
                case "PS":
                case "PM":
                    return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String;
            }
            return Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_UNKNOWN;
        }

        /// <summary>
        /// Every column is accepted as a key column, whatever its type code.
        /// </summary>
        public override bool CanUseAsKeyColumn()
        {
            return true;
        }

        /// <summary>
        /// True for BYTE, VARBYTE and BLOB, the three codes mapped to TD_Binary.
        /// </summary>
        public override bool IsTypeBlob()
        {
            return GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Binary;
        }

        /// <summary>
        /// Only the plain "TS" code maps to TD_TimeStamp. TIMESTAMP WITH TIME ZONE ("SZ") maps to
        /// TD_DateTimeOffset and answers false here.
        /// </summary>
        public override bool IsTypeTimestamp()
        {
            return GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_TimeStamp;
        }

        /// <summary>
        /// No case in GetCompatibleType yields TD_GUID, so every mapped code returns false here.
        /// </summary>
        public override bool IsTypeGUID()
        {
            return GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_GUID;
        }

        /// <summary>
        /// True for character, interval and period columns alike, since all of them map to
        /// TD_String.
        /// </summary>
        public override bool IsActualForIgnoreCase()
        {
            return GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String;
        }

        /// <summary>
        /// Uses the same TD_String test as the ignore-case check, so the same columns qualify.
        /// </summary>
        public override bool IsActualForIgnoreWhitespace()
        {
            return GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String;
        }

        /// <summary>
        /// Depends only on the identity flag, not on the type code.
        /// </summary>
        public override bool IsActualForIgnoreIdentity()
        {
            return m_IsIdentity;
        }

        /// <summary>
        /// Selects the quoted column under the caller's unique alias. GetStringForOrderBy falls
        /// back to this same alias when no cast is needed.
        /// </summary>
        public override string GetStringForSelect(string uniqueName)
        {
            return this.NameQuoted + " as " + uniqueName;
        }

        /// <summary>
        /// Chooses the ORDER BY expression for this column, given the type of the column it is
        /// matched against. Only the integer-versus-string pairings get a cast, and the cast is
        /// applied to the quoted column name. Every other pairing, including matching types, orders
        /// by uniqueName. Example: an INTEGER column here against a VARCHAR target gives CAST("id"
        /// as varchar(100)).
        /// </summary>
        public override string GetStringForOrderBy(
            string uniqueName,
            Quest.DataCompare.PL.Enumerators.CommonDatatype targetColumnDataType)
        {
            if (GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Int &&
                targetColumnDataType == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String)
            {
                // Hack: In Teradata int unique indices sort differently than varchar.
                // This hack sorts int as varchar.
                return "CAST(" + this.NameQuoted + " as varchar(100))";
            }
            if (GetCompatibleType() == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_String &&
                targetColumnDataType == Quest.DataCompare.PL.Enumerators.CommonDatatype.TD_Int)
            {
                // Hack: In Teradata int unique indices sort differently than varchar.
                // This hack sorts varchar as int.
                return "CAST(" + this.NameQuoted + " as bigint)";
            }
            return uniqueName;
        }
    }
}
