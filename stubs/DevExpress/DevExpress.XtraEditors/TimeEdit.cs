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
    }
}
