// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A date (and time) editor over the WinForms date picker; EditValue is the date.</summary>
    public partial class DateEdit : DateTimePicker
    {
        public DateEdit()
        {
            Format = DateTimePickerFormat.Custom;
            ValueChanged += (s, e) => EditValueChanged?.Invoke(this, EventArgs.Empty);
            CloseUp += (s, e) => Closed?.Invoke(this, new ClosedEventArgs(PopupCloseMode.Normal));
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();
        public DateTime DateTime { get { return Value; } set { Value = value; } }
        public object EditValue { get { return Value; } set { if (value is DateTime) Value = (DateTime)value; } }

        public event EventHandler EditValueChanged;
        public event ClosedEventHandler Closed;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowFormat(Properties.DisplayFormat.FormatString);
        }

        // Focused, the date is typed in the edit mask's format (its parts numbers), else it shows in the display format.
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); ShowFormat(Properties.Mask.EditMask); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); ShowFormat(Properties.DisplayFormat.FormatString); }

        private void ShowFormat(string format)
        {
            // a standard format (one letter: "D", the long date) names the culture's pattern; the picker shows patterns only
            if (!string.IsNullOrEmpty(format)) CustomFormat = format.Length == 1 ? System.Globalization.DateTimeFormatInfo.CurrentInfo.GetAllDateTimePatterns(format[0])[0] : format;
            Invalidate(); // Mono's picker doesn't repaint for a new format itself: shown stale, a click picks a part of the new one
        }

        /// <summary>Opens the calendar (F4 on the focused picker).</summary>
        public void ShowPopup()
        {
            Focus();
            SendKeys.Send("{F4}");
        }

        public void ClosePopup() { Parent?.Focus(); }
    }
}
