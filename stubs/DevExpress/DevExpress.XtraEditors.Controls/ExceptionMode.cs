// Stand-in for DevExpress (not served): only the members the parts call - what an editor does with an invalid value.
namespace DevExpress.XtraEditors.Controls
{
    public enum ExceptionMode
    {
        DisplayError,
        ThrowException,
        NoAction,
        Ignore
    }
}
