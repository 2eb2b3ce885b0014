/*
 * Extension methods that find a FastTable column by partial name, returning either the first
 * matching column's name or its zero-based position. Both scan columns in order, stop at the first
 * hit and use the same match test.
 */
using System;
using System.Xml.Serialization;
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.FastData;

namespace Quest.Talsaro.IMDDB
{
    public static class FastTableExtensions
    {
        public static string GetDataTableColumnName(this FastTable dt, string ColumnName)
        {
            string ret = string.Empty;
            foreach (FastColumn dc in dt.Columns)
            {
                // A column matches if the text occurs as-is in its name, or if the lowercased text
                // passed through parseForInternalName occurs in the lowercased name.
                if (dc.ColumnName.IndexOf(ColumnName) != -1 || dc.ColumnName.ToLower().IndexOf(ColumnName.ToLower().parseForInternalName()) != -1)
                {
                    ret = dc.ColumnName;
                    break;
                }
            }
            // Empty string when no column matches.
            return ret;
        }

        public static int GetDataTableColumnIndex(this FastTable dt, string ColumnName)
        {
            int ret = -1;
            int i = 0;
            foreach (FastColumn dc in dt.Columns)
            {
                if (dc.ColumnName.IndexOf(ColumnName) != -1 || dc.ColumnName.ToLower().IndexOf(ColumnName.ToLower().parseForInternalName()) != -1)
                {
                    ret = i;
                    break;
                }
                // i counts the columns already passed, so it is the zero-based index at a match.
                i++;
            }

            // -1 when no column matches.
            return ret;
        }

    }
}
