/*
 * Collects the column objects of a table or view object and turns them into index column entries.
 * GetIndexColumnProperties calls GetColumns and copies each column's name and data type into a new
 * IndexColumnProperties. Any object that is neither a table nor a view yields an empty list from
 * both methods.
 */
using System.Collections.Generic;
using Quest.Toad.SAPHana.Doe.Utils;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Util.Index;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Util.Column {

    /// <summary>
    /// Contains helper methods for columns.
    /// </summary>
    public class ColumnsUtil {


        /// <summary>
        /// Gets the index column properties.
        /// </summary>
        /// <param name="trl">The trl.</param>
        /// <returns></returns>
        public static List<IndexColumnProperties> GetIndexColumnProperties(ITrl trl) {
            List<IndexColumnProperties> list = new List<IndexColumnProperties>();
            // This type check repeats the one in GetColumns, so any other object returns the empty
            // list without calling it.
            if (
                trl is Quest.Toad.SAPHana.Trl.SAPHana.Table.TableTrl ||
                trl is Quest.Toad.SAPHana.Trl.SAPHana.View.ViewTrl) {
                List<ColumnTrl> columns = GetColumns(trl);
                foreach (ColumnTrl column in columns) {
                    // Only the name and data type are copied, so sort direction stays Default and
                    // column type stays Original, as the parameterless constructor sets them.
                    IndexColumnProperties indexColumn = new IndexColumnProperties();
                    indexColumn.ColumnName = column.Name;
                    indexColumn.DataType = column.Datatype;
                    list.Add(indexColumn);
                }
            }
            return list;
        }


        /// <summary>
        /// Gets the column trls.
        /// </summary>
        /// <param name="trl">The trl.</param>
        /// <returns></returns>
        public static List<ColumnTrl> GetColumns(ITrl trl) {
            // A new list is built on each call, so adding or removing entries does not change the
            // table's or view's own column collection.
            List<ColumnTrl> list = new List<ColumnTrl>();

            if (trl is Quest.Toad.SAPHana.Trl.SAPHana.Table.TableTrl) {
                Quest.Toad.SAPHana.Trl.SAPHana.Table.TableTrl tabTrl = trl as Quest.Toad.SAPHana.Trl.SAPHana.Table.TableTrl;
                TrlCollection collColumns = tabTrl.GetColumnTrls();
                // The foreach casts each item of the collection to ColumnTrl as it is read.
                foreach (ColumnTrl column in collColumns.GetTrls()) {
                    list.Add(column);
                }
            }
            else if (trl is Quest.Toad.SAPHana.Trl.SAPHana.View.ViewTrl) {
                Quest.Toad.SAPHana.Trl.SAPHana.View.ViewTrl viewTrl = trl as Quest.Toad.SAPHana.Trl.SAPHana.View.ViewTrl;
                TrlCollection collColumns = viewTrl.GetColumnTrls();
                foreach (ColumnTrl column in collColumns.GetTrls()) {
                    list.Add(column);
                }
            }
            return list;
        }
    }
}
