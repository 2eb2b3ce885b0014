// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.ComponentModel;

namespace DevExpress.XtraEditors
{
    public partial class ComboBoxEdit
    {
        /// <summary>Raised before the list opens (the editor's settings raise it).</summary>
        public event CancelEventHandler QueryPopUp
        {
            add { Properties.QueryPopUp += value; }
            remove { Properties.QueryPopUp -= value; }
        }
    }
}
