// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a multi-line text editor.</summary>
    public partial class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private bool wordWrap = true;
        internal event EventHandler WordWrapChanged;

        public int EditValueChangedDelay { get; set; }
        public DevExpress.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }

        public bool WordWrap
        {
            get { return wordWrap; }
            set { wordWrap = value; if (WordWrapChanged != null) WordWrapChanged(this, EventArgs.Empty); }
        }
    }
}
