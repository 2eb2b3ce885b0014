// Stand-in for DevExpress XtraReports (not served): a report's printing system, preview and print.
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
            foreach (Band band in Bands)
                foreach (XRControl control in TopDown(band.Controls))
                    foreach (string[] row in ControlRows(control))
                        yield return row;
        }

        private static IEnumerable<string[]> ControlRows(XRControl control)
        {
            XRTable table = control as XRTable;
            if (table != null)
            {
                foreach (XRTableRow row in table.Rows)
                {
                    List<string> cells = new List<string>();
                    List<XRControl> held = new List<XRControl>();
                    foreach (XRTableCell cell in row.Cells)
                    {
                        cells.Add(cell.Text);
                        held.AddRange(cell.Controls);
                    }
                    // A row whose blank cells only hold other controls gives just the rows of those.
                    if (held.Count == 0 || cells.Exists(text => !string.IsNullOrEmpty(text)))
                        yield return cells.ToArray();
                    foreach (XRControl child in held)
                        foreach (string[] childRow in ControlRows(child))
                            yield return childRow;
                }
                yield break;
            }
            if (!string.IsNullOrEmpty(control.Text))
                yield return new[] { control.Text };
            foreach (XRControl child in TopDown(control.Controls))
                foreach (string[] row in ControlRows(child))
                    yield return row;
        }

        // A band or panel prints its controls from top to bottom; controls at the same top keep their order.
        private static IEnumerable<XRControl> TopDown(XRControlCollection controls)
        {
            return controls.OrderBy(control => control.Top);
        }
            public string Version { get; set; }
    }
}
