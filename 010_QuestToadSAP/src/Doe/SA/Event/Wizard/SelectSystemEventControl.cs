/*
 * Wizard page for choosing which system event fires the event and, optionally, the trigger
 * conditions that restrict it. The constructor fills a fixed combo list after the designer
 * controls exist. SystemEvent returns the selected entry's value code rather than its caption. A
 * checkbox switches the add and delete actions of the nested conditions control on or off.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{   
    public partial class SelectSystemEventControl : Doe.Base.Controls.BaseWizardPageInnerControl
    {
        public SelectSystemEventControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because cbeSysEvents is created there.
            Init();
        }

        public string SystemEvent
        {
            // A SelectedIndex below zero, such as -1 for no selection, falls back to item 0. For
            // example, choosing "Deadlock occurred" yields "Deadlock", not the caption.
            get { return ((ComboItemEntry)this.cbeSysEvents.Properties.Items[this.cbeSysEvents.SelectedIndex < 0 ? 0 : this.cbeSysEvents.SelectedIndex]).Val; }
        }

        public bool IsCondition
        {
            get { return ceConditions.Checked; }
        }

        /// <summary>
        /// Read from the nested control whether or not the checkbox is ticked; IsCondition tells
        /// whether it applies.
        /// </summary>
        public string Condition
        {
            get { return triggerConditionsControl.Condtion; }
        }

        private void Init()
        {
            InitSystemEventsCombo();
        }

        private void InitSystemEventsCombo()
        {
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Backup completed", "BackupEnd"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Connect failed", "ConnectFailed"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Connection to mirror or arbiter server lost", "MirrorServerDisconnect"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Database disk space checked", "DBDiskSpace"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Database file extended", "GrowDB"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Database started", "DatabaseStart"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Deadlock occurred", "Deadlock"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Global autoincrement near end of range", "GlobalAutoincrement"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Mirror database startup", "MirrorFailover"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("RAISERROR issued", "RAISERROR"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Server idle", "ServerIdle"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Temporary file disk space checked", "TempDiskSpace"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Temporary file extended", "GrowTemp"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Transation log disk space checked", "LogDiskSpace"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("Transaction log extended", "GrowLog"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("User connected", "Connect"));
            this.cbeSysEvents.Properties.Items.Add(new ComboItemEntry("User disconnected", "Disconnect"));
            // Preselects the first entry, so an untouched page reports "BackupEnd".
            this.cbeSysEvents.SelectedIndex = 0;
        }

        private void ceConditions_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUIStatus();
        }

        /// <summary>
        /// Add and delete follow the checkbox together. This runs only on a change, so their state
        /// at construction is whatever the conditions control starts with.
        /// </summary>
        private void UpdateUIStatus()
        {
            triggerConditionsControl.AddEnable = ceConditions.Checked;
            triggerConditionsControl.DeleteEnable = ceConditions.Checked;
        }
    }

    /// <summary>
    /// Pairs the text shown in the combo with the value code that SystemEvent returns.
    /// </summary>
    public class ComboItemEntry
    {
        string caption;
        string val;

        public ComboItemEntry(string caption, string val)
        {
            this.caption = caption;
            this.val = val;
        }

        public string Caption
        {
            get { return caption; }
        }

        public string Val
        {
            get { return val; }
        }

        /// <summary>
        /// The combo shows each item through ToString, so users see the caption while the value
        /// stays hidden.
        /// </summary>
        public override string ToString()
        {
            return caption;
        }
    }
}
