// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A link (a WinForms LinkLabel); clicking raises OpenLink.</summary>
    public partial class HyperLinkEdit : LinkLabel
    {
        public HyperLinkEdit() { Properties = new RepositoryItemTextEdit(); }
        public RepositoryItemTextEdit Properties { get; private set; }
        public event OpenLinkEventHandler OpenLink;
        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }
        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            OpenLink?.Invoke(this, new OpenLinkEventArgs(Text));
        }
    }
}
