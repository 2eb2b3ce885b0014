/*
 * Reports the wizard page's choices, whether the event is enabled and where it runs in SQL Remote,
 * by reading the check box and radio group live.
 */
using System.Windows.Forms;


namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    public partial class SpecifyOptionsControl : Quest.Toad.SAP.Doe.Base.Controls.BaseWizardPageInnerControl
    {
        public SpecifyOptionsControl()
        {
            this.InitializeComponent();
        }

        public bool IsEnable
        {
            get
            {
                return this.ceEnableEvent.Checked;
            }
        }

        /// <summary>
        /// Indexes 0, 1 and 2 follow the item order ALL, CONSOLIDATED, REMOTE, so reordering the
        /// items changes these properties' meaning.
        /// </summary>
        public bool IsAllDatabases
        {
            get
            {
                return this.rgSqlRemoteDatabases.SelectedIndex == 0;
            }
        }

        public bool IsConsolidatedDatabase
        {
            get
            {
                return this.rgSqlRemoteDatabases.SelectedIndex == 1;
            }
        }

        public bool IsRemoteDatabases
        {
            get
            {
                return this.rgSqlRemoteDatabases.SelectedIndex == 2;
            }
        }
    }
}
