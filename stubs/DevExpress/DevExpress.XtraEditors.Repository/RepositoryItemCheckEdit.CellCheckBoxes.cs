// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        private AppearanceObject appearance;

        /// <summary>The look of the check boxes in the cells.</summary>
        public AppearanceObject Appearance => appearance ?? (appearance = new AppearanceObject());

        /// <summary>Raised when a cell's check box is ticked or cleared.</summary>
        public event EventHandler CheckedChanged;

        public void RaiseCheckedChanged(object sender) => CheckedChanged?.Invoke(sender, EventArgs.Empty);
    }
}
