/*
 * Holds two independent check boxes for what becomes of a scheduled job after a run. It exposes
 * their checked state as properties that read and write the boxes directly, so nothing is cached
 * and the page always shows whatever a caller last set.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    /// <summary>
    /// Wizard page with what happens to a scheduled job after a run: disabled when it fails,
    /// deleted when it completes.
    /// </summary>
    public class JobCompletionOptionsControl : BaseUserControl
    {
        private CheckEdit chkDisableOnFailure;
        private CheckEdit chkDeleteOnCompletion;

        public JobCompletionOptionsControl()
        {
            chkDisableOnFailure = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Disable the scheduled job if it fails") };
            chkDeleteOnCompletion = new CheckEdit { Dock = DockStyle.Top, Text = Quest.Toad.Util.Global.GetString("Delete the scheduled job when it completes") };
            // The last control added with Top docking is placed uppermost, so adding
            // delete-on-completion first puts disable-on-failure above it.
            Controls.Add(chkDeleteOnCompletion);
            Controls.Add(chkDisableOnFailure);
        }

        public IConnection Connection { get; set; }
        public bool DisableOnFailure { get { return chkDisableOnFailure.Checked; } set { chkDisableOnFailure.Checked = value; } }
        public bool DeleteOnCompletion { get { return chkDeleteOnCompletion.Checked; } set { chkDeleteOnCompletion.Checked = value; } }
    }
}
