// Stand-in for DevExpress (not served): only the members the parts call.
using System.Linq;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckedComboBoxEdit
    {
        public bool AutoHeight { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;

        /// <summary>The checked items' values, comma separated.</summary>
        public object GetCheckedItems()
        {
            return string.Join(", ", Items.Where(i => i.CheckState == System.Windows.Forms.CheckState.Checked).Select(i => System.Convert.ToString(i.Value)).ToArray());
        }
    }
}
