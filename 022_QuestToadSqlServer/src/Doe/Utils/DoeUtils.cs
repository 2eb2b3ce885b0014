/*
 * Gives the editors small shared helpers in three groups. The row readers turn a missing, DBNull
 * or SqlTypes null field into the caller's default, then coerce the value to bool or int. The
 * reflection helpers compare, hash and copy objects through their public instance properties,
 * using one shared property filter so that equality and hash see the same set. The last group
 * normalises parameter and object names, maps catalog type codes to ToadObjectType, and turns a
 * typed default value into script text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Reflection;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.DataTypes;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Doe.Utils
{
    /// <summary>
    /// Helpers of the SQL Server editors: reading flags of result rows, comparing and copying
    /// editor objects property by property, and writing names and values into scripts.
    /// </summary>
    public static class DoeUtils
    {
        #region reading rows

        /// <summary>
        /// Folds every kind of missing value into null: no row, no such column, a null or DBNull
        /// value, or a SqlTypes value whose IsNull is true. Callers therefore only have to test for
        /// null.
        /// </summary>
        private static object ReadField(FastRow row, string column)
        {
            if (row == null || !row.Table.Columns.Contains(column))
                return null;
            object value = row[column];
            if (value == null || value == DBNull.Value)
                return null;
            INullable nullable = value as INullable;
            return nullable != null && nullable.IsNull ? null : value;
        }

        /// <summary>A flag of the row; the default when the row has no such column or no value.</summary>
        public static bool ReadBoolField(FastRow row, string column, bool defaultValue)
        {
            object value = ReadField(row, column);
            if (value == null)
                return defaultValue;
            // A SqlBoolean reaching this line is never the null one, because ReadField already
            // mapped that to null, so reading Value does not throw.
            if (value is SqlBoolean)
                return ((SqlBoolean)value).Value;
            if (value is bool)
                return (bool)value;
            // Text flags are trimmed and matched without case, so " y " gives true and "0" gives
            // false. Anything else goes to Convert.ToBoolean, which throws FormatException for
            // other strings and gives true for any non-zero number.
            string trimmed = value.ToString().Trim();
            if (trimmed == "1" || string.Equals(trimmed, "Y", StringComparison.OrdinalIgnoreCase) || string.Equals(trimmed, bool.TrueString, StringComparison.OrdinalIgnoreCase))
                return true;
            if (trimmed == "0" || string.Equals(trimmed, "N", StringComparison.OrdinalIgnoreCase) || string.Equals(trimmed, bool.FalseString, StringComparison.OrdinalIgnoreCase))
                return false;
            return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        }

        public static int ReadIntField(FastRow row, string column, int defaultValue)
        {
            object value = ReadField(row, column);
            if (value == null)
                return defaultValue;
            // SqlTypes integers are unwrapped to their plain value before the general conversion.
            if (value is SqlByte) return ((SqlByte)value).Value;
            if (value is SqlInt16) return ((SqlInt16)value).Value;
            if (value is SqlInt32) return ((SqlInt32)value).Value;
            // Other values go through Convert.ToInt32 with the invariant culture. A string such as
            // "12" gives 12, and a value outside the int range throws OverflowException.
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A flag of the row as SqlBoolean (SqlBoolean.Null when missing).</summary>
        public static object ReadSqlBooleanField(FastRow row, string column)
        {
            object value = ReadField(row, column);
            if (value == null)
                return SqlBoolean.Null;
            if (value is SqlBoolean)
                return value;
            // A value of another type is read again through ReadBoolField. Its default of false is
            // never used here, because the value is known to exist.
            return new SqlBoolean(ReadBoolField(row, column, false));
        }

        #endregion

        #region comparing and copying objects

        /// <summary>
        /// Shared by the equality and hash helpers so that both see the same properties. It yields
        /// lazily and reads the type's public instance properties each time it is enumerated.
        /// </summary>
        private static IEnumerable<PropertyInfo> ComparedProperties(Type type, IList<string> ignore)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue with no index arguments cannot read them.
                if (!property.CanRead || property.GetIndexParameters().Length > 0)
                    continue;
                // A name is ignored only when the list's own Contains finds it.
                if (ignore != null && ignore.Contains(property.Name))
                    continue;
                yield return property;
            }
        }

        /// <summary>Whether the two objects have equal values in every public property but the ignored ones.</summary>
        public static bool EqualsByProperties<T>(T first, T second, IList<string> ignore = null)
        {
            if (ReferenceEquals(first, second))
                return true;
            // Properties come from the runtime type, not from T. A derived object is therefore
            // compared on all of its properties, and objects of different runtime types are never
            // equal.
            if (first == null || second == null || first.GetType() != second.GetType())
                return false;
            foreach (PropertyInfo property in ComparedProperties(first.GetType(), ignore))
            {
                // Values are compared with object.Equals. Reference-type values without their own
                // Equals, such as a DataTable, are equal only when they are the same instance.
                if (!Equals(property.GetValue(first, null), property.GetValue(second, null)))
                    return false;
            }
            return true;
        }

        public static int GetHashCodeByProperties<T>(T value, IList<string> ignore = null)
        {
            if (value == null)
                return 0;
            // Starts from 17 and folds in each value as hash * 31 + value hash; with one property
            // whose hash is 5, the result is 17 * 31 + 5 = 532. unchecked lets the product wrap on
            // overflow instead of throwing in a checked build.
            int hash = 17;
            foreach (PropertyInfo property in ComparedProperties(value.GetType(), ignore))
            {
                object item = property.GetValue(value, null);
                // Null values and DataTable values add 0, so two objects that differ only in a
                // table still get the same hash.
                hash = unchecked(hash * 31 + (item == null || item is DataTable ? 0 : item.GetHashCode()));
            }
            return hash;
        }

        /// <summary>Copies the writable public properties declared by the type from one object to another.</summary>
        public static void CopyProperties(object source, object target, Type type)
        {
            if (source == null || target == null)
                return;
            // DeclaredOnly limits the copy to properties declared on the given type itself, so
            // inherited properties are left alone. Read-only and indexed properties are skipped.
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(target, property.GetValue(source, null), null);
            }
        }

        /// <summary>0 when both tables hold the same columns and the same values row by row.</summary>
        public static int Compare(DataTable first, DataTable second)
        {
            // Returns only 0 or 1 as an equal-or-different answer, not as an ordering.
            if (ReferenceEquals(first, second))
                return 0;
            if (first == null || second == null)
                return 1;
            if (first.Columns.Count != second.Columns.Count || first.Rows.Count != second.Rows.Count)
                return 1;
            // Columns are matched by position and by name, so the same columns in another order
            // count as different.
            for (int c = 0; c < first.Columns.Count; c++)
                if (first.Columns[c].ColumnName != second.Columns[c].ColumnName)
                    return 1;
            for (int r = 0; r < first.Rows.Count; r++)
            {
                DataRow a = first.Rows[r], b = second.Rows[r];
                // The values of a deleted row cannot be read in its current version, so deleted
                // rows are matched only by state. Two deleted rows at the same position count as
                // equal.
                if (a.RowState == DataRowState.Deleted || b.RowState == DataRowState.Deleted)
                {
                    if (a.RowState != b.RowState)
                        return 1;
                    continue;
                }
                // Cells are compared with object.Equals, so DBNull equals DBNull, but a boxed int
                // 1 and a boxed long 1 differ.
                for (int c = 0; c < first.Columns.Count; c++)
                    if (!Equals(a[c], b[c]))
                        return 1;
            }
            return 0;
        }

        /// <summary>0 when both editor objects are equal (their own Equals decides).</summary>
        public static int Compare(object first, object second)
        {
            if (ReferenceEquals(first, second))
                return 0;
            if (first == null || second == null)
                return 1;
            return first.Equals(second) ? 0 : 1;
        }

        /// <summary>
        /// Whether both dictionaries have the same keys with values the comparer calls equal; the
        /// first key that differs is handed back.
        /// </summary>
        public static bool Compare<TKey, TValue>(Dictionary<TKey, TValue> first, Dictionary<TKey, TValue> second, Func<TValue, TValue, bool> equals, out TKey differingKey)
        {
            // Set first so that it holds default(TKey) whenever the result is true or the
            // dictionaries differ only in count.
            differingKey = default(TKey);
            if (ReferenceEquals(first, second))
                return true;
            int firstCount = first == null ? 0 : first.Count;
            int secondCount = second == null ? 0 : second.Count;
            // A null dictionary counts as empty, so null compared with an empty dictionary gives
            // true.
            if (firstCount == 0 && secondCount == 0)
                return true;
            if (first == null || second == null || firstCount != secondCount)
                return false;
            foreach (KeyValuePair<TKey, TValue> pair in first)
            {
                TValue other;
                // Keys are looked up with the second dictionary's comparer. The walk ends at the
                // first key that is missing there or whose values the comparer rejects.
                if (!second.TryGetValue(pair.Key, out other) || !equals(pair.Value, other))
                {
                    differingKey = pair.Key;
                    return false;
                }
            }
            return true;
        }

        /// <summary>Whether the table has a row in one of the given states.</summary>
        public static bool HasRowWState(DataTable table, DataRowState states)
        {
            if (table == null)
                return false;
            // The states are a flags mask, so Added | Modified finds a row in either state.
            foreach (DataRow row in table.Rows)
                if ((row.RowState & states) != 0)
                    return true;
            return false;
        }

        #endregion

        #region names and values

        public static int CompareOrdinalStrings(string first, string second, bool ignoreCase)
        {
            return string.Compare(first, second, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>Object names compare without case (the default collation of a server is case-insensitive).</summary>
        public static int CompareDBObjectsNames(string first, string second)
        {
            // Both names get a leading '@' first, so "id" and "@ID" compare as 0.
            return CompareOrdinalStrings(ConvertToParameterNameString(first), ConvertToParameterNameString(second), true);
        }

        /// <summary>A parameter name with its leading '@'.</summary>
        public static string ConvertToParameterNameString(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            return name[0] == '@' ? name : "@" + name;
        }

        /// <summary>A parameter name as typed, without the characters a T-SQL identifier cannot hold and without the leading '@'.</summary>
        public static string RemoveForbiddenCharactersFromParameter(string name)
        {
            if (name == null)
                return null;
            StringBuilder sb = new StringBuilder(name.Length);
            // Leading spaces and every leading '@' are removed before filtering, while an '@'
            // further in is kept. For example, " @@my-name@1 " becomes "myname@1".
            foreach (char c in name.Trim().TrimStart('@'))
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>The object kind of a sys.objects type code.</summary>
        public static ToadObjectType ConvertStringToToadObjectType(string objectType)
        {
            // Codes are trimmed because the catalog's type columns are fixed-width char and pad
            // one-letter codes with a space. A null or unlisted code gives Unknown.
            switch ((objectType ?? string.Empty).Trim())
            {
                case "U": return ToadObjectType.Table;
                case "V": return ToadObjectType.View;
                case "P":
                case "PC": return ToadObjectType.StoredProcedure;
                case "FN":
                case "FS": return ToadObjectType.ScalarFunction;
                case "IF":
                case "TF":
                case "FT":
                case "AF": return ToadObjectType.Function;
                case "TR": return ToadObjectType.Trigger;
                case "SO": return ToadObjectType.Sequence;
                case "SN": return ToadObjectType.Synonym;
                case "SCHEMA": return ToadObjectType.Schema;
                case "DATABASE": return ToadObjectType.Database;
                default: return ToadObjectType.Unknown;
            }
        }

        public static string GetGlobalizedName(Enum value)
        {
            // A null enum gives an empty string instead of a name.
            return value == null ? string.Empty : value.GlobalizedName();
        }

        /// <summary>
        /// A default value as the script writes it: numbers, NULL, DEFAULT, function calls and
        /// already quoted text stay as typed; other values become a string literal (N'...' for
        /// Unicode types).
        /// </summary>
        public static string EncloseInScriptStringSmart(string value, IConnection connection, string databaseName, EnumDataTypeStandard dataType)
        {
            if (value == null)
                return null;
            string trimmed = value.Trim();
            // Text that is only whitespace gives an empty string literal.
            if (trimmed.Length == 0)
                return "''";
            if (string.Equals(trimmed, "NULL", StringComparison.OrdinalIgnoreCase) || string.Equals(trimmed, "DEFAULT", StringComparison.OrdinalIgnoreCase))
                return trimmed.ToUpperInvariant();
            // Text that already starts as a literal or ends in ')' is treated as a literal or an
            // expression and kept as typed, for example GETDATE() or N'abc'.
            if (trimmed.StartsWith("'") || trimmed.StartsWith("N'") || trimmed.EndsWith(")"))
                return trimmed;
            decimal number;
            // A number stays bare except for the character types, where it is quoted: 42 gives 42
            // for int but '42' for varchar.
            if (decimal.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                switch (dataType)
                {
                    case EnumDataTypeStandard.char_:
                    case EnumDataTypeStandard.varchar_:
                    case EnumDataTypeStandard.nchar_:
                    case EnumDataTypeStandard.nvarchar_:
                    case EnumDataTypeStandard.text_:
                    case EnumDataTypeStandard.ntext_:
                    case EnumDataTypeStandard.sysname_:
                        break;
                    default:
                        return trimmed;
                }
            }
            // xml also gets the N prefix, but it is not in the character list above, so a numeric
            // xml default stays bare.
            bool unicode = dataType == EnumDataTypeStandard.nchar_ || dataType == EnumDataTypeStandard.nvarchar_ ||
                           dataType == EnumDataTypeStandard.ntext_ || dataType == EnumDataTypeStandard.sysname_ ||
                           dataType == EnumDataTypeStandard.xml_;
            // The literal is built from the untrimmed value with each quote doubled, so it's for
            // nvarchar gives N'it''s'.
            return (unicode ? "N'" : "'") + value.Replace("'", "''") + "'";
        }

        /// <summary>SERVERPROPERTY() of the server (null when it answers NULL).</summary>
        public static object GetServerPropertyValue(IConnection connection, EnumServerPropertySPParameters property)
        {
            Connection conn = (Connection)connection;
            // The enum member's name is sent as the property name, so each member must be spelled
            // as SERVERPROPERTY expects. The cast requires a Connection instance.
            object value = conn.QueryScalar("SELECT SERVERPROPERTY(@PropertyName)", new SqlParameter("@PropertyName", property.ToString()));
            // A property name the server does not know, or one with no value, comes back as DBNull
            // and is returned here as null.
            return value == DBNull.Value ? null : value;
        }

        #endregion
    }
}
