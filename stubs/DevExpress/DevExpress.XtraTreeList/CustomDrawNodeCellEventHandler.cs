// Stand-in for DevExpress XtraTreeList (not served): only the members the parts call.
namespace DevExpress.XtraTreeList
{
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
}
