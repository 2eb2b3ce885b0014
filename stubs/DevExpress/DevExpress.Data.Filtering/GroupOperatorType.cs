// Stand-in for DevExpress.Data (not served): how a group of criteria combines.
namespace DevExpress.Data.Filtering
{
    public enum GroupOperatorType
    {
        And,
        Or
    }
}
