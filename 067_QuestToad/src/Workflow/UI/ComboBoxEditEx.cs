using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.Workflow.UI
{
	/// <summary>
	/// A combo box that reports when the user has stopped typing: IntervalExpired is raised once
	/// the text has not changed for Interval milliseconds (never while Interval is 0).
	/// </summary>
	public class ComboBoxEditEx : ComboBoxEdit
	{
		private readonly Timer timer = new Timer();
		private int interval;

		public ComboBoxEditEx()
		{
			timer.Tick += Timer_Tick;
		}

		/// <summary>Milliseconds of no typing before IntervalExpired; 0 turns the event off.</summary>
		public int Interval
		{
			get { return interval; }
			set
			{
				interval = value < 0 ? 0 : value;
				timer.Stop();
				if (interval > 0)
					timer.Interval = interval;
			}
		}

		public event EventHandler IntervalExpired;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			timer.Stop();
			if (interval > 0)
				timer.Start();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();
			IntervalExpired?.Invoke(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
