/*
 * Lets the user choose a date/time pattern from the current culture's patterns. Each pattern is
 * shown as the current time formatted with it. A checkbox switches between the fixed default
 * "yyyy-MM-dd HH:mm:ss" and a chosen pattern, and ApplyFormatting turns the list on only for a
 * chosen pattern. Picking a list entry or typing in the text box sets SelectedDateTimeFormat,
 * which updates the label and text box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.XtraEditors;
using Quest.Analytics.Model;

namespace Quest.Toad.DimensionalBrowser
{
    using ValueType = Quest.Analytics.Model.ValueType;
    public partial class DateTimeFormatUC : XtraUserControl
    {
        private string m_selectedDateTimeFormat;
        public string SelectedDateTimeFormat
        {
            get
            {
                return m_selectedDateTimeFormat;
            }
            // Also writes the text box, whose change handler writes its trimmed text back here.
            set
            {
                m_selectedDateTimeFormat = value;
                lblSelectedDateTimeFormat.Text = m_selectedDateTimeFormat;
                txtDateTimeFormat.Text = m_selectedDateTimeFormat;
            }
        }

        private bool m_applyFormatting;
        public bool ApplyFormatting
        {
            get
            {
                return m_applyFormatting;
            }
            // Enables the pattern list only when a chosen pattern is in use, and refreshes both
            // displays.
            set
            {
                m_applyFormatting = value;
                lBCtrlDateTimeFormats.Enabled = m_applyFormatting;
                lblSelectedDateTimeFormat.Text = m_selectedDateTimeFormat;
                txtDateTimeFormat.Text = m_selectedDateTimeFormat;
            }
        }

        private List<string> m_dateFormats = new List<string>();

        public DateTimeFormatUC()
        {
            InitializeComponent();
        }

        private void DateTimeFormatUC_Load(object sender, EventArgs e)
        {
            // Setting the checkbox can raise its CheckedChanged handler before the list is filled
            // below.
            chkDefaultDateFormat.Checked = !m_applyFormatting;
            lBCtrlDateTimeFormats.Width = base.Width;
            AddDateFormatsInList();
        }

        /// <summary>
        /// Adds the Formats Patterns in listbox.
        /// </summary>
        private void AddDateFormatsInList()
        {
            // The list rows line up with m_dateFormats by index, so SelectedIndex maps straight
            // back to a pattern.
            m_dateFormats = ValueType.GetDateTimePatterns(CultureInfo.CurrentCulture);
            int selectedIndex = -1;
            // Without custom formatting the default pattern is forced. If it is the third pattern,
            // index 2 is selected; if it is absent, the index stays -1 and nothing is selected.
            if (!ApplyFormatting)
            {
                m_selectedDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
            }
            if (m_dateFormats.IndexOf(m_selectedDateTimeFormat) != -1)
            {
                selectedIndex = m_dateFormats.IndexOf(m_selectedDateTimeFormat);
            }
            // Selection is turned off while rows are added, so filling the list does not select an
            // entry.
            lBCtrlDateTimeFormats.SelectionMode = System.Windows.Forms.SelectionMode.None;
            lBCtrlDateTimeFormats.Items.Clear();
            foreach (string format in m_dateFormats)
            {
                // Patterns come from the current culture but are rendered with the invariant
                // culture.
                lBCtrlDateTimeFormats.Items.Add(DateTime.Now.ToString(format, CultureInfo.InvariantCulture));
            }
            lBCtrlDateTimeFormats.SelectionMode = System.Windows.Forms.SelectionMode.One;
            lBCtrlDateTimeFormats.SelectedIndex = selectedIndex;
        }

        private void lBCtrlDateTimeFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection (-1) keeps the last format rather than clearing it.
            if (lBCtrlDateTimeFormats.SelectedIndex != -1)
            {
                SelectedDateTimeFormat = m_dateFormats[lBCtrlDateTimeFormats.SelectedIndex];
            }
        }

        private void chkDefaultDateFormat_CheckedChanged(object sender, EventArgs e)
        {
            int selectedIndex = -1;
            // When checked, the default pattern's row is selected if present; otherwise, including
            // when unchecked, the first row is selected. That selection updates
            // SelectedDateTimeFormat through the list handler.
            if (chkDefaultDateFormat.Checked && m_dateFormats.IndexOf("yyyy-MM-dd HH:mm:ss") != -1)
            {
                selectedIndex = m_dateFormats.IndexOf("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                selectedIndex = 0;
            }
            lBCtrlDateTimeFormats.SelectedIndex = selectedIndex;
            ApplyFormatting = !chkDefaultDateFormat.Checked;
        }

        private void txtDateTimeFormat_EditValueChanged(object sender, EventArgs e)
        {
            SelectedDateTimeFormat = txtDateTimeFormat.Text.Trim();
        }
    }
}
