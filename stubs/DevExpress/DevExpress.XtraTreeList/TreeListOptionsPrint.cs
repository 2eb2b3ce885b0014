// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsPrint
    {
        public bool UsePrintStyles { get; set; }
    }
}
