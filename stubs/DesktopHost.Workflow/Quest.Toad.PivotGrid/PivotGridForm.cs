// Stand-in for the desktop host's pivot grid document: shows the source rows in the grid and exports them.
using System;
using System.Data;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.ImportExport;

namespace Quest.Toad.PivotGrid
{
    public partial class PivotGridForm : DocumentForm, IPivotGridForm
    {
        private FastTable source;
        private System.Windows.Forms.WebBrowser preview;

        public PivotGridForm() : this(false) { }

        public PivotGridForm(bool forWorkflow)
        {
            ForWorkflow = forWorkflow;
            ToadPivotGrid = new ToadPivotGrid { Dock = DockStyle.Fill };
            Controls.Add(ToadPivotGrid);
            Text = "Pivot Grid";
        }

        public bool ForWorkflow { get; private set; }
        public ToadPivotGrid ToadPivotGrid { get; private set; }
        public DevExpress.XtraPivotGrid.PivotGridControl PivotGrid { get { return ToadPivotGrid; } }

        public bool PreviewMode { get { return preview != null && preview.Visible; } }
        public object DataSource { get { return ToadPivotGrid.DataSource; } }
        IConnection IPivotGridForm.Connection { get { return Connection; } set { Connection = value as Connection; } }
        public int ColumnCount { get { return source == null ? 0 : source.Columns.Count; } }
        public int RowCount { get { return source == null ? 0 : source.Rows.Count; } }
        public override FastTable Data { get { return source; } }

        public event EventHandler DataChanged;

        public bool UpdatePivotTable(FastTable table)
        {
            if (table == null || !RaiseBeforeEngineExecute())
                return false;
            source = table;
            ToadPivotGrid.DataSource = table.ToDataTable();
            DataChanged?.Invoke(this, EventArgs.Empty);
            AfterEngineCompleted?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public void ShowPreview(string htmlPath)
        {
            if (preview == null)
            {
                preview = new System.Windows.Forms.WebBrowser { Dock = DockStyle.Fill };
                Controls.Add(preview);
            }
            preview.Visible = true;
            preview.BringToFront();
            if (File.Exists(htmlPath))
                preview.Url = new Uri(htmlPath);
        }

        public void HidePreview()
        {
            if (preview != null)
                preview.Visible = false;
        }

        public void PrepareUIForWorkbook()
        {
            ForWorkflow = true;
        }

        public void ExportDirect(PivotGridExportEnum format, string fileName)
        {
            // An empty grid's HTML preview is an empty page (a new workbook step saves one before its first run).
            if (source == null && format != PivotGridExportEnum.Html)
                throw new InvalidOperationException("The pivot grid has no data.");
            switch (format)
            {
                case PivotGridExportEnum.Html:
                    File.WriteAllText(fileName, source == null ? "<html><body></body></html>" : ToHtml(source));
                    break;
                case PivotGridExportEnum.Pdf:
                    ToPdf(source, fileName);
                    break;
                default:
                    ExportOptions options = new ExportOptions
                    {
                        Format = format == PivotGridExportEnum.Csv ? ExportFormat.Csv : ExportFormat.Excel,
                        FileDirectory = Path.GetDirectoryName(fileName),
                        FileName = Path.GetFileNameWithoutExtension(fileName),
                        FileExtension = Path.GetExtension(fileName).TrimStart('.'),
                        Overwrite = true
                    };
                    ExportEngine engine = new ExportEngine(options.ToXml(), new[] { source });
                    engine.BeginExportNotInThread(EntryPointType.Application);
                    if (engine.HadError)
                        throw engine.ExportException;
                    break;
            }
        }

        private static string ToHtml(FastTable table)
        {
            StringBuilder sb = new StringBuilder("<html><body><table border=\"1\"><tr>");
            foreach (FastColumn c in table.Columns)
                sb.Append("<th>").Append(SecurityElement.Escape(c.ColumnName)).Append("</th>");
            sb.Append("</tr>");
            foreach (FastRow row in table.Rows)
            {
                sb.Append("<tr>");
                foreach (object v in row.ItemArray)
                    sb.Append("<td>").Append(SecurityElement.Escape(Convert.ToString(v) ?? string.Empty)).Append("</td>");
                sb.Append("</tr>");
            }
            return sb.Append("</table></body></html>").ToString();
        }

        private static void ToPdf(FastTable table, string fileName)
        {
            XtraReport report = new XtraReport { DataSource = table };
            PageHeaderBand header = new PageHeaderBand();
            DetailBand detail = new DetailBand();
            report.Bands.AddRange(new Band[] { header, detail });
            int width = (report.PageWidth - report.Margins.Left - report.Margins.Right) / Math.Max(1, table.Columns.Count);
            XRTable headerTable = new XRTable();
            XRTableRow headerRow = new XRTableRow();
            headerTable.Rows.Add(headerRow);
            XRTable detailTable = new XRTable();
            XRTableRow detailRow = new XRTableRow();
            detailTable.Rows.Add(detailRow);
            foreach (FastColumn c in table.Columns)
            {
                headerRow.Cells.Add(new XRTableCell { Text = c.ColumnName, Width = width });
                XRTableCell cell = new XRTableCell { Width = width };
                cell.DataBindings.Add("Text", null, c.ColumnName);
                detailRow.Cells.Add(cell);
            }
            header.Controls.Add(headerTable);
            detail.Controls.Add(detailTable);
            report.ExportToPdf(fileName);
        }
    }
}
