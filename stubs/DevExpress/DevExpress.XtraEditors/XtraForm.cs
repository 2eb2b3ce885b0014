// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraEditors
{
    public partial class XtraForm : System.Windows.Forms.Form { }
}
