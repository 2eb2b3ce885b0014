using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Collections;

namespace Quest.Toad.SAPHana.Util.Tabs {
    /// <summary>
    /// Provides the methods to do extended manipulation on your DataTables.
    /// </summary>
    public class TabsUtil {
        /// <summary>
        /// Merges the records in the DataTable based on the key column.
        /// </summary>
        /// <remarks>If the keyColumn is not present inside targetColumns, all non-targetColumns records are ignored.</remarks>
        /// <param name="table">Table to group</param>
        /// <param name="keyColumn">column to group on</param>
        /// <param name="targetColumns">column(s) to merge records for</param>
        /// <param name="formattingFunctions">function to handle formatting for each column</param>
        public static void GroupTable(FastTable table, string keyColumn, string[] targetColumns, params Func<FastRow, string>[] formattingFunctions) {
            // Maps each key's string form to the first row seen with it, and that row receives
            // every later value for the key.
            Dictionary<string, FastRow> keyIndexer = new Dictionary<string, FastRow>();
            List<FastRow> rowsToProcess = new List<FastRow>();

            foreach (string column in targetColumns) {
                if (!table.Columns.Contains(column))
                    table.Columns.Add(column, typeof(string));
            }

            // Rows are taken in table order, so the first row of a key keeps its other columns and
            // values are joined in the order rows appear. Rows whose keys differ but print the
            // same text are merged together.
            foreach (FastRow row in table.Rows) {
                string key = row[keyColumn].ToString();
                FastRow keyRow;
                if (!keyIndexer.TryGetValue(key, out keyRow)) {
                    keyIndexer[key] = row;
                    rowsToProcess.Add(row);
                    IEnumerator column_enum = targetColumns.GetEnumerator();
                    IEnumerator funcTor_enum = formattingFunctions.GetEnumerator();
                    // Columns and formatting functions pair up by position and stop at the shorter
                    // list, so a column with no function is left unchanged.
                    while (column_enum.MoveNext() && funcTor_enum.MoveNext()) {
                        string column = (string)column_enum.Current;
                        Func<FastRow, string> formattingFunc = (Func<FastRow, string>)funcTor_enum.Current;
                        // The first row's own value is replaced by its formatted value, so the
                        // joined list starts with it rather than with the raw cell.
                        row[column] = formattingFunc.Invoke(row);
                    }
                }
                else {
                    IEnumerator column_enum = targetColumns.GetEnumerator();
                    IEnumerator funcTor_enum = formattingFunctions.GetEnumerator();
                    while (column_enum.MoveNext() && funcTor_enum.MoveNext()) {
                        string column = (string)column_enum.Current;
                        Func<FastRow, string> formattingFunc = (Func<FastRow, string>)funcTor_enum.Current;
                        // For example, "A" then "B" then "C" under one key give "A, B, C" in the
                        // first row.
                        keyRow[column] = string.Format("{0}, {1}", keyRow[column], formattingFunc.Invoke(row));
                    }
                }
            }
            // The table is cleared only after every merge, because the kept rows are still read
            // while merging.
            table.Clear();
            rowsToProcess.ForEach(x => {
                // Kept rows are added back from their values as accepted rows, one per distinct
                // key, in first-seen order.
                table.AddRowAccepted(x.ItemArray);
            });
        }
        /// <summary>
        /// Merges the records in the DataTable based on the key column.
        /// </summary>
        /// <param name="table">Table to group</param>
        /// <param name="keyColumn">column to group on</param>
        /// <param name="targetColumn">column to merge records for</param>
        /// <param name="formattingFunction">function to handle formatting</param>
        public static void GroupTable(FastTable table, string keyColumn, string targetColumn, Func<FastRow, string> formattingFunction) {
            // Wraps the single column and function as one-element arrays so both overloads share
            // one merge path.
            GroupTable(table, keyColumn, new[] { targetColumn }, new[] { formattingFunction });
        }
    }
}
