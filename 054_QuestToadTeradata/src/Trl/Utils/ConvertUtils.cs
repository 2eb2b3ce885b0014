/*
 * Turns the short codes in Teradata query results into enums and readable text for the object
 * grids. The code-to-enum parsers trim their input, match case-sensitively, and fall back to
 * Unknown for null, empty or unlisted codes; MapSQLDataAccess then turns an enum into text.
 * GetType builds a full SQL type name from several cells of one FastRow and uses the digit helpers
 * for precision and scale. The journal helpers must run in order: InsertJournalFlag adds the
 * Before and After journal columns to the table, and SetJournalFlag then fills them for each row
 * from the two-letter JournalFlag.
 */
using System;
using System.Text;
using Quest.FastData;

namespace Quest.Toad.Teradata.Trl.Utils
{
    class ConvertUtils
    {
        internal enum FunctionType
        {
            Unknown,
            Aggregate,
            CombinedAggregateOrdered,
            Standard,
            Table,
            Ordered
        }

        internal enum FunctionLanguage
        {
            Unknown,
            C,
            CPlus,
            Java,
            SQL
        }

        internal enum SQLDataAccess
        {
            Unknown,
            NoSQL,
            ContainsSQL,
            ReadsSQL,
            Modifies
        }

        internal enum ParameterStyle
        {
            Unknown,
            SQL,
            TD_GENERAL,
            Internal
        }

        /// <summary>
        /// Names of the two columns that InsertJournalFlag adds and SetJournalFlag fills, so both
        /// methods must use the same strings.
        /// </summary>
        private static string beforeJournal = "Before journal";
        private static string afterJournal = "After journal";

        /// <summary>
        /// Source column whose first and second characters hold the before and after journal codes.
        /// </summary>
        private static string journalFlag = "JournalFlag";

        /// <summary>
        /// Internal so callers can compare a GetDeterministicOpt result with these exact strings.
        /// </summary>
        internal static string notDeterministic = "Not deterministic";
        internal static string deterministic = "Deterministic";

        /// <summary>
        /// Example: " R " trims to "R" and gives Table, while "a" gives Unknown because matching is
        /// case-sensitive.
        /// </summary>
        internal static FunctionType GetFunctionType(string functionKind)
        {
            if (String.IsNullOrEmpty(functionKind))
            {
                return FunctionType.Unknown;
            }

            string type = functionKind.Trim();
            switch (type)
            {
                case "A":
                    return FunctionType.Aggregate;
                case "B":
                    return FunctionType.CombinedAggregateOrdered;
                case "F":
                    return FunctionType.Standard;
                case "R":
                    return FunctionType.Table;
                case "S":
                    return FunctionType.Ordered;
                default:
                    return FunctionType.Unknown;
            }
        }

        /// <summary>
        /// "SQL" is the only multi-letter code, and "P" maps to CPlus. Any other value, including
        /// lowercase codes, gives Unknown.
        /// </summary>
        internal static FunctionLanguage GetLanuage(string language)
        {
            if (String.IsNullOrEmpty(language))
            {
                return FunctionLanguage.Unknown;
            }

            string type = language.Trim();
            switch (type)
            {
                case "C":
                    return FunctionLanguage.C;
                case "P":
                    return FunctionLanguage.CPlus;
                case "J":
                    return FunctionLanguage.Java;
                case "SQL":
                    return FunctionLanguage.SQL;
                default:
                    return FunctionLanguage.Unknown;
            }
        }

        /// <summary>
        /// The "Y" code maps to NoSQL, not to any kind of SQL access. Null or empty input gives
        /// Unknown.
        /// </summary>
        internal static SQLDataAccess GetSQLDataAccess(string sqlDataAccess)
        {
            if (String.IsNullOrEmpty(sqlDataAccess))
            {
                return SQLDataAccess.Unknown;
            }

            string type = sqlDataAccess.Trim();
            switch (type)
            {
                case "Y":
                    return SQLDataAccess.NoSQL;
                case "C":
                    return SQLDataAccess.ContainsSQL;
                case "R":
                    return SQLDataAccess.ReadsSQL;
                case "M":
                    return SQLDataAccess.Modifies;
                default:
                    return SQLDataAccess.Unknown;
            }
        }

        /// <summary>
        /// Unknown and any value not listed here both render as "Unknown".
        /// </summary>
        internal static string MapSQLDataAccess(SQLDataAccess dataAccess)
        {
            switch (dataAccess)
            {
                case SQLDataAccess.ContainsSQL:
                    return "Contains SQL";
                case SQLDataAccess.Modifies:
                    return "Modifies SQL data";
                case SQLDataAccess.NoSQL:
                    return "No SQL in the external stored procedures";
                case SQLDataAccess.ReadsSQL:
                    return "Reads SQL data";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Example: "R " parses to ReadsSQL and renders as "Reads SQL data", and empty input
        /// renders as "Unknown".
        /// </summary>
        internal static string GetStringValueFromSQLDataAccess(string dataAccess)
        {
            return MapSQLDataAccess(GetSQLDataAccess(dataAccess));
        }

        /// <summary>
        /// "G" maps to TD_GENERAL and "I" maps to Internal. Every other code gives Unknown.
        /// </summary>
        internal static ParameterStyle GetParameterStyle(string parameterStyle)
        {
            if (String.IsNullOrEmpty(parameterStyle))
            {
                return ParameterStyle.Unknown;
            }

            string type = parameterStyle.Trim();
            switch (type)
            {
                case "S":
                    return ParameterStyle.SQL;
                case "G":
                    return ParameterStyle.TD_GENERAL;
                case "I":
                    return ParameterStyle.Internal;
                default:
                    return ParameterStyle.Unknown;
            }
        }

        /// <summary>
        /// Only a trimmed "Y", in either case, gives the deterministic text. Null, empty and every
        /// other value give the not-deterministic text, never Unknown.
        /// </summary>
        internal static string GetDeterministicOpt(string deterministicOpt)
        {
            if (String.IsNullOrEmpty(deterministicOpt))
            {
                return notDeterministic;
            }

            string config = deterministicOpt.Trim();
            if (!config.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
            {
                return notDeterministic;
            }
            return deterministic;
        }

        /// <summary>
        /// There are three results: null or empty gives "Unknown", a trimmed "Y" in either case
        /// gives "Call function", and every other value gives "Return Null".
        /// </summary>
        internal static string GetNullCall(string nullCall)
        {
            if (String.IsNullOrEmpty(nullCall))
            {
                return "Unknown";
            }

            string call = nullCall.Trim();
            if (!call.Equals("Y", StringComparison.InvariantCultureIgnoreCase))
            {
                return "Return Null";
            }

            return "Call function";
        }

        /// <summary>
        /// The code is trimmed and matched case-sensitively: "P" gives protected mode, "U" gives
        /// unprotected mode, and anything else, including empty input, gives "Unknown".
        /// </summary>
        internal static string GetExecProtectionMode(string protectionMode)
        {
            if (String.IsNullOrEmpty(protectionMode))
            {
                return "Unknown";
            }

            string mode = protectionMode.Trim();
            switch (mode)
            {
                case "P":
                    return "Protected mode";
                case "U":
                    return "Unprotected mode";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Only the character types CF and CV get case text; every other type clears both cells.
        /// The row must already have Uppercase and Case Specific columns. The string casts throw
        /// InvalidCastException if the type cell or the flag cell holds DBNull.
        /// </summary>
        internal static void SetCaseSpecificAndUppercase(FastRow row, string typeColumnName, string upperCaseFlag)
        {
            if (((string)row[typeColumnName]).Equals("CF") || ((string)row[typeColumnName]).Equals("CV"))
            {
                string flag = (string)row[upperCaseFlag];
                // Mapping from flag to text: C is case specific without uppercase, U is uppercase
                // and not specific, N is neither, and B is both.
                switch (flag)
                {
                    case "C":
                        row["Uppercase"] = string.Empty;
                        row["Case Specific"] = "Specific";
                        return;
                    case "U":
                        row["Uppercase"] = "Uppercase";
                        row["Case Specific"] = "Not Specific";
                        return;
                    case "N":
                        row["Uppercase"] = string.Empty;
                        row["Case Specific"] = "Not Specific";
                        return;
                    case "B":
                        row["Uppercase"] = "Uppercase";
                        row["Case Specific"] = "Specific";
                        return;
                    default:
                        row["Uppercase"] = string.Format("Unknown UpperCaseFlag - {0}", (string)row["UpperCaseFlag"]);
                        row["Case Specific"] = string.Format("Unknown UpperCaseFlag - {0}", (string)row["UpperCaseFlag"]);
                        return;
                }
            }

            row["Uppercase"] = string.Empty;
            row["Case Specific"] = string.Empty;
        }

        /// <summary>
        /// Codes 1 to 5 map to character set names. Null, empty and any other code give an empty
        /// string, so the cell stays blank instead of showing Unknown.
        /// </summary>
        internal static string GetCharType(string charType)
        {
            if (String.IsNullOrEmpty(charType))
            {
                return string.Empty;
            }

            string type = charType.Trim();
            switch (type)
            {
                case "1":
                    return "LATIN";
                case "2":
                    return "UNICODE";
                case "3":
                    return "KANJISJIS";
                case "4":
                    return "GRAPHIC";
                case "5":
                    return "KANJI1";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Reads Type and, depending on the code, Max Length, Char Type and the two digit columns,
        /// so the row must have every column that the matched case uses. The code is trimmed before
        /// matching, and an unlisted code gives "Unknown Type". Example: Type "D" with total 10 and
        /// fractional 2 gives "DECIMAL ( 10, 2)", and Type "TS" with fractional 6 gives "TIMESTAMP
        /// (6)".
        /// </summary>
        internal static string GetType(FastRow row)
        {
            string type = row["Type"].ToString().Trim();
            switch (type)
            {
                case "I":
                    return "INTEGER";
                case "D":
                    return string.Format("DECIMAL {0}", getAllDigits(row));
                case "I1":
                    return "BYTEINT";
                case "I2":
                    return "SMALLINT";
                case "I8":
                    return "BIGINT";
                case "F":
                    return "FLOAT";
                case "DA":
                    return "DATE";
                case "AT":
                    return string.Format("TIME {0}", getAllDigits(row));
                case "TS":
                    return string.Format("TIMESTAMP {0}", getDecimalFractionalDigits(row));
                case "TZ":
                    return string.Format("TIME {0} WITH TIME ZONE", getDecimalFractionalDigits(row));
                case "SZ":
                    return string.Format("TIMESTAMP {0} WITH TIME ZONE", getDecimalFractionalDigits(row));
                case "YR":
                    return string.Format("INERVAL YEAR {0}", getDecimalFractionalDigits(row));
                case "YM":
                    return string.Format("INERVAL YEAR {0} TO MONTH", getDecimalFractionalDigits(row));
                case "MO":
                    return string.Format("INERVAL MONTH {0}", getDecimalFractionalDigits(row));
                case "DY":
                    return string.Format("INERVAL DAY {0}", getTotalDigits(row));
                case "DH":
                    return string.Format("INERVAL DAY {0} TO HOUR", getTotalDigits(row));
                case "DM":
                    return string.Format("INERVAL DAY {0} TO MINUTE", getTotalDigits(row));
                case "DS":
                    return string.Format("INERVAL DAY {0} TO SECOND {1}", getTotalDigits(row), getDecimalFractionalDigits(row));
                case "HR":
                    return string.Format("INERVAL HOUR {0}", getTotalDigits(row));
                case "HM":
                    return string.Format("INERVAL HOUR {0} TO MINUTE", getTotalDigits(row));
                case "HS":
                    return string.Format("INERVAL HOUR {0}  TO SECOND {1}", getTotalDigits(row), getDecimalFractionalDigits(row));
                case "MI":
                    return string.Format("INERVAL MINUTE {0}", getTotalDigits(row));
                case "MS":
                    return string.Format("INERVAL MINUTE {0}  TO SECOND {1}", getTotalDigits(row), getDecimalFractionalDigits(row));
                case "SC":
                    return string.Format("INERVAL SECOND {0}", getAllDigits(row));
                case "PD":
                    return "PERIOD(DATE)";
                case "PT":
                    return string.Format("PERIOD(TIME {0})", getDecimalFractionalDigits(row));
                case "PZ":
                    return string.Format("PERIOD(TIME {0} WITH TIME ZONE)", getDecimalFractionalDigits(row));
                case "PS":
                    return string.Format("PERIOD(TIMESTAMP {0})", getDecimalFractionalDigits(row));
                case "PM":
                    return string.Format("PERIOD(TIMESTAMP {0} WITH TIME ZONE)", getDecimalFractionalDigits(row));
                // Max Length is halved for character types 2 and 4, which GetCharType names
                // UNICODE and GRAPHIC. Integer division rounds down, so both 20 and 21 give
                // CHAR(10). int.Parse throws FormatException if Max Length is empty or not a whole
                // number.
                case "CF":
                    {
                        int maxLength = int.Parse(row["Max Length"].ToString().Trim());
                        var charType = row["Char Type"].ToString().Trim();
                        if (charType.Equals("2") || charType.Equals("4"))
                        {
                            maxLength = maxLength / 2;
                        }

                        return string.Format("CHAR({0})", maxLength.ToString());
                    }
                case "CV":
                    {
                        int maxLength = int.Parse(row["Max Length"].ToString().Trim());
                        var charType = row["Char Type"].ToString().Trim();
                        if (charType.Equals("2") || charType.Equals("4"))
                        {
                            maxLength = maxLength / 2;
                        }

                        return string.Format("VARCHAR({0})", maxLength.ToString());
                    }
                case "CO":
                    {
                        int maxLength = int.Parse(row["Max Length"].ToString().Trim());
                        var charType = row["Char Type"].ToString().Trim();
                        if (charType.Equals("2") || charType.Equals("4"))
                        {
                            maxLength = maxLength / 2;
                        }

                        return string.Format("CLOB({0})", maxLength.ToString());
                    }
                // The byte types use Max Length as it is, without halving.
                case "BF":
                    {
                        int maxLength = int.Parse(row["Max Length"].ToString().Trim());
                        return string.Format("BYTE({0})", maxLength.ToString());
                    }
                case "BV":
                    {
                        int maxLength = int.Parse(row["Max Length"].ToString().Trim());
                        return string.Format("VARBYTE({0})", maxLength.ToString());
                    }
                case "BO":
                    {
                        int maxLength = int.Parse(row["Max Length"].ToString().Trim());
                        return string.Format("BLOB({0})", maxLength.ToString());
                    }
                // NUMBER's suffix comes from getNumberTypeSpecification with no space before it,
                // for example NUMBER( 10, 2).
                case "N":
                    return string.Format("NUMBER{0}", getNumberTypeSpecification(row));
                default:
                    return "Unknown Type";
            }
        }

        /// <summary>
        /// Builds the precision-and-scale suffix, and scale appears only together with a precision.
        /// Total 10 with fractional 2 gives "( 10, 2)", and total 5 alone gives "( 5)". A null
        /// total gives an empty string even when fractional is set.
        /// </summary>
        protected static string getAllDigits(FastRow row)
        {
            string allDigits = string.Empty;
            string fractional = string.Empty;
            if (!row.IsNull("Decimal Fractional Digits"))
            {
                fractional = string.Format(", {0}", row["Decimal Fractional Digits"].ToString());
            }
            if (!row.IsNull("Decimal Total Digits"))
            {
                allDigits = string.Format("( {0}{1})", row["Decimal Total Digits"].ToString(), fractional);
            }
            return allDigits;
        }

        /// <summary>
        /// Returns the trimmed fractional digits in parentheses, for example "(6)", or an empty
        /// string when the cell is null.
        /// </summary>
        protected static string getDecimalFractionalDigits(FastRow row)
        {
            string fractional = string.Empty;
            if (!row.IsNull("Decimal Fractional Digits"))
            {
                fractional = string.Format("({0})", row["Decimal Fractional Digits"].ToString().Trim());
            }
            return fractional;
        }

        /// <summary>
        /// Returns empty when the fractional cell is null or holds -128, or when the total cell is
        /// null. A total of -128 prints as an asterisk: total -128 with fractional 3 gives "( *,
        /// 3)", and total 10 with fractional 2 gives "( 10, 2)". Both cells must hold boxed short
        /// values, because unboxing any other type throws InvalidCastException.
        /// </summary>
        protected static string getNumberTypeSpecification(FastRow row)
        {
            StringBuilder builder = new StringBuilder();

            if (!row.IsNull("Decimal Fractional Digits"))
            {
                short decimalFractionalDigits = (short)row["Decimal Fractional Digits"];
                if (decimalFractionalDigits == -128)
                {
                    return string.Empty;
                }

                if (!row.IsNull("Decimal Total Digits"))
                {
                    builder.Append("( ");
                    short decimalTotalDigits = (short)row["Decimal Total Digits"];
                    if (decimalTotalDigits == -128)
                    {
                        builder.Append("*");
                    }
                    else
                    {
                        builder.Append(decimalTotalDigits.ToString());
                    }
                    builder.AppendFormat(", {0})", decimalFractionalDigits.ToString());
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Returns the untrimmed total digits in parentheses, for example "(4)", or an empty string
        /// when the cell is null.
        /// </summary>
        protected static string getTotalDigits(FastRow row)
        {
            string digits = string.Empty;
            if (!row.IsNull("Decimal Total Digits"))
            {
                digits = string.Format("({0})", row["Decimal Total Digits"].ToString());
            }
            return digits;
        }

        /// <summary>
        /// Matching is exact, with no trim and no null check. A null code falls through the switch
        /// to "Unknown", and so does a padded code such as "I ".
        /// </summary>
        internal static string GetParamTypeForProcedure(string apParameterType)
        {
            switch (apParameterType)
            {
                case "B":
                    return "In/Out";
                case "E":
                    return "Result Type";
                case "I":
                    return "In";
                case "O":
                    return "Out";
                case "C":
                    return "Column";
                case "S":
                    return "Self";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Unlike the procedure variant, this trims first, and "O" reads as "Result" instead of
        /// "Out". The return type is object, but every path returns a string.
        /// </summary>
        internal static object GetParamTypeForFunction(string parameterType)
        {
            if (String.IsNullOrEmpty(parameterType))
            {
                return "Unknown";
            }

            string type = parameterType.Trim();
            switch (type)
            {
                case "I":
                    return "In";
                case "O":
                    return "Result";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Inserting Before journal at JournalFlag's index pushes JournalFlag to the right. After
        /// journal then goes at the next index, which gives the order Before, After, JournalFlag,
        /// and JournalFlag is hidden. A table without JournalFlag is left unchanged. Call this
        /// before SetJournalFlag, which writes the new columns.
        /// </summary>
        internal static void InsertJournalFlag(FastTable table)
        {
            int i = table.Columns.IndexOf(journalFlag);
            if (i < 0)
            {
                return;
            }

            table.Columns.Insert(i, new FastColumn(beforeJournal, typeof(string)));
            table.Columns.Insert(++i, new FastColumn(afterJournal, typeof(string)));

            FastUtil.HideColumn(table, journalFlag);
        }

        /// <summary>
        /// Example: "SD" sets Before to "Single journal" and After to "Dual journal". A one-letter
        /// flag sets only Before, and an empty or blank flag sets neither. A DBNull flag cell makes
        /// the string cast throw.
        /// </summary>
        internal static void SetJournalFlag(FastRow row)
        {
            string flag = ((string)row[journalFlag]).Trim();
            if (!String.IsNullOrEmpty(flag))
            {
                row[beforeJournal] = getJournal(flag[0]);
                if (flag.Length > 1)
                {
                    row[afterJournal] = getJournal(flag[1]);
                }
            }
        }

        /// <summary>
        /// Matching is case-sensitive, so lowercase letters give "Unknown".
        /// </summary>
        private static string getJournal(char flagValue)
        {
            switch (flagValue)
            {
                case 'N':
                    return "No journal";
                case 'S':
                    return "Single journal";
                case 'D':
                    return "Dual journal";
                case 'L':
                    return "Local journal";
                default:
                    return "Unknown";
            }
        }


    }
}
