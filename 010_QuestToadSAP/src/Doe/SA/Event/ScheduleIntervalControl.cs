/*
 * Turns the recurrence editors into schedule text and reads catalog values back into them. One
 * check box enables a repeat amount and unit; another enables a choice between a week-day list and
 * a month-day list. UpdateUIStatus recomputes every Enabled state whenever either box or the radio
 * choice changes. The day getters build an ON clause only from the list the radio group selects,
 * while the setters clear their list and then check days from either a bit mask or a list of names
 * or numbers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Event
{
    /// <summary>
    /// The recurrence part of a schedule: repeat every n units, and/or run on chosen days of the
    /// week or of the month. The days come back as the complete ON clause the schedule script
    /// takes; the catalog's bit masks (SYSSCHEDULE days_of_week, days_of_month) are read in.
    /// </summary>
    public class ScheduleIntervalControl : BaseUserControlWithTrl
    {
        /// <summary>
        /// Index i is both the list position and the mask bit, so Sunday is bit 0 and Saturday bit
        /// 6.
        /// </summary>
        private static readonly string[] WeekDays = { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

        private readonly CheckEdit checkEdit_every;
        private readonly SpinEdit spinEdit_every;
        private readonly ComboBoxEdit comboBoxEdit_unit;
        private readonly CheckEdit checkEdit_days;
        private readonly RadioGroup radioGroup_days;
        private readonly CheckedListBox checkedListBox_week;
        private readonly CheckedListBox checkedListBox_month;

        public ScheduleIntervalControl()
        {
            this.checkEdit_every = new CheckEdit { Dock = DockStyle.Top, Text = Global.GetString("Repeat every") };
            this.spinEdit_every = new SpinEdit { Dock = DockStyle.Top, Minimum = 1, Maximum = 10000, Value = 1 };
            this.comboBoxEdit_unit = new ComboBoxEdit { Dock = DockStyle.Top };
            this.comboBoxEdit_unit.Properties.Items.AddRange(new object[] { "HOURS", "MINUTES", "SECONDS" });
            this.comboBoxEdit_unit.Text = "HOURS";
            this.checkEdit_days = new CheckEdit { Dock = DockStyle.Top, Text = Global.GetString("On the following days") };
            this.radioGroup_days = new RadioGroup { Dock = DockStyle.Top, Height = 48 };
            this.radioGroup_days.Properties.Items.Add(new RadioGroupItem(0, Global.GetString("Days of the week")));
            this.radioGroup_days.Properties.Items.Add(new RadioGroupItem(1, Global.GetString("Days of the month")));
            this.checkedListBox_week = new CheckedListBox { Dock = DockStyle.Top, CheckOnClick = true, Height = 110 };
            this.checkedListBox_week.Items.AddRange(WeekDays);
            this.checkedListBox_month = new CheckedListBox { Dock = DockStyle.Top, CheckOnClick = true, Height = 110, MultiColumn = true };
            // Items 0 to 30 are days 1 to 31 and item 31 is the last day, the layout both
            // TriggerDaysOfMonth accessors rely on.
            for (int day = 1; day <= 31; day++) this.checkedListBox_month.Items.Add(day.ToString());
            this.checkedListBox_month.Items.Add(Global.GetString("Last day of the month"));
            this.checkEdit_every.CheckedChanged += (s, e) => this.UpdateUIStatus();
            this.checkEdit_days.CheckedChanged += (s, e) => this.UpdateUIStatus();
            this.radioGroup_days.SelectedIndexChanged += (s, e) => this.UpdateUIStatus();
            this.Controls.Add(this.checkedListBox_month);
            this.Controls.Add(this.checkedListBox_week);
            this.Controls.Add(this.radioGroup_days);
            this.Controls.Add(this.checkEdit_days);
            this.Controls.Add(this.comboBoxEdit_unit);
            this.Controls.Add(this.spinEdit_every);
            this.Controls.Add(this.checkEdit_every);
            // Picks week days as the initial choice, then sets the Enabled states directly so they
            // are right even if no change event fires.
            this.radioGroup_days.SelectedIndex = 0;
            this.UpdateUIStatus();
        }

        private void UpdateUIStatus()
        {
            this.spinEdit_every.Enabled = this.checkEdit_every.Checked;
            this.comboBoxEdit_unit.Enabled = this.checkEdit_every.Checked;
            this.radioGroup_days.Enabled = this.checkEdit_days.Checked;
            // Each list is enabled only while the days box is checked and its own radio item is
            // selected.
            this.checkedListBox_week.Enabled = this.checkEdit_days.Checked && this.radioGroup_days.SelectedIndex == 0;
            this.checkedListBox_month.Enabled = this.checkEdit_days.Checked && this.radioGroup_days.SelectedIndex == 1;
        }

        public bool IsTriggerEveryInterval
        {
            get { return this.checkEdit_every.Checked; }
            set { this.checkEdit_every.Checked = value; }
        }

        /// <summary>The repeat amount, or -1 when the schedule does not repeat.</summary>
        public int TriggerEveryInreval
        {
            // Unchecked returns -1 whatever the spinner shows; the setter clamps to at least 1, so
            // writing -1 back sets 1 and leaves the check box alone.
            get { return this.checkEdit_every.Checked ? (int)this.spinEdit_every.Value : -1; }
            set { this.spinEdit_every.Value = Math.Max(1, value); }
        }

        public string TriggerEveryIntervalUnit
        {
            get { return this.comboBoxEdit_unit.Text; }
            // Upper-cases so a value such as hours matches the HOURS item; null or empty is
            // written unchanged.
            set { this.comboBoxEdit_unit.Text = string.IsNullOrEmpty(value) ? value : value.ToUpperInvariant(); }
        }

        public bool IsTriggerDaysOfWeekOrMonth
        {
            get { return this.checkEdit_days.Checked; }
            set { this.checkEdit_days.Checked = value; }
        }

        public RadioGroup TriggerDaysRadioGroup
        {
            get { return this.radioGroup_days; }
        }

        /// <summary>
        /// The ON clause for the checked week days, e.g. ON ('Monday','Friday'); empty unless week
        /// days are chosen. Set from the catalog bit mask (1 = Sunday ... 64 = Saturday) or a list
        /// of day names.
        /// </summary>
        public string TriggerDaysOfWeek
        {
            get
            {
                // The setter does not check the days box or choose the radio item, so callers must
                // also set IsTriggerDaysOfWeekOrMonth and TriggerDaysRadioGroup, or this stays
                // empty.
                if (!this.checkEdit_days.Checked || this.radioGroup_days.SelectedIndex != 0) return string.Empty;
                var days = new List<string>();
                // Checked items come back in list order, so checking Friday then Monday still
                // yields ON ('Monday','Friday').
                foreach (object item in this.checkedListBox_week.CheckedItems) days.Add("'" + item + "'");
                return days.Count == 0 ? string.Empty : "ON (" + string.Join(",", days.ToArray()) + ")";
            }
            set
            {
                // All days are cleared first, so an empty or null value leaves none checked.
                for (int i = 0; i < WeekDays.Length; i++) this.checkedListBox_week.SetItemChecked(i, false);
                if (string.IsNullOrEmpty(value)) return;
                int mask;
                // Any value that parses as a whole number is read as a mask: 34 is bits 1 and 5,
                // checking Monday and Friday.
                if (int.TryParse(value.Trim(), out mask))
                {
                    for (int i = 0; i < WeekDays.Length; i++) this.checkedListBox_week.SetItemChecked(i, (mask & (1 << i)) != 0);
                    return;
                }
                // Otherwise each day whose name appears anywhere in the text, ignoring case, is
                // checked, so "monday, FRIDAY" checks Monday and Friday.
                for (int i = 0; i < WeekDays.Length; i++)
                    this.checkedListBox_week.SetItemChecked(i, value.IndexOf(WeekDays[i], StringComparison.OrdinalIgnoreCase) >= 0);
            }
        }

        /// <summary>
        /// The ON clause for the checked days of the month, e.g. ON (1,15,0) where 0 is the last
        /// day; empty unless month days are chosen. Set from the catalog bit mask (bit 0 = day 1
        /// ... bit 30 = day 31, bit 31 = last day) or a list of day numbers.
        /// </summary>
        public string TriggerDaysOfMonth
        {
            get
            {
                if (!this.checkEdit_days.Checked || this.radioGroup_days.SelectedIndex != 1) return string.Empty;
                var days = new List<string>();
                for (int i = 0; i < this.checkedListBox_month.Items.Count; i++)
                {
                    // Index 31 is written as 0; e.g. days 1, 15 and the last day give ON (1,15,0).
                    if (this.checkedListBox_month.GetItemChecked(i)) days.Add(i == 31 ? "0" : (i + 1).ToString());
                }
                return days.Count == 0 ? string.Empty : "ON (" + string.Join(",", days.ToArray()) + ")";
            }
            set
            {
                for (int i = 0; i < this.checkedListBox_month.Items.Count; i++) this.checkedListBox_month.SetItemChecked(i, false);
                if (string.IsNullOrEmpty(value)) return;
                long mask;
                // Parsed as long so the last-day bit 31 fits: 2147483648 checks only the last day,
                // and 16385 (bits 0 and 14) checks days 1 and 15. A lone number such as 15 is also
                // read as a mask.
                if (long.TryParse(value.Trim(), out mask))
                {
                    for (int i = 0; i < 32; i++) this.checkedListBox_month.SetItemChecked(i, (mask & (1L << i)) != 0);
                    return;
                }
                // Text that is not one number is split on commas; 0 maps to the last-day item, 1
                // to 31 map to items 0 to 30, and other parts are skipped.
                foreach (string part in value.Split(','))
                {
                    int day;
                    if (int.TryParse(part.Trim(), out day) && day >= 0 && day <= 31) this.checkedListBox_month.SetItemChecked(day == 0 ? 31 : day - 1, true);
                }
            }
        }
    }
}
