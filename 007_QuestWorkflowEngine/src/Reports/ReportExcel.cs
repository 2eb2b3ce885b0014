/*
 * Excel file report that uses the base export of the step's selected output. Its only addition is
 * cloning into another step under a new GUID.
 */
using Quest.Toad.Processing;
using Quest.WorkflowInterface;
using System;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportExcel : ReportCommonFile
    {
        public ReportExcel(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, step, reportType, guid)
        {
        }

        public override IReport CloneReport(IStepWorkflow step)
        {
            IReport item = new ReportExcel(_bgProcessFactory, step, ReportType, Guid.NewGuid());
            item.CloneSettings(this, IncludedOutputsCount);
            return item;
        }
    }
}
