// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public DevExpress.Utils.DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public event EventHandler SelectedValueChanged;
        /// <summary>Raised when another item is chosen.</summary>
        public event EventHandler SelectedIndexChanged;
        /// <summary>Whether the list opens as soon as typing starts.</summary>
        public bool ImmediatePopup { get; set; }
        internal void RaiseSelectedIndexChanged(object sender, EventArgs e) { SelectedIndexChanged?.Invoke(sender, e); }
        internal void RaiseSelectedValueChanged(object sender, EventArgs e) { SelectedValueChanged?.Invoke(sender, e); }
    }
}
