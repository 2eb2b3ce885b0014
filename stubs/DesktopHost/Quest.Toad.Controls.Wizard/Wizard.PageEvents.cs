// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Controls.Wizard
{
    public partial class Wizard
    {
        /// <summary>Raised when another page is shown, and when Finish closes the wizard.</summary>
        public event EventHandler PageChanged;
        public event EventHandler CloseFromFinish;

        protected void OnPageChanged() { if (PageChanged != null) PageChanged(this, EventArgs.Empty); }
        protected void OnCloseFromFinish() { if (CloseFromFinish != null) CloseFromFinish(this, EventArgs.Empty); }
    }
}
