/*
 * Second page of the schedule wizard: a choice between a single start time and a begin-to-end
 * range, exposed with the times as properties. Switching the choice enables the end field only for
 * a range and raises CheckChanged once. Two labels at the bottom show the server's and the local
 * time as set by the caller.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	/// <summary>
	/// Second schedule page: run at one time, or repeatedly between a begin and an end time, with
	/// the server's and the local current time shown for reference.
	/// </summary>
	public class ScheduleCreateStep2 : BaseUserControl {
		public delegate void CheckChangedEventHandler(object sender, EventArgs e);
		public event CheckChangedEventHandler CheckChanged;

		private RadioButton rbAt;
		private RadioButton rbBetween;
		private TextEdit txtBegin;
		private TextEdit txtEnd;
		private Label lblServerTime;
		private Label lblLocalTime;
		//--
		public ScheduleCreateStep2() {
			// Checked is set before the handlers are attached, so construction raises no
			// CheckChanged.
			rbAt = new RadioButton { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("At"), Checked = true };
			rbBetween = new RadioButton { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Between") };
			txtBegin = new TextEdit { Dock = DockStyle.Top };
			txtEnd = new TextEdit { Dock = DockStyle.Top, Enabled = false };
			lblServerTime = new Label { Dock = DockStyle.Bottom };
			lblLocalTime = new Label { Dock = DockStyle.Bottom };
			rbAt.CheckedChanged += OnRangeChanged;
			rbBetween.CheckedChanged += OnRangeChanged;
			// Top-docked controls are laid out from the last one added, giving At, begin, Between,
			// end from the top. The local-time label is added last of the bottom-docked pair, so
			// it sits lowest.
			Controls.Add(txtEnd);
			Controls.Add(rbBetween);
			Controls.Add(txtBegin);
			Controls.Add(rbAt);
			Controls.Add(lblServerTime);
			Controls.Add(lblLocalTime);
		}
		//--
		private void OnRangeChanged(object sender, EventArgs e) {
			// A switch raises CheckedChanged on both buttons; ignoring the one being unchecked
			// handles each switch once.
			if (!((RadioButton)sender).Checked) return;
			txtEnd.Enabled = rbBetween.Checked;
			if (CheckChanged != null) CheckChanged(this, EventArgs.Empty);
		}
		//--
		public ScheduleTimeRangeType StartTime {
			get { return rbBetween.Checked ? ScheduleTimeRangeType.BETWEEN : ScheduleTimeRangeType.AT; }
			// Both buttons share this control as container, so checking one unchecks the other and
			// the handler runs.
			set { if (value == ScheduleTimeRangeType.BETWEEN) rbBetween.Checked = true; else rbAt.Checked = true; }
		}
		public string BeginTime { get { return txtBegin.Text; } set { txtBegin.Text = value; } }
		/// <summary>Empty unless a range is chosen.</summary>
		public string EndTime { get { return rbBetween.Checked ? txtEnd.Text : string.Empty; } set { txtEnd.Text = value; } }
		public string ServerTime { get { return lblServerTime.Text; } set { lblServerTime.Text = value; } }
		public string LocalTime { get { return lblLocalTime.Text; } set { lblLocalTime.Text = value; } }
	}
}
