/*
 * User control holding a grant checkbox and a Yes/No radio pair. The binding constructor links the
 * checkbox to one property and the Yes radio to the same name with "_GRANTABLE" appended. Ticking
 * the checkbox enables the pair and selects No. Unticking disables both radios and clears No.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Controls;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public partial class PrivilegePropertyControl : BaseUserControl
    {
        public PrivilegePropertyControl()
        {
            InitializeComponent();
        }

        public PrivilegePropertyControl(BasePrivilegeProperties obj, string bindName)
            :this()
        {
            // The suffix is upper-case, so "REPO_READ" gives "REPO_READ_GRANTABLE".
            string bindName_Grantable = bindName + "_GRANTABLE";
            // Formatting is enabled, and the source property is written on every change rather
            // than on validation.
            this.GranteControl.DataBindings.Add("Checked", obj, bindName, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            this.YesControl.DataBindings.Add("Checked", obj, bindName_Grantable, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        public DevExpress.XtraEditors.CheckEdit GranteControl { get { return chkGrantable; } }
        public DevExpress.XtraEditors.CheckEdit YesControl { get { return rdYes; } }
        public DevExpress.XtraEditors.CheckEdit NoControl { get { return rdNo; } }

        public bool Grantable { get { return rdYes.Checked; } }
        public bool UnGrantable { get { return rdNo.Checked; } }

        private void chkGrantable_CheckedChanged(object sender, EventArgs e)
        {
            rdYes.Enabled = rdNo.Enabled = this.chkGrantable.Checked;
            // No follows the checkbox, so a freshly ticked box starts on No until Yes is chosen.
            rdNo.Checked = this.chkGrantable.Checked;
        }
    }
}
