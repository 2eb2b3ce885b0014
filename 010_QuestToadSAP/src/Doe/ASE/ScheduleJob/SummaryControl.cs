using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	/// <summary>
	/// Last wizard page: the summary text of what will be created, between a heading and a note
	/// that can be hidden.
	/// </summary>
	public class SummaryControl : BaseUserControl {
		private Label lblTop;
		private TextBox txtSummary;
		private Label lblBottom;
		//--
		public SummaryControl() {
			lblTop = new Label { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Summary:") };
			lblBottom = new Label { Dock = DockStyle.Bottom, Text = Quest.Toad.Util.Global.GetString("Click Finish to apply these settings.") };
			txtSummary = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
			Controls.Add(txtSummary);
			Controls.Add(lblTop);
			Controls.Add(lblBottom);
		}
		//--
		public ITrl Trl { get; set; }
		public string Summary {
			get { return txtSummary.Text.Replace("\r\n", "\n"); }
			set { txtSummary.Text = value == null ? string.Empty : value.Replace("\r\n", "\n").Replace("\n", "\r\n"); }
		}
		/// <summary>Shows or hides the heading and the closing note.</summary>
		public void ShowTopAndButtom(bool show) {
			lblTop.Visible = show;
			lblBottom.Visible = show;
		}
	}
}
