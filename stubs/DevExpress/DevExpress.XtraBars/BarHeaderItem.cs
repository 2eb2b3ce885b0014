// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraBars
{
    /// <summary>A caption line of a menu.</summary>
    public partial class BarHeaderItem : BarItem { }
}
