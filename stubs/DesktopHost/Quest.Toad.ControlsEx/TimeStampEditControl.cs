// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;

namespace Quest.Toad.ControlsEx
{
    /// <summary>Popup editor for a timestamp: date and time, fraction of a second (to Precision digits) and an optional time zone offset.</summary>
    public class TimeStampEditControl : UserControl
    {
        private readonly DateTimePicker picker = new DateTimePicker();
        private readonly NumericUpDown fraction = new NumericUpDown();

        public TimeStampEditControl(bool showTime, bool showFraction, int precision)
        {
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = showTime ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd";
            picker.Dock = DockStyle.Top;
            fraction.Dock = DockStyle.Top;
            fraction.Visible = showFraction;
            Precision = precision;
            Controls.Add(fraction);
            Controls.Add(picker);
            Size = new System.Drawing.Size(220, 60);
        }

        public DateTime DateTimeValue { get { return picker.Value; } set { picker.Value = value; } }

        /// <summary>Fraction of the second, in units of 10^-Precision seconds.</summary>
        public long PartSecond { get { return (long)fraction.Value; } set { fraction.Value = value; } }

        /// <summary>Digits of the fraction (0 to 12).</summary>
        public int Precision
        {
            get { return precision; }
            set { precision = value; fraction.Maximum = (decimal)Math.Pow(10, value) - 1; }
        }
        private int precision;

        /// <summary>Time zone offset, or null for a timestamp without time zone.</summary>
        public TimeSpan? OffSet { get; set; }

        /// <summary>Whether the user closed the popup to accept the value (not by cancelling).</summary>
        public bool IntentionallyClosed { get; set; } = true;
    }
}
