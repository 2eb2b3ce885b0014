// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Doe.Base
{
    public partial class DoePageControl
    {
        /// <summary>The editor the page belongs to (null while the page is on no editor).</summary>
        public BaseDoeForm DoeForm
        {
            get
            {
                for (Control c = Parent; c != null; c = c.Parent)
                {
                    BaseDoeForm form = c as BaseDoeForm;
                    if (form != null) return form;
                }
                return null;
            }
        }
    }
}
