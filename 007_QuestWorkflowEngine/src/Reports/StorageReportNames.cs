/*
 * Keeps a static list of reports so that report names can be checked for uniqueness. Init must run
 * first, because until it does the list is null.
 */
using System;
using System.Collections.Generic;
using Quest.WorkflowInterface;

namespace Quest.WorkflowEngine.Reports
{
    public static class StorageReportNames
    {
        private static List<BaseReport> _reports;

        public static void Init()
        {
            _reports = new List<BaseReport>();
        }

        internal static void AddReport(BaseReport report)
        {
            _reports.Add(report);
        }

        internal static void RemoveReport(BaseReport report)
        {
            _reports.Remove(report);
        }

        /// <summary>
        /// The report itself, matched by Guid, is ignored. For an Excel-type report, a name taken
        /// by a report of any type counts as a clash; other types only clash with their own type.
        /// Names are compared case-sensitively.
        /// </summary>
        public static bool IsUniqueName(BaseReport report, string newName)
        {
            bool isExcelType = false;

            if (report.ReportType == ReportTypeEnum.Excel || report.ReportType == ReportTypeEnum.ExcelChart || report.ReportType == ReportTypeEnum.ExcelPivotTable)
            {
                isExcelType = true;
            }

            var col = _reports.FindAll(r => r.Guid != report.Guid && (r.ReportType == report.ReportType || isExcelType) && r.ReportName == newName);

            return col.Count == 0;
        }
    }
}
