/*
 * Excel file report that exports all the step's available outputs into one file. Because of that,
 * the export dialog receives the output list, and the engine syncs tables with the settings when
 * there is more than one.
 */
using Quest.FastData;
using Quest.Toad.Processing;
using Quest.WorkflowInterface;
using System;
using System.Linq;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportExcelDim : ReportCommonFile
    {
        public ReportExcelDim(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, step, reportType, guid)
        {
        }

        public override IReport CloneReport(IStepWorkflow step)
        {
            IReport item = new ReportExcelDim(_bgProcessFactory, step, ReportType, Guid.NewGuid());
            item.CloneSettings(this, IncludedOutputsCount);
            return item;
        }
        
        /// <summary>
        /// Null when the step has no output list; otherwise a new array on each read.
        /// </summary>
        protected override FastTable[] OutputsForExport
        {
        	get { return StepWorkflow.AvailableOutputs != null ? StepWorkflow.AvailableOutputs.ToArray() : null; }
        }

        public override bool SupportsMultipleOutputs
        {
        	get { return true; }
        }
    }
}
