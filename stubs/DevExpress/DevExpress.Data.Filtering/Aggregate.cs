// Stand-in for DevExpress.Data (not served): criteria operator tree nodes, only the members the parts call.
namespace DevExpress.Data.Filtering
{
    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum, Single }
}
