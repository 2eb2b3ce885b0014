/*
 * Wizard step user control that edits a schedule's start and end dates, its repeat interval and
 * optional day restrictions, and exposes each of them as a property the wizard reads and writes.
 * The StartTime setter enables the end-date, recurrence and day panels only when the value is
 * BETWEEN. UDays and UDates turn the checked days into quoted, colon-separated lists, and the
 * TriggerDaysOfWeek and TriggerDaysOfMonth setters parse such lists back into check marks. The tab
 * page-change handler decides from chkWeek which day group is shown, and two check handlers enable
 * or disable the panels that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public partial class ScheduleCreateStep3 : BaseUserControl
    {
        /// <summary>
        /// Holds the enum's default value until the setter runs; the constructor never calls the
        /// setter, so the panels keep their designer Enabled state until it does.
        /// </summary>
        private ScheduleTimeRangeType m_startTime;

        public ScheduleCreateStep3()
        {
            InitializeComponent();
            // Shows the week group and hides the month group, which matches the designer default
            // where chkWeek is checked; the page-change handler repeats this swap each time the
            // Select Days tab opens.
            groupControlDaysOfWeek.Dock = DockStyle.Fill;
            groupControlDaysOfWeek.Visible = true;
            groupControlDaysOfMonth.Dock = DockStyle.None;
            groupControlDaysOfMonth.Visible = false;
        }

        public ScheduleTimeRangeType StartTime
        {
            get { return m_startTime; }
            set
            {
                m_startTime = value;

                // AT or any value other than BETWEEN disables all three panels;
                // chkRestrict_CheckedChanged can later re-enable plDaysSet on its own.
                bool enabled = (m_startTime == ScheduleTimeRangeType.BETWEEN);

                plEndDate.Enabled = enabled;
                plRecurrence.Enabled = enabled;
                plDaysSet.Enabled = enabled;
            }
        }

        public string StartDate
        {
            // Returns the editor's displayed text, so the format follows the DateEdit display
            // settings; the setter passes the string straight to EditValue.
            get { return deStart.Text; }
            set { deStart.EditValue = value; }
        }

        public string EndDate
        {
            // An empty string means "no end date" whenever chkNoEnd is checked, whatever deEnd
            // holds.
            get { return chkNoEnd.Checked ? string.Empty : deEnd.Text; }
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    DateTime date = DateTime.Now;
                    // When parsing fails, date becomes DateTime.MinValue, so unparsable text is
                    // handled like an open end: the no-end box is checked and deEnd is left
                    // untouched.
                    DateTime.TryParse(value, out date);
                    if ((date != DateTime.MaxValue) && (date != DateTime.MinValue))
                        EnableNoEndDate = false;
                    else
                    {
                        EnableNoEndDate = true;
                        return;
                    }
                }
                // Also reached for null or empty input, which is written to deEnd without changing
                // chkNoEnd.
                deEnd.EditValue = value;
            }
        }

        public bool EnableNoEndDate
        {
            get { return chkNoEnd.Checked; }
            // When the value changes, chkNoEnd_CheckedChanged runs and enables plSetEnd only while
            // the box is unchecked.
            set { chkNoEnd.Checked = value; }
        }

        public ScheduleRestrictType Restrict
        {
            // The getter ignores chkRestrict and reports the week or month choice from chkWeek
            // alone. The setter always checks chkRestrict, and through its handler that enables
            // plDaysChooses and plDaysSet.
            get { return chkWeek.Checked ? ScheduleRestrictType.Days_Of_Week : ScheduleRestrictType.Days_Of_Month; }
            set
            {
                chkRestrict.Checked = true;
                chkWeek.Checked = value == ScheduleRestrictType.Days_Of_Week;
                chkMonth.Checked = !chkWeek.Checked;
            }
        }

        public int TriggerEveryInreval
        {
            // Convert.ToInt32 rounds a fractional decimal to the nearest even integer, so 2.5
            // becomes 2.
            get { return System.Convert.ToInt32(spinEditEveryInterval.Value); }
            set { spinEditEveryInterval.Value = (decimal)value; }
        }

        public string TriggerEveryIntervalUnit
        {
            get { return comboBoxEditEveryIntervalUnit.Text; }
            set { comboBoxEditEveryIntervalUnit.Text = value; }
        }

        public string TriggerDaysOfWeek
        {
            get { return UDays(); }
            set
            {
                // Matching is a case-insensitive substring search, so "MONDAY:friday" checks
                // Monday and Friday. Boxes are only ever checked, never cleared, so days that were
                // already checked stay checked.
                if (string.IsNullOrEmpty(value) == false)
                {
                    Restrict = ScheduleRestrictType.Days_Of_Week;
                    if (value.ToLower().IndexOf("sunday") >= 0)
                        checkEditSunday.Checked = true;
                    if (value.ToLower().IndexOf("monday") >= 0)
                        checkEditMonday.Checked = true;
                    if (value.ToLower().IndexOf("tuesday") >= 0)
                        checkEditTuesday.Checked = true;
                    if (value.ToLower().IndexOf("wednesday") >= 0)
                        checkEditWednesday.Checked = true;
                    if (value.ToLower().IndexOf("thursday") >= 0)
                        checkEditThursday.Checked = true;
                    if (value.ToLower().IndexOf("friday") >= 0)
                        checkEditFriday.Checked = true;
                    if (value.ToLower().IndexOf("saturday") >= 0)
                        checkEditSaturday.Checked = true;
                    // If no day name matched, chkWeek ends up unchecked even though Restrict had
                    // just checked it.
                    chkWeek.Checked = checkEditMonday.Checked || checkEditSaturday.Checked || checkEditSunday.Checked || checkEditThursday.Checked ||
                                      checkEditTuesday.Checked || checkEditWednesday.Checked || checkEditFriday.Checked;
                }
            }
        }

        private string UDays()
        {
            // With an AT start and the week option not chosen, no list is produced; in every other
            // case the boxes are read even when the restriction is off.
            if ((StartTime == ScheduleTimeRangeType.AT) && (chkWeek.Checked == false))
                return string.Empty;

            string days = string.Empty;

            days += checkEditSunday.Checked ? "Sunday:" : string.Empty;
            days += checkEditMonday.Checked ? "Monday:" : string.Empty;
            days += checkEditTuesday.Checked ? "Tuesday:" : string.Empty;
            days += checkEditWednesday.Checked ? "Wednesday:" : string.Empty;
            days += checkEditThursday.Checked ? "Thursday:" : string.Empty;
            days += checkEditFriday.Checked ? "Friday:" : string.Empty;
            days += checkEditSaturday.Checked ? "Saturday:" : string.Empty;
            // When no day is checked, days is still empty and an empty string is returned. If
            // Sunday and Wednesday are checked, "Sunday:Wednesday:" is trimmed to
            // "Sunday:Wednesday" and returned as "'Sunday:Wednesday'".
            if (days.EndsWith(":") == false) return string.Empty;
            if (days.EndsWith(":")) days = days.Substring(0, days.LastIndexOf(":"));
            return "'" + days + "'";
        }
        
        public string TriggerDaysOfMonth
        {
            get { return UDates(); }
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    Restrict = ScheduleRestrictType.Days_Of_Month;
                    List<string> days = new List<string>();
                    // For example, "0:15:31" checks the last-day box, 15 and 31. An entry that
                    // names no control, such as "32", finds nothing and is skipped.
                    days.AddRange(value.Split(':'));

                    foreach(var day in days)
                    {
                        Control[] ctls;
                        // Token 0 maps to the last-day box, the same code UDates writes for it.
                        if (day == "0")
                            ctls = groupControlDaysOfMonth.Controls.Find("checkEditLastDay", true);
                        else
                            ctls = groupControlDaysOfMonth.Controls.Find("checkEdit" + day, true);
                        if ((ctls != null) && (ctls.Length > 0))
                            (ctls[0] as CheckEdit).Checked = true;
                    }
                }
            }
        }

        private string UDates()
        {
            if ((StartTime == ScheduleTimeRangeType.AT) && (chkMonth.Checked == false))
                return string.Empty;

            string day = string.Empty;

            // The last-day box is written as 0 and placed first in the list.
            day += checkEditLastDay.Checked ? "0:" : string.Empty;
            day += checkEdit1.Checked ? "1:" : string.Empty;
            day += checkEdit2.Checked ? "2:" : string.Empty;
            day += checkEdit3.Checked ? "3:" : string.Empty;
            day += checkEdit4.Checked ? "4:" : string.Empty;
            day += checkEdit5.Checked ? "5:" : string.Empty;
            day += checkEdit6.Checked ? "6:" : string.Empty;
            day += checkEdit7.Checked ? "7:" : string.Empty;
            day += checkEdit8.Checked ? "8:" : string.Empty;
            day += checkEdit9.Checked ? "9:" : string.Empty;
            day += checkEdit10.Checked ? "10:" : string.Empty;

            day += checkEdit11.Checked ? "11:" : string.Empty;
            day += checkEdit12.Checked ? "12:" : string.Empty;
            day += checkEdit13.Checked ? "13:" : string.Empty;
            day += checkEdit14.Checked ? "14:" : string.Empty;
            day += checkEdit15.Checked ? "15:" : string.Empty;
            day += checkEdit16.Checked ? "16:" : string.Empty;
            day += checkEdit17.Checked ? "17:" : string.Empty;
            day += checkEdit18.Checked ? "18:" : string.Empty;
            day += checkEdit19.Checked ? "19:" : string.Empty;
            day += checkEdit20.Checked ? "20:" : string.Empty;

            day += checkEdit21.Checked ? "21:" : string.Empty;
            day += checkEdit22.Checked ? "22:" : string.Empty;
            day += checkEdit23.Checked ? "23:" : string.Empty;
            day += checkEdit24.Checked ? "24:" : string.Empty;
            day += checkEdit25.Checked ? "25:" : string.Empty;
            day += checkEdit26.Checked ? "26:" : string.Empty;
            day += checkEdit27.Checked ? "27:" : string.Empty;
            day += checkEdit28.Checked ? "28:" : string.Empty;
            day += checkEdit29.Checked ? "29:" : string.Empty;
            day += checkEdit30.Checked ? "30:" : string.Empty;
            day += checkEdit31.Checked ? "31:" : string.Empty;

            // Checking the last day and the 1st gives "0:1:", which is returned as "'0:1'".
            if (day.EndsWith(":") == false) return string.Empty;
            if (day.EndsWith(":")) day = day.Substring(0, day.LastIndexOf(":"));
            return "'" + day + "'";
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Only opening the Select Days tab triggers the swap, so the visible group reflects
            // chkWeek at the moment the tab was opened.
            if (e.Page.Name == pageSelectDays.Name)
            {
                if (chkWeek.Checked)
                {
                    groupControlDaysOfWeek.Dock = DockStyle.Fill;
                    groupControlDaysOfWeek.Visible = true;
                    groupControlDaysOfMonth.Dock = DockStyle.None;
                    groupControlDaysOfMonth.Visible = false;
                }
                else
                {
                    groupControlDaysOfMonth.Dock = DockStyle.Fill;
                    groupControlDaysOfMonth.Visible = true;
                    groupControlDaysOfWeek.Dock = DockStyle.None;
                    groupControlDaysOfWeek.Visible = false;
                }
            }
        }

        private void chkNoEnd_CheckedChanged(object sender, EventArgs e)
        {
            plSetEnd.Enabled = !chkNoEnd.Checked;
        }

        private void chkRestrict_CheckedChanged(object sender, EventArgs e)
        {
            // Both the week/month choice and the day grid follow the restrict box, so this handler
            // overrides the plDaysSet state that StartTime set.
            plDaysChooses.Enabled = chkRestrict.Checked;
            plDaysSet.Enabled = chkRestrict.Checked;
        }
    }
}
