// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>A toolbar item holding an editor.</summary>
    public partial class BarEditItem : BarItem
    {
        private object _value;
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }
        public bool AutoFillWidth { get; set; }
        public event EventHandler EditValueChanged;
        public event ItemCancelEventHandler ShowingEditor;
        /// <summary>The editor's value; EditValueChanged is raised when it changes.</summary>
        public object EditValue { get { return _value; } set { if (Equals(_value, value)) return; _value = value; EditValueChanged?.Invoke(this, EventArgs.Empty); } }
    }
}
