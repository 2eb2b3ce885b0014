/*
 * Excel report built from the pivot grid of the step's module rather than from a table output,
 * using PivotGridExport with the stored export options XML.
 */
using Quest.Toad.Exceptions;
using Quest.Toad.PivotGrid;
using Quest.Toad.PivotGrid.Setting;
using Quest.Toad.Processing;
using Quest.WorkflowInterface;
using System;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportPivotExcel : ReportCommonFile
    {
        public ReportPivotExcel(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, step, reportType, guid)
        {
        }
        public override IReport CloneReport(IStepWorkflow step)
        {
            IReport item = new ReportPivotExcel(_bgProcessFactory, step, ReportType, Guid.NewGuid());
            item.CloneSettings(this, IncludedOutputsCount);
            return item;
        }

        /// <summary>
        /// Replaces the table export but still runs under the shared lock and completion handling
        /// of HandledExportToFile. It takes the grid and its grand-total captions from the module
        /// form and exports to Excel with a waiting indicator. A failed export throws the first
        /// error message, or a generic one if there is none. A successful export that still has
        /// messages sends them, one per line, as a single warning notification. ReportPath becomes
        /// the export result read as a string, so a result of any other type gives null.
        /// </summary>
        protected override void ExportToFile()
        {
            var pivotGridForm = StepWorkflow.ModuleWorkflow.Module as PivotGridForm;
            var pivotGrid = pivotGridForm.PivotGrid;
            var startConfig = new GrandTotalSettings() { ColumnCaption = pivotGridForm.ToadPivotGrid.GrandTotalColumnName, RowCaption = pivotGridForm.ToadPivotGrid.GrandTotalRowName };
            var pivotExport = new PivotGridExport(pivotGrid, startConfig, showWaiting: true);
            pivotExport.ExportOptionsXml = Setting;
            pivotExport.Export(Toad.Gui.Module.PivotGridExportEnum.Excel);
            if (!pivotExport.SuccessfulyExported)
            {
                throw new BaseException(pivotExport.ErrorMessages.Count > 0 ? pivotExport.ErrorMessages[0] : "Error during exporting to Excel pivot.");
            }
            else
            {
                if(pivotExport.ErrorMessages.Count > 0)
                {
                    var sb = string.Empty;
                    foreach(var error in pivotExport.ErrorMessages)
                    {
                        sb += error + "\r\n";
                    }
                    SendNotification(new WorkflowNotification(sb, "Export pivot warning(s)"), null);
                }
            }
            ReportPath = (pivotExport.ExportResult as string); //get last saved file            
        }
    }
}
