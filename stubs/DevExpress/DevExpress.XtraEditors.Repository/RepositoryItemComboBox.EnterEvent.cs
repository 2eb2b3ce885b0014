// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        /// <summary>Raised when an editor of this item gets the focus.</summary>
        public event EventHandler Enter;

        public void RaiseEnter(object sender) { if (Enter != null) Enter(sender, EventArgs.Empty); }
    }
}
