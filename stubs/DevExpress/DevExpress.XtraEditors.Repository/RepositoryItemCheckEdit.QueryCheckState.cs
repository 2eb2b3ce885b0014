// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        /// <summary>Asks which check state a value shows.</summary>
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;

        public System.Windows.Forms.CheckState RaiseQueryCheckStateByValue(object sender, object value, System.Windows.Forms.CheckState state)
        {
            QueryCheckStateByValueEventArgs e = new QueryCheckStateByValueEventArgs(value) { CheckState = state };
            QueryCheckStateByValue?.Invoke(sender, e);
            return e.Handled ? e.CheckState : state;
        }
    }
}
