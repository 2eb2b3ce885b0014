/*
 * Data set modes: New (0), Edit (1) and RegularRefresh (2).
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataSetState
    {
        New = 0,
        Edit = 1,
        RegularRefresh
    }
}
