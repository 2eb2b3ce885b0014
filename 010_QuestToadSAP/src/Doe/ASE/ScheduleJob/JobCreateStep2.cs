using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob {
	/// <summary>
	/// Second job page: the commands the job runs, shown in an editor the user can change.
	/// </summary>
	public class JobCreateStep2 : BaseUserControl {
		private Editor.EditorControl txtCommands;
		private Label lblCommands;
		private ITrl m_trl;
		//--
		public JobCreateStep2() {
			lblCommands = new Label { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Job commands:") };
			txtCommands = new Editor.EditorControl { Dock = DockStyle.Fill };
			Controls.Add(txtCommands);
			Controls.Add(lblCommands);
		}
		//--
		public ITrl Trl { get { return m_trl; } set { m_trl = value; } }
		public IConnection Connection { get; set; }
		public string JobCommands { get { return txtCommands.Editor.Text; } set { txtCommands.Editor.Text = value; } }
	}
}
