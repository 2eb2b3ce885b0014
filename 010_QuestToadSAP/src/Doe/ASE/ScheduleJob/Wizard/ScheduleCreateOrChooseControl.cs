/*
 * Offers two radio buttons, create or choose, with a combo box that is enabled only while choose
 * is selected. Both buttons share one handler, which keeps the combo's enabled state in step and
 * raises SelectedIndexChanged so the wizard can react to the switch. SelectSchedule reads and
 * writes the combo text whatever the choice.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    /// <summary>
    /// Wizard page choosing between creating a new schedule and using an existing one by name.
    /// </summary>
    public class ScheduleCreateOrChooseControl : BaseUserControl
    {
        public delegate void SelectedIndexChangedEventHandler(object sender, EventArgs e);
        public event SelectedIndexChangedEventHandler SelectedIndexChanged;

        private RadioButton rbCreate;
        private RadioButton rbChoose;
        private ComboBoxEdit cbSchedule;

        public ScheduleCreateOrChooseControl()
        {
            // Create starts checked and the combo starts disabled, the same state the handler
            // would set.
            rbCreate = new RadioButton { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Create a new schedule"), Checked = true };
            rbChoose = new RadioButton { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Use an existing schedule") };
            cbSchedule = new ComboBoxEdit { Dock = DockStyle.Top, Enabled = false };
            rbCreate.CheckedChanged += OnChoiceChanged;
            rbChoose.CheckedChanged += OnChoiceChanged;
            Controls.Add(cbSchedule);
            Controls.Add(rbChoose);
            Controls.Add(rbCreate);
        }

        private void OnChoiceChanged(object sender, EventArgs e)
        {
            // A switch fires CheckedChanged on both buttons, the one being cleared and the one
            // being set; returning on the cleared one makes SelectedIndexChanged fire once per
            // switch.
            if (!((RadioButton)sender).Checked) return;
            cbSchedule.Enabled = rbChoose.Checked;
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
        }

        public ITrl Trl { get; set; }
        public IConnection Connection { get; set; }
        public bool IsCreateSchedule { get { return rbCreate.Checked; } }
        /// <summary>The name of the existing schedule chosen.</summary>
        public string SelectSchedule { get { return cbSchedule.Text; } set { cbSchedule.Text = value; } }
    }
}
