using System.Linq;
using System.Windows.Forms;
using Quest.Toad.DB2.Doe;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Confirms and cancels z/OS threads: each thread node (THREAD/schema/token/luwid) is cancelled
    /// with -CANCEL THREAD(token), or with -CANCEL DDF THREAD(luwid) when it has no token.
    /// </summary>
    public class DB2CancelThreadForm : DB2CommandListForm
    {
        private TrlCollection trlList;

        public DB2CancelThreadForm()
            : base("Cancel Threads", "Cancel Threads", 110)
        {
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 24, Text = Global.GetString("Cancel these threads?") });
        }

        /// <summary>The thread nodes to cancel.</summary>
        public TrlCollection TrlList
        {
            get { return trlList; }
            set
            {
                trlList = value;
                ListItems(value, CommandFor);
            }
        }

        /// <summary>The cancel command of a thread node.</summary>
        private static string CommandFor(ITrl trl)
        {
            string[] parts = trl.Location.TrimEnd('/').Split('/');
            string luwid = parts.Length > 0 ? TrlParser.Decode(parts[parts.Length - 1]) : string.Empty;
            string token = parts.Length > 1 ? TrlParser.Decode(parts[parts.Length - 2]) : string.Empty;
            if (!string.IsNullOrEmpty(token.Trim('0')))
                return "-CANCEL THREAD(" + token.Trim() + ")";
            return "-CANCEL DDF THREAD(" + luwid.Trim() + ")";
        }

        /// <summary>Runs the cancel command of each thread and reports what the subsystem answered.</summary>
        protected override void RunAction()
        {
            if (trlList == null || Connection == null)
                return;
            RunCommands(trlList.Select(CommandFor).ToList(), null);
        }
    }
}
