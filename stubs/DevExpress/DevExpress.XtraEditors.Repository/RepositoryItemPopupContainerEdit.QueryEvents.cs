// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPopupContainerEdit
    {
        /// <summary>Asks for the text shown for the value.</summary>
        public event QueryDisplayTextEventHandler QueryDisplayText;
        /// <summary>Asks for the value when the popup closes.</summary>
        public event QueryResultValueEventHandler QueryResultValue;

        public string RaiseQueryDisplayText(object sender, object value, string text)
        {
            QueryDisplayTextEventArgs e = new QueryDisplayTextEventArgs(value, text);
            QueryDisplayText?.Invoke(sender, e);
            return e.DisplayText;
        }

        public void RaiseQueryResultValue(object sender, QueryResultValueEventArgs e) { QueryResultValue?.Invoke(sender, e); }
    }
}
