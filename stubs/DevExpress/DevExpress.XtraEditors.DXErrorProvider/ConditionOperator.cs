// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ConditionOperator
    {
        None,
        Equals,
        NotEquals,
        IsBlank,
        IsNotBlank
    }
}
