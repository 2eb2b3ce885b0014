// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraGrid.Menu
{
    /// <summary>The context menu a grid view shows.</summary>
    public class GridViewMenu : DevExpress.Utils.Menu.DXPopupMenu { }
}
