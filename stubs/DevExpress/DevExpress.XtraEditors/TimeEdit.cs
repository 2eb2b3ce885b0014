// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A time-of-day editor over the WinForms date picker (time format, up-down); Time is the value.</summary>
    public class TimeEdit : DateTimePicker
    {
        public TimeEdit()
        {
            Format = DateTimePickerFormat.Time;
            ShowUpDown = true;
            ValueChanged += (s, e) => EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public RepositoryItemTimeEdit Properties { get; } = new RepositoryItemTimeEdit();
        public IStyleController StyleController { get; set; }
        public DateTime Time { get { return Value; } set { Value = value < MinDate ? MinDate : value; } }
        public object EditValue { get { return Value; } set { if (value is DateTime) Time = (DateTime)value; } }
        public event EventHandler EditValueChanged;

        // A time typed in order after the box is clicked or entered fills hour, minute and second in turn (two digits
        // each, ':' moves on), as the masked time box takes it; after an arrow key digits go to the selected part.
        string typed;
        protected override void OnGotFocus(EventArgs e) { typed = ""; base.OnGotFocus(e); }
        protected override void OnMouseDown(MouseEventArgs e) { typed = ""; base.OnMouseDown(e); }
        protected override void OnKeyDown(KeyEventArgs e) { if (e.KeyCode >= Keys.Left && e.KeyCode <= Keys.Down) typed = null; base.OnKeyDown(e); }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (typed == null || (e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != ':') { base.OnKeyPress(e); return; }
            e.Handled = true;
            int[] hms = new int[3]; int part = 0, digits = 0;
            foreach (char c in typed + e.KeyChar)
            {
                if (c == ':' ? digits > 0 : digits == 2) { part++; digits = 0; }
                if (part > 2) return;
                if (c != ':') { hms[part] = hms[part] * 10 + c - '0'; digits++; }
            }
            if (hms[0] > 23 || hms[1] > 59 || hms[2] > 59) return;
            typed += e.KeyChar;
            Time = Value.Date + new TimeSpan(hms[0], hms[1], hms[2]);
        }
    }
}
