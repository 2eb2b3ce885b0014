// Stand-in for DevExpress (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Raised when the grid is given another data source.</summary>
        public event EventHandler DataSourceChanged
        {
            add { if (GridControl != null) GridControl.DataSourceChanged += value; }
            remove { if (GridControl != null) GridControl.DataSourceChanged -= value; }
        }

        public event RowClickEventHandler RowClick;
        public event RowStyleEventHandler RowStyle;

        public object FocusedValue { get { return GetFocusedValue(); } }

        /// <summary>The DataRow behind the focused row (when the grid shows a DataTable).</summary>
        public DataRow GetFocusedDataRow()
        {
            var view = GetFocusedRow() as DataRowView;
            return view == null ? GetFocusedRow() as DataRow : view.Row;
        }

        public void MoveFirst() { if (RowCount > 0) FocusedRowHandle = 0; }
        public void MoveLast() { if (RowCount > 0) FocusedRowHandle = RowCount - 1; }
        public void RefreshRow(int rowHandle) { InvalidateRow(rowHandle); }

        /// <summary>The visible columns' captions and the rows' shown texts.</summary>
        private List<string[]> ShownTable()
        {
            var rows = new List<string[]>();
            if (Grid == null) return rows;
            var cols = Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToList();
            rows.Add(cols.Select(c => c.HeaderText).ToArray());
            foreach (DataGridViewRow r in Grid.Rows)
                if (!r.IsNewRow) rows.Add(cols.Select(c => Convert.ToString(r.Cells[c.Index].FormattedValue)).ToArray());
            return rows;
        }

        public void ExportToText(string fileName)
        {
            System.IO.File.WriteAllLines(fileName, ShownTable().Select(r => string.Join("\t", r)));
        }

        public void ExportToHtml(string fileName)
        {
            var rows = ShownTable();
            var sb = new System.Text.StringBuilder("<html><body><table border=\"1\">");
            for (int i = 0; i < rows.Count; i++)
            {
                string cell = i == 0 ? "th" : "td";
                sb.Append("<tr>").Append(string.Concat(rows[i].Select(v => "<" + cell + ">" + WebUtility.HtmlEncode(v) + "</" + cell + ">"))).Append("</tr>");
            }
            sb.Append("</table></body></html>");
            System.IO.File.WriteAllText(fileName, sb.ToString());
        }

        /// <summary>The single-file web page form is written as plain HTML.</summary>
        public void ExportToMht(string fileName) { ExportToHtml(fileName); }

        /// <summary>The spreadsheet forms are written as CSV, which spreadsheet programs open.</summary>
        public void ExportToXls(string fileName) { ExportToCsv(fileName, null); }
        public void ExportToXlsx(string fileName) { ExportToCsv(fileName, null); }

        /// <summary>The document forms (no PDF/RTF writer here) are written as text.</summary>
        public void ExportToPdf(string fileName) { ExportToText(fileName); }
        public void ExportToRtf(string fileName) { ExportToText(fileName); }
    }
}
