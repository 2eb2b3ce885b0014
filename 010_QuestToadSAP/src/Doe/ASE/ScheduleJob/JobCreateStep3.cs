/*
 * Third page of the job wizard: three job property switches and a timeout field, with the switches
 * turned into the option string used when the job is created.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	/// <summary>
	/// Third job page: the job's properties (run as owner, multiple runs, shared) and its default
	/// timeout in minutes.
	/// </summary>
	public class JobCreateStep3 : BaseUserControl {
		private CheckEdit chkAlwaysExecute;
		private CheckEdit chkAllowMultiple;
		private CheckEdit chkAllowOtherUser;
		private TextEdit txtTimeout;
		private Label lblTimeout;
		//--
		public JobCreateStep3() {
			chkAlwaysExecute = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Always execute the job as its owner") };
			chkAllowMultiple = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Allow multiple instances of the job to run") };
			chkAllowOtherUser = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Allow other users to schedule the job") };
			lblTimeout = new Label { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Default timeout (minutes):") };
			// Defaults to 0; the text is returned as typed, with no check that it is a number.
			txtTimeout = new TextEdit { Dock = DockStyle.Top, Text = "0" };
			// Top-docked controls are added in reverse. The last one added is docked first and
			// sits at the top, so the controls appear in declaration order: checkboxes first,
			// timeout box last.
			Controls.Add(txtTimeout);
			Controls.Add(lblTimeout);
			Controls.Add(chkAllowOtherUser);
			Controls.Add(chkAllowMultiple);
			Controls.Add(chkAlwaysExecute);
		}
		//--
		public bool AlwaysExecute { get { return chkAlwaysExecute.Checked; } set { chkAlwaysExecute.Checked = value; } }
		public bool AllowMutiple { get { return chkAllowMultiple.Checked; } set { chkAllowMultiple.Checked = value; } }
		public bool AllowAtherUser { get { return chkAllowOtherUser.Checked; } set { chkAllowOtherUser.Checked = value; } }
		public string Timeout { get { return txtTimeout.Text; } set { txtTimeout.Text = value; } }
		/// <summary>
		/// The job properties as sp_createjob takes them, in the order the edit form writes them.
		/// </summary>
		public string OptionSetting {
			get {
				// Always lists all three options, separated by commas. With only AlwaysExecute
				// checked the result is run_as_owner=true,multi_task=false,shared=false.
				return (AlwaysExecute ? "run_as_owner=true" : "run_as_owner=false") + "," +
					(AllowMutiple ? "multi_task=true" : "multi_task=false") + "," +
					(AllowAtherUser ? "shared=true" : "shared=false");
			}
		}
	}
}
