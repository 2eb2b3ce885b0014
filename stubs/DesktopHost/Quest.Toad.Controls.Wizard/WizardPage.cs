// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Controls.Wizard
{
    /// <summary>One page of a Wizard: a panel with a title and description, told when it is shown and closed.</summary>
    public partial class WizardPage : Panel
    {
        public string PageTitle { get; set; }
        public string Description { get; set; }
        public WizardPageStyle Style { get; set; }

        public event PageEventHandler CloseFromNext;
        public event PageEventHandler CloseFromBack;
        public event EventHandler ShowFromNext;
        public event EventHandler ShowFromBack;
        public event EventHandler ShowHelp;

        /// <summary>Raised the first time the page is shown.</summary>
        public event EventHandler Load;
        private bool loaded;

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !loaded)
            {
                loaded = true;
                if (Load != null) Load(this, EventArgs.Empty);
            }
        }

        internal void OnCloseFromNext(PageEventArgs e) { if (CloseFromNext != null) CloseFromNext(this, e); }
        internal void OnCloseFromBack(PageEventArgs e) { if (CloseFromBack != null) CloseFromBack(this, e); }
        internal void OnShowFromNext() { if (ShowFromNext != null) ShowFromNext(this, EventArgs.Empty); }
        internal void OnShowFromBack() { if (ShowFromBack != null) ShowFromBack(this, EventArgs.Empty); }
        internal void OnShowHelp() { if (ShowHelp != null) ShowHelp(this, EventArgs.Empty); }
    }
}
