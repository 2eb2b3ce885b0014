/*
 * Maps a report type to the report class that produces it. Each report gets the background process
 * factory given at construction, along with the step, type and GUID.
 */
using Quest.Toad.LocalStorage;
using Quest.Toad.Processing;
using Quest.WorkflowEngine.Reports;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine
{
    public class ReportFactory : IReportFactory
    {
        private IBackgroundProcessFactory _bgProcessFactory;

        public ReportFactory(IBackgroundProcessFactory bgProcessFactory)
        {
            _bgProcessFactory = bgProcessFactory;
        }


        /// <summary>
        /// projectName is used only for LocalStorage and ToadView reports; the other types ignore
        /// it.
        /// </summary>
        public IReport GetReport(IStepWorkflow step, ReportTypeEnum reportType, string projectName, System.Guid guid)
        {
            switch (reportType)
            {
                case ReportTypeEnum.Pivot:
                    return new ReportPivotExcel(_bgProcessFactory, step, reportType, guid);
                case ReportTypeEnum.ExcelDimensions:
                    return new ReportExcelDim(_bgProcessFactory, step, reportType, guid);
                case ReportTypeEnum.Excel:
                    return new ReportExcel(_bgProcessFactory, step, reportType, guid);
                case ReportTypeEnum.Csv:
                    return new ReportCsv(_bgProcessFactory, step, reportType, guid);
                case ReportTypeEnum.Pdf:
                    return new ReportPdf(_bgProcessFactory, step, reportType, guid);
                case ReportTypeEnum.Word:
                    // Word is a known type with no implementation, so it fails with
                    // NotSupportedException carrying the type name.
                    throw new System.NotSupportedException(reportType.ToString());
                case ReportTypeEnum.LocalStorage:
                    // The LocalStorage, RallerexKnowledge and ToadView cases each get a new
                    // wrapper instance per report.
                    return new ReportLs(_bgProcessFactory, step, reportType, projectName, guid, new LocalStorageWrapper());
                case ReportTypeEnum.RallerexKnowledge:
                    return new ReportRallerex(_bgProcessFactory, step, reportType, guid, new ToadRallerexWrapper());
                case ReportTypeEnum.ToadView:
                    return new ReportToadView(_bgProcessFactory, step, reportType, projectName, guid, new ToadViewWrapper());
                default:
                    // Any value without a case, such as an integer cast to the enum, raises
                    // ArgumentOutOfRangeException whose parameter name is the value's text.
                    throw new System.ArgumentOutOfRangeException(reportType.ToString(), reportType, null);
            }
        }
    }
}
