/*
 * Shows a label over a single text box holding the server name; Server passes the text through as
 * typed, without trimming or checking it, and Trl and Connection are simply stored for the caller.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    /// <summary>
    /// Wizard page naming the server the scheduled job runs on.
    /// </summary>
    public class JobExecutingServerChooseControl : BaseUserControl
    {
        private Label lblServer;
        private TextEdit txtServer;

        public JobExecutingServerChooseControl()
        {
            lblServer = new Label { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Server the job runs on:") };
            txtServer = new TextEdit { Dock = DockStyle.Top };
            // Added before its label, since the last Top-docked control is placed uppermost.
            Controls.Add(txtServer);
            Controls.Add(lblServer);
        }

        public ITrl Trl { get; set; }
        public IConnection Connection { get; set; }
        public string Server { get { return txtServer.Text; } set { txtServer.Text = value; } }
    }
}
