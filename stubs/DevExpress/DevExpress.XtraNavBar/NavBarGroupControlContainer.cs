// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraNavBar
{
    /// <summary>The panel holding a group's control.</summary>
    public class NavBarGroupControlContainer : System.Windows.Forms.Panel
    {
        public NavBarGroup OwnerGroup { get; internal set; }
    }
}
