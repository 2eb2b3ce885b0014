/*
 * Whether configuring a data set refreshes it, leaves it as is, or refreshes all data sets.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataSetConfigStatus
    {
        Refresh = 0,
        DoNotRefresh = 1,
        RefreshAllDataSet = 2
    }
}
