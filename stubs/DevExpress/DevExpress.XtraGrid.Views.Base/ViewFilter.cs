// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Data.Filtering;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A filter of a view: its criteria and the criteria text.</summary>
    public class ViewFilter
    {
        public ViewFilter(ColumnView view, CriteriaOperator criteria)
        {
            View = view;
            Criteria = criteria;
        }

        public ColumnView View { get; private set; }
        public CriteriaOperator Criteria { get; private set; }
        public string Expression { get { return ReferenceEquals(Criteria, null) ? string.Empty : Criteria.Text; } }
    }
}
