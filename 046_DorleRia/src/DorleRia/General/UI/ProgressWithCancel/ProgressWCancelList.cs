// Own code: the progress form of a compare: a list of progress lines (one per side) with cancel, shown while the
// engine's commands run.
using System.Windows.Forms;

namespace DorleRia.General.UI
{
    public class ProgressWCancelList : BaseForm
    {
        private readonly ProgressWListCtrl m_progress = new ProgressWListCtrl { Dock = DockStyle.Fill };

        public ProgressWCancelList(int nProgressCount)
        {
            ProgressCount = nProgressCount;
            Text = "Progress";
            Width = 480;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_progress);
        }

        public int ProgressCount { get; private set; }
        public ProgressWListCtrl ProgressStatusCtrl { get { return m_progress; } }
        public CNSParameters LinkParameters { get; set; }
    }
}
