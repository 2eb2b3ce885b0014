/*
 * CSV file report. Its default options enable CSV export and overwriting, and it clones into
 * another step under a new GUID.
 */
using Quest.Toad.ImportExport;
using Quest.Toad.Processing;
using Quest.WorkflowInterface;
using System;
using System.Windows.Forms;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportCsv : ReportCommonFile
    {
        public ReportCsv(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, step, reportType, guid)
        {
        }
        
        /// <summary>
        /// Copies name, path and settings into a new report for the given step through
        /// CloneSettings.
        /// </summary>
        public override IReport CloneReport(IStepWorkflow step)
        {
            IReport item = new ReportCsv(_bgProcessFactory, step, ReportType, Guid.NewGuid());
            item.CloneSettings(this, IncludedOutputsCount);
            return item;
        }

        /// <summary>
        /// Unlike the base version it passes no outputs. It sets the file name, CSV export and
        /// overwrite before reading the dialog's XML, without showing the dialog.
        /// </summary>
        protected override void UpdateExportOptions()
        {
            using (var exportDialog = new AdvancedExportDialog(null, Setting))
            {
                exportDialog.EnableSimpleExport = false;
                exportDialog.DisableStartExporting = true;                
                exportDialog.FileName = GetReportFileName();
                exportDialog.EnableCSVExport = true;
                exportDialog.Overwrite = true;

                Setting = exportDialog.ExportOptionsXml;
            }
        }
    }
}
