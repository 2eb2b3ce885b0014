/*
 * Exports a workflow step's output to a PDF file at ReportPath. The Setting string is the path
 * itself, and ReportName is the file name taken from it. An export first removes the existing
 * file, then uses the pivot grid's direct PDF export when the step's module is a pivot grid form;
 * otherwise it builds a DevExpress XtraReport from the first output. That report has a page header
 * table and a detail table, each with one evenly sized cell per output column.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraReports.UI;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Gui.Module;
using Quest.Toad.ImportExport;
using Quest.Toad.Plugin;
using Quest.Toad.Processing;
using Quest.Toad.TestExecution.Util;
using Quest.Toad.Util;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportPdf : ReportCommonFile
    {
        public override string Setting
        {
            get { return ReportPath; }
            set
            {
                // The name is derived from the path, e.g. "reports/sales.pdf" gives ReportName
                // "sales.pdf".
                ReportPath = value;
                ReportName = Path.GetFileName(ReportPath);
            }
        }

        public ReportPdf(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid) :
            base(bgProcessFactory, step, reportType, guid)
        { }

        public override IReport CloneReport(IStepWorkflow step)
        {
            var report = new ReportPdf(_bgProcessFactory, step, ReportType, Guid.NewGuid());

            // step, report type, and Guid should not be cloned
            report.CloneSettings(this, IncludedOutputsCount);

            return report;
        }

        public override bool ShowSettingsDialog()
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Filter = "PDF File (*.pdf)|*.pdf";
                saveFileDialog.Title = Global.GetString("File Destination");
                saveFileDialog.InitialDirectory = Global.Settings.FileOpenDirectory;

                // Cancelling the dialog or choosing an empty file name leaves ReportPath unchanged
                // and returns false.
                if (saveFileDialog.ShowDialog(Global.MainForm) == DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    ReportPath = saveFileDialog.FileName;
                    ReportName = Path.GetFileName(ReportPath);
                    return true;
                }
            }
            return false;
        }

        protected override void UpdateExportOptions()
        {
            // A path set through Setting or the dialog is kept; only an empty path gets the
            // default export folder plus ReportName and ".pdf".
            if (string.IsNullOrEmpty(ReportPath))
            {
                ReportPath = Path.Combine(ImportExportSettings.Instance.DefaultExportFolder, ReportName + ".pdf");
            }
        }

        protected override void ExportToFile()
        {
            // The existing output is removed before writing so that the new file replaces it.
            Remove();

            if (StepWorkflow.ModuleWorkflow.Module is IPivotGridForm pivotGridForm)
            {
                pivotGridForm.ExportDirect(PivotGridExportEnum.Pdf, ReportPath);
            }
            else
            {
                GeneratePdfXtraReport();
            }
        }

        /// <summary>
        /// Uses only the first output for export. DataSource must be set before
        /// InitDetailsBasedonXRTable, which casts it to FastTable to read the columns.
        /// </summary>
        protected virtual void GeneratePdfXtraReport()
        {
            var report = new XtraReport();
            report.DataSource = OutputsForExport[0];
            this.InitBands(report);
            this.InitStyles(report);
            this.InitDetailsBasedonXRTable(report);
            report.ExportToPdf(ReportPath);
        }

        /// <summary>
        /// The header and detail bands are 20 units high, matching the tables added to them; the
        /// footer is left empty but 380 units high.
        /// </summary>
        private void InitBands(XtraReport rep)
        {
            var detailBand = new DetailBand();
            var headerBand = new PageHeaderBand();
            var reportFooter = new ReportFooterBand();

            detailBand.Height = 20;
            reportFooter.Height = 380;
            headerBand.Height = 20;

            rep.Bands.AddRange(new Band[] { detailBand, headerBand, reportFooter });
        }

        /// <summary>
        /// Odd and even rows both use a white background and the header uses light gray; these
        /// style names are the ones InitDetailsBasedonXRTable assigns.
        /// </summary>
        private void InitStyles(XtraReport rep)
        {
            var styleOdd = new XRControlStyle();
            var styleEven = new XRControlStyle();
            var styleHeader = new XRControlStyle();

            styleOdd.BackColor = Color.White;
            styleOdd.StyleUsing.UseBackColor = true;
            styleOdd.StyleUsing.UseBorders = false;
            styleOdd.Name = "OddStyle";

            styleEven.BackColor = Color.White;
            styleEven.StyleUsing.UseBackColor = true;
            styleEven.StyleUsing.UseBorders = false;
            styleEven.Name = "EvenStyle";

            styleHeader.BackColor = Color.LightGray;
            styleHeader.StyleUsing.UseBackColor = true;
            styleHeader.StyleUsing.UseBorders = false;
            styleHeader.Name = "HeaderStyle";
            rep.StyleSheet.AddRange(new XRControlStyle[] { styleOdd, styleEven, styleHeader });
        }

        /// <summary>
        /// Divides the printable width evenly by integer division, e.g. a page width of 850 with
        /// margins of 100 and 100 and 5 columns gives cells 130 wide. With no columns the width
        /// stays 0 and both tables have no cells.
        /// </summary>
        private void InitDetailsBasedonXRTable(XtraReport rep)
        {
            var table = (FastTable)rep.DataSource;
            var cols = table.Columns.Count;
            int colWith = 0;

            if (cols != 0)
            {
                colWith = (rep.PageWidth - (rep.Margins.Left + rep.Margins.Right)) / cols;
            }

            var tableHeader = new XRTable();
            tableHeader.Height = 20;
            tableHeader.Width = rep.PageWidth - (rep.Margins.Left + rep.Margins.Right);
            var headerRow = new XRTableRow();
            headerRow.Width = tableHeader.Width;
            tableHeader.Rows.Add(headerRow);
            tableHeader.StyleName = "HeaderStyle";
            tableHeader.BeginInit();
            var tableDetail = new XRTable();
            tableDetail.Height = 20;
            tableDetail.Width = rep.PageWidth - (rep.Margins.Left + rep.Margins.Right);
            var detailRow = new XRTableRow();
            detailRow.Width = tableDetail.Width;
            tableDetail.Rows.Add(detailRow);
            tableDetail.EvenStyleName = "EvenStyle";
            tableDetail.OddStyleName = "OddStyle";
            tableDetail.BeginInit();

            for (int i = 0; i < cols; i++)
            {
                var headerCell = new XRTableCell();
                headerCell.Width = colWith;
                headerCell.Text = table.Columns[i].Caption;
                var cell = new XRTableCell();
                cell.Width = colWith;
                // Each detail cell is bound by the column caption, so captions must match the data
                // member names in the FastTable.
                cell.DataBindings.Add("Text", null, table.Columns[i].Caption);

                if (i == 0)
                {
                    // The first cell has no right border; every other cell draws all four sides,
                    // so its left edge forms the divider.
                    headerCell.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
                    cell.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
                }
                else
                {
                    headerCell.Borders = BorderSide.All;
                    cell.Borders = BorderSide.All;
                }

                headerRow.Cells.Add(headerCell);
                detailRow.Cells.Add(cell);
            }

            // EndInit pairs with the earlier BeginInit calls and comes only after all the cells
            // are added.
            tableHeader.EndInit();
            tableDetail.EndInit();
            rep.Bands[BandKind.PageHeader].Controls.Add(tableHeader);
            rep.Bands[BandKind.Detail].Controls.Add(tableDetail);
        }
    }
}
