// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ValidationMode
    {
        Default,
        Auto,
        Manual
    }
}
