using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;

namespace Quest.Toad.SAP.Util
{
    /// <summary>
    /// grid control bind function
    /// </summary>
    public class GridBindDatatableUtil
    {
        /// <summary>
        /// bind the result to the grid control
        /// </summary>
        /// <param name="gridControl">the grid control</param>
        /// <param name="columnInfoes">metadata of the grid control</param>
        /// <param name="reader">execution result reader</param>
        public static void Bind(GridControl gridControl, GDColumnInfoCollection columnInfoes, IDataReader reader)
        {
            if (reader == null || gridControl == null || columnInfoes == null || columnInfoes.Count == 0)
                return;
            DataTable dt = new DataTable();

            List<DataColumn> dataColumns = CreateDataColumns(columnInfoes);
            dt.Columns.AddRange(dataColumns.ToArray());

             // Reads the reader to its end; the caller still owns it and must close it.
             while (reader.Read())
             {
                 DataRow newDataRow = dt.NewRow();
                 WrapDataRow(columnInfoes, reader, newDataRow);
                 dt.Rows.Add(newDataRow);
             }
            gridControl.DataSource = dt;
        }

        /// <summary>
        /// wrap one result row to the grid control row
        /// </summary>
        /// <param name="columnInfoes"></param>
        /// <param name="reader"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        private static DataRow WrapDataRow(GDColumnInfoCollection columnInfoes, IDataReader reader, DataRow dr)
        {
            if (dr == null || columnInfoes == null || columnInfoes.Count == 0 || reader == null)
                return null;
            foreach (GDColumnInfo columnInfo in columnInfoes)
            {
                string fieldName = columnInfo.FieldName;
                // Throws if the reader has no column with this FieldName.
                object oValue = reader[fieldName];
                dr[fieldName] = oValue;
            }
            return dr;
        }

        /// <summary>
        /// create one data table column
        /// </summary>
        /// <param name="columnInfoes"></param>
        /// <returns></returns>
        private static List<DataColumn> CreateDataColumns(GDColumnInfoCollection columnInfoes)
        {
            // The caller has already rejected null and empty input, so null is never returned from
            // there.
            if (columnInfoes == null || columnInfoes.Count == 0)
                return null;
            List<DataColumn> dcs = new List<DataColumn>();
            foreach (GDColumnInfo columnInfo in columnInfoes)
            {
                DataColumn dc = new DataColumn();
                // Caption is assigned before ColumnName.
                dc.Caption = (columnInfo.Caption == string.Empty) ? String.Empty : columnInfo.Caption;
                dc.ColumnName = (columnInfo.FieldName == string.Empty) ? String.Empty : columnInfo.FieldName;
                dcs.Add(dc);
            }
            return dcs;
        }
    }
}
