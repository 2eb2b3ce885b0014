// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a check box editor.</summary>
    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption;
        internal event EventHandler CaptionChanged;
        public string Caption { get { return _caption; } set { _caption = value; CaptionChanged?.Invoke(this, EventArgs.Empty); } }
        public object ValueChecked { get; set; }
        public DevExpress.XtraEditors.Controls.CheckStyles CheckStyle { get; set; }
        public int RadioGroupIndex { get; set; } = -1;
        public DevExpress.Utils.HorzAlignment GlyphAlignment { get; set; }
        public object ValueUnchecked { get; set; }
    }
}
