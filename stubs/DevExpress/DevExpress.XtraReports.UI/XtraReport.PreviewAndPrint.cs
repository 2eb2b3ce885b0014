// Stand-in for DevExpress XtraReports (not served): a report's printing system, preview and print.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        private PrintingSystem m_printingSystem;

        public PrintingSystem PrintingSystem
        {
            get
            {
                if (m_printingSystem == null)
                    m_printingSystem = new PrintingSystem { RowsProvider = ReportRows, PdfWriter = ExportToPdf };
                return m_printingSystem;
            }
        }

        /// <summary>Lays the report out (its bands' texts) into its printing system.</summary>
        public void CreateDocument()
        {
            PrintingSystem.RowsProvider = ReportRows;
        }

        public void ShowPreview()
        {
            CreateDocument();
            PrintingSystem.PreviewFormEx.Show();
        }

        public void ShowPreviewDialog()
        {
            CreateDocument();
            using (System.Windows.Forms.Form form = PrintingSystem.PreviewFormEx)
                form.ShowDialog();
        }

        public void ShowPageSetupDialog()
        {
            using (System.Windows.Forms.PageSetupDialog dialog = new System.Windows.Forms.PageSetupDialog { PageSettings = new System.Drawing.Printing.PageSettings { Margins = Margins } })
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    Margins = dialog.PageSettings.Margins;
        }

        public void PrintDialog()
        {
            CreateDocument();
            PrintingSystem.PrintDlg();
        }

        internal IEnumerable<string[]> ReportRows()
        {
            return ReportCells().Select(row => Array.ConvertAll(row, control => control.Text));
        }

        /// <summary>The report's rows as the controls that print them (a table row's cells, or one control).</summary>
        internal IEnumerable<XRControl[]> ReportCells()
        {
            foreach (Band band in Bands)
                foreach (XRControl[] row in ContainerRows(band.Controls))
                    yield return row;
        }

        private static IEnumerable<XRControl[]> ControlRows(XRControl control)
        {
            XRTable table = control as XRTable;
            if (table != null)
            {
                foreach (XRTableRow row in table.Rows)
                {
                    List<XRControl> cells = new List<XRControl>();
                    List<XRControl> held = new List<XRControl>();
                    foreach (XRTableCell cell in row.Cells)
                    {
                        cells.Add(cell);
                        held.AddRange(cell.Controls);
                    }
                    // A row whose blank cells only hold other controls gives just the rows of those; a blank row prints nothing.
                    if (cells.Exists(cell => !string.IsNullOrEmpty(cell.Text)))
                        yield return cells.ToArray();
                    foreach (XRControl child in held)
                        foreach (XRControl[] childRow in ControlRows(child))
                            yield return childRow;
                }
                yield break;
            }
            if (!string.IsNullOrEmpty(control.Text))
                yield return new[] { control };
            foreach (XRControl[] row in ContainerRows(control.Controls))
                yield return row;
        }

        // A band or panel prints its shown controls from top to bottom, left to right; controls at the same place keep their order, and
        // plain controls placed side by side (at the same top, each further right) print as the cells of one row.
        private static IEnumerable<XRControl[]> ContainerRows(XRControlCollection controls)
        {
            List<XRControl> line = new List<XRControl>();
            foreach (XRControl control in controls.Where(control => control.Visible).OrderBy(control => control.Top).ThenBy(control => control.Left))
            {
                XRControl last = line.Count > 0 ? line[line.Count - 1] : null;
                if (last != null && IsPlain(last) && IsPlain(control) && control.Top == last.Top && control.Left > last.Left)
                {
                    line.Add(control);
                    continue;
                }
                foreach (XRControl[] row in LineRows(line))
                    yield return row;
                line.Clear();
                line.Add(control);
            }
            foreach (XRControl[] row in LineRows(line))
                yield return row;
        }

        private static IEnumerable<XRControl[]> LineRows(List<XRControl> line)
        {
            if (line.Count > 1 && line.Exists(control => !string.IsNullOrEmpty(control.Text)))
                return new[] { line.ToArray() };
            return line.Count == 1 ? ControlRows(line[0]) : Enumerable.Empty<XRControl[]>();
        }

        private static bool IsPlain(XRControl control)
        {
            return !(control is XRTable) && control.Controls.Count == 0;
        }
            public string Version { get; set; }
    }
}
