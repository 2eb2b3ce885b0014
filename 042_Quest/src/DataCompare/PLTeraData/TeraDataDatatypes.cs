/*
 * Turns a Teradata column type code into a SQL type name; for example "CV" gives "VARCHAR" and
 * "I8" gives "BIGINT". The match is exact and case-sensitive, so codes must already be trimmed, as
 * processColumnRecord does for ColumnType.
 */
namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataDatatypes
    {
        /// <summary>
        /// The switch compares strings ordinally. "cv" and "CV " match no case and fall through to
        /// "UNKNOWN TYPE", as does null, because a switch on a null string matches no case label.
        /// </summary>
        public static string GetDataTypeName(string type)
        {
            switch (type)
            {
                case "CF":
                    return "CHAR";
                case "CV":
                    return "VARCHAR";
                case "CO":
                    return "CLOB";
                case "BF":
                    return "BYTE";
                case "BV":
                    return "VARBYTE";
                case "BO":
                    return "BLOB";
                case "I":
                    return "INTEGER";
                case "I1":
                    return "BYTEINT";
                case "I2":
                    return "SMALLINT";
                case "I8":
                    return "BIGINT";
                case "F":
                    return "FLOAT";
                case "D":
                    return "DECIMAL";
                case "DA":
                    return "DATE";
                case "AT":
                    return "TIME";
                case "TS":
                    return "TIMESTAMP";
                case "TZ":
                    return "TIME WITH TIME ZONE";
                case "SZ":
                    return "TIMESTAMP WITH TIME ZONE";
                case "YR":
                    return "INTERVAL YEAR";
                case "YM":
                    return "INTERVAL YEAR TO MONTH";
                case "MO":
                    return "INTERVAL MONTH";
                case "DY":
                    return "INTERVAL DAY";
                case "DH":
                    return "INTERVAL DAY TO HOUR";
                case "DM":
                    return "INTERVAL DAY TO MINUTE";
                case "DS":
                    return "INTERVAL DAY TO SECOND";
                case "HR":
                    return "INTERVAL HOUR";
                case "HM":
                    return "INTERVAL HOUR TO MINUTE";
                case "HS":
                    return "INTERVAL HOUR TO SECOND";
                case "MI":
                    return "INTERVAL MINUTE";
                case "MS":
                    return "INTERVAL MINUTE TO SECOND";
                case "SC":
                    return "INTERVAL SECOND";
                case "PD":
                    return "PERIOD(DATE)";
                case "PT":
                    return "PERIOD(TIME)";
                case "PZ":
                    return "PERIOD(TIME) WITH TIME ZONE";
                case "PS":
                    return "PERIOD(TIMESTAMP)";
                case "PM":
                    return "PERIOD(TIMESTAMP) WITH TIME ZONE";
            }
            // Returned for any code not listed, so callers always get a non-null string.
            return "UNKNOWN TYPE";
        }
    }
}
