// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>Raised for key presses in an editor of this item.</summary>
        public event KeyEventHandler KeyDown;

        public void RaiseKeyDown(object sender, KeyEventArgs e) { if (KeyDown != null) KeyDown(sender, e); }
    }
}
