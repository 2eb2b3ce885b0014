// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A check box editor (a WinForms CheckBox); Properties.Caption is its text.</summary>
    public partial class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit();
            Properties.CaptionChanged += (s, e) => Text = Properties.Caption;
            AutoSize = true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemCheckEdit Properties { get; private set; }
        public event EventHandler EditValueChanged;
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool ? (bool)value : value != null && value != DBNull.Value && Convert.ToBoolean(value); }
        }

        protected override void OnCheckedChanged(EventArgs e) { base.OnCheckedChanged(e); EditValueChanged?.Invoke(this, EventArgs.Empty); }
    }
}
