/*
 * Abstract base for reports backed by a table. It compares the columns a subclass expects with the
 * columns of the current report table, and opens the report or a viewer tab when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.WorkflowInterface;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Trl.TrlData;
using Quest.Toad.SqlParser;
using Quest.FastData;

namespace Quest.WorkflowEngine.Reports
{
    public abstract class BaseReportTrl : BaseReport, IReportTrl
    {
        protected bool _openView;
 
        #region Properties

        public abstract object ReportTrl { get; }

        #endregion

        #region Constructors

        protected BaseReportTrl(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, step, reportType, guid)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// A conflict means the column counts differ or a table column is missing from the expected
        /// list; a null list or null table counts as no conflict. Example: expected {A, B} against
        /// a table with columns A and C gives true.
        /// </summary>
        public bool IsReportDataConflict()
        {
            var columns = GetListOfColumns();
            if (columns == null)
                return false;

            var table = GetReportTable();
            if (table == null)
                return false;

            if (table.Columns.Count != columns.Count)
                return true;

            foreach (FastColumn column in table.Columns)
            {
                if (!columns.Contains(column.ColumnName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the report only if _openView was set, then clears the flag so later calls do
        /// nothing until it is set again.
        /// </summary>
        protected void ShowDataView()
        {
            if (_openView)
                OpenReport();
            _openView = false;
        }

        protected void ShowTabInDov(ITrl reportTrl)
        {
            ObjectViewerForm.OpenAndShowTrl(reportTrl);
        }

        #region abstract

        protected abstract FastTable GetReportTable();

        protected abstract List<string> GetListOfColumns();

        #endregion

        #endregion
    }
}
