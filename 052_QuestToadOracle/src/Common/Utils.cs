using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Common
{
	internal sealed class Utils
	{
        #region Static Methods


        /// <summary>
        /// An empty caption is what marks a column as hidden; a missing column is ignored.
        /// </summary>
        public static void HideColumn(FastTable dataTable, string columnName)
        {
            if (dataTable.Columns.Contains(columnName))
            {
                dataTable.Columns[columnName].Caption = "";
            }
        }


		/// <summary>
		/// Extract and Format a real legitamate new_name for use in an oracle rename transaction.
		/// Leading and trailing white space is trimmed.
		/// It the value of name is a quoted string, the quotes are removed.
		/// It is assumed that the name has already been scrubbed to get rid of "" values which should be printed as a single " value.
		/// If the name is not in the form of a quoted string, then UPPER is applied before returning.
		/// </summary>
		/// <param name="name">The object name that you want the real name of.</param>
		public static string RealObjectName(string name)
		{
			name = name.Trim();

			// Length of at least 2 keeps a lone quote character from being treated as an opening
			// and closing pair.
			if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length >= 2)
			{
				// Quoted names keep their case, and doubled quotes inside become one, as in Oracle
				// quoted identifiers.
				return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
			}
			else
			{
				// Unquoted names are upper-cased, matching how Oracle stores unquoted identifiers.
				return name.ToUpper();
			}
		}
        #endregion
	}
}
