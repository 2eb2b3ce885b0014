// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        public event ChangingEventHandler EditValueChanging;
        public bool Enabled { get; set; } = true;
        public string NullText { get; set; }

        /// <summary>Asks whether a new value may be taken (false when a handler cancels it).</summary>
        protected bool RaiseEditValueChanging(object sender, object oldValue, object newValue)
        {
            if (EditValueChanging == null) return true;
            var e = new ChangingEventArgs(oldValue, newValue);
            EditValueChanging(sender, e);
            return !e.Cancel;
        }
    }
}
