using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.SAP.Util
{
    public class TabsUtil
    {
        /// <summary>
        /// shrink the FastTable (big ==> pretty)
        /// </summary>
        /// <param name="table">wait to shrink the FastTable</param>
        /// <param name="keyColumn">key column name </param>
        /// <param name="targetColumns">the mapping string </param>
        /// <param name="formattingFunctions">the mapping function</param>
        public static void GroupTable(Quest.FastData.FastTable table, 
            string keyColumn, 
            string[] targetColumns,
            params Func<FastRow, string>[] formattingFunctions)
        {
            Dictionary<string, FastRow> returnTableKeys = new Dictionary<string, FastRow>();
            List<FastRow> rows = new List<FastRow>();

            //add columns to table
            foreach (string ele in targetColumns)
            {
                if (!table.Columns.Contains(ele)) { table.Columns.Add(ele, typeof(string));}
            }

            foreach (FastRow row in table.Rows)
            {
                // A DBNull or null key throws here.
                string value = row[keyColumn].ToString();
                FastRow r;

                if (!returnTableKeys.TryGetValue(value, out r))
                {
                    returnTableKeys[value] = row;
                    rows.Add(row);

                    foreach (var column in targetColumns.Zip(formattingFunctions, (x, y) => new { x, y }))
                    {
                        row[column.x] = column.y.Invoke(row);
                    }
                }
                else
                {
                    foreach (var column in targetColumns.Zip(formattingFunctions, (x, y) => new { x, y }))
                    {
                        r[column.x] = string.Format("{0}, {1}", r[column.x], column.y.Invoke(row) );
                    }
                }
            }

            // Rows are re-added from their item arrays, since Clear empties the table the kept
            // rows came from.
            table.Clear();

            rows.ForEach(x => table.AddRowAccepted(x.ItemArray));
        }


        /// <summary>
        /// a easier to use reture the FastTable
        /// </summary>
        /// <param name="table">wait to shrink the FastTable</param>
        /// <param name="keyColumn">key column name </param>
        /// <param name="targetColumn">target column name </param>
        /// <param name="formattingFunction">the mapping function</param>
        public static void GroupTable(Quest.FastData.FastTable table, string keyColumn, string targetColumn, Func<FastRow, string> formattingFunction)
        {
            GroupTable(table, keyColumn, new string[] { targetColumn }, new Func<FastRow, string>[]{ formattingFunction });
        }
    }
}
