/*
 * Lays out a timeout box and two check boxes and exposes each as a property bound directly to its
 * editor. Times comes back as raw text, with no check that it holds a number, so callers must
 * parse it themselves.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    /// <summary>
    /// Wizard page with the run options of a scheduled job: its timeout, whether its output is
    /// logged and whether other users may run it.
    /// </summary>
    public class JobExecutionOptionsControl : BaseUserControl
    {
        private Label lblTimes;
        private TextEdit txtTimes;
        private CheckEdit chkDoNotLog;
        private CheckEdit chkAllowOthers;

        public JobExecutionOptionsControl()
        {
            lblTimes = new Label { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Timeout (minutes):") };
            // The timeout text is "0" until a caller sets Times.
            txtTimes = new TextEdit { Dock = DockStyle.Top, Text = "0" };
            chkDoNotLog = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Do not log the job output") };
            chkAllowOthers = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Allow other users to run the job") };
            // Added in reverse of their on-screen order because the last Top-docked control is
            // placed uppermost, giving label, text box, then the two check boxes from the top.
            Controls.Add(chkAllowOthers);
            Controls.Add(chkDoNotLog);
            Controls.Add(txtTimes);
            Controls.Add(lblTimes);
        }

        public IConnection Connection { get; set; }
        public string Times { get { return txtTimes.Text; } set { txtTimes.Text = value; } }
        public bool DoNotLog { get { return chkDoNotLog.Checked; } set { chkDoNotLog.Checked = value; } }
        public bool AllowOthers { get { return chkAllowOthers.Checked; } set { chkAllowOthers.Checked = value; } }
    }
}
