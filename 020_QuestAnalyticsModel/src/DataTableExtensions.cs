using System;
using System.Linq;
using System.Data;
using Quest.FastData;

namespace Quest.Analytics.Model
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// Returns index of column from column name. Returns -1 of not found.
        /// </summary>
        /// <param name="dt">DataTable instance</param>
        /// <param name="ColumnName">column name to search in the table</param>
        /// <returns>index of the column</returns>
        public static int GetDataTableColumnIndex(this DataTable dt, string ColumnName)
        {
            int colIndex = -1;
            int i = 0;
            foreach (DataColumn dc in dt.Columns)
            {
               // An exact match returns its index at once. Otherwise partial match, checked both
               // case-sensitive and case-insensitive. No break, so the last partially matching
               // column wins.
               if (dc.ColumnName == ColumnName)
               {
                    return i;
               }
               if (dc.ColumnName.IndexOf(ColumnName) != -1 || dc.ColumnName.ToLower().IndexOf(ColumnName.ToLower()) != -1)
               {
                    colIndex = i;
                }
                i++;
            }
            return colIndex;
        }
        /// <summary>
        /// Returns index of column from column name. Returns -1 of not found.
        /// </summary>
        /// <param name="dt">DataTable instance</param>
        /// <param name="ColumnName">column name to search in the table</param>
        /// <returns>index of the column</returns>
        public static int GetDataTableColumnIndex(this FastTable dt, string ColumnName)
        {
            int colIndex = -1;
            int i = 0;
            // An exact match is tried first. Only if none is found does a partial match return the
            // first column containing the name.
            foreach (FastColumn dc in dt.Columns)
            {
                if (dc.ColumnName == ColumnName)
                {
                    colIndex = i;
                    break;
                }
                i++;
            }
            //in second round, we match the sbtring
            if (colIndex == -1)
            {
                i = 0;
                foreach (FastColumn dc in dt.Columns)
                {
                    if (dc.ColumnName.IndexOf(ColumnName) != -1 || dc.ColumnName.ToLower().IndexOf(ColumnName.ToLower()) != -1)
                    {
                        colIndex = i;
                        break;
                    }
                    i++;
                }
            }

            return colIndex;
        }
    }
}
