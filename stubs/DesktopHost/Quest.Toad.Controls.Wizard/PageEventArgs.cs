// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Controls.Wizard
{
    /// <summary>Raised when a wizard page closes: Page is the page to go to (set it to stay or to jump).</summary>
    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page, int pageIndex)
        {
            Page = page;
            PageIndex = pageIndex;
        }

        public WizardPage Page { get; set; }
        public int PageIndex { get; private set; }
    }
}
