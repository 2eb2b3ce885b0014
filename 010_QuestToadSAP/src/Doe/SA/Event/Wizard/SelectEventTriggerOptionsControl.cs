/*
 * Wizard page that asks how an event is triggered. It turns the selected radio-group index into
 * boolean properties. It also re-raises the group's selection change through its own event, so the
 * hosting wizard can react.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    public partial class SelectEventTriggerOptionsControl : Doe.Base.Controls.BaseWizardPageInnerControl
    {
        public event OptionsSelectedIndexChangedEventHandler OptionsSelectedIndexChanged;
        public delegate void OptionsSelectedIndexChangedEventHandler(object sender, EventArgs e);       

        public SelectEventTriggerOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index 0 is the MANUALLY item, whose caption says the event fires on a TRIGGER EVENT
        /// statement.
        /// </summary>
        public bool IsStatementTrigger
        {
            get { return rgEventTrigger.SelectedIndex == 0; }
        }

        public bool IsTimeTrigger
        {
            get { return rgEventTrigger.SelectedIndex == 1; }
        }

        public bool IsSystemEventTrigger
        {
            get { return rgEventTrigger.SelectedIndex == 2; }
        }

        /// <summary>
        /// Passes the radio group's sender and args on unchanged; the null check skips the call
        /// when no handler is attached.
        /// </summary>
        private void rgEventTrigger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (OptionsSelectedIndexChanged != null)
                OptionsSelectedIndexChanged(sender, e);
        }
    }
}
