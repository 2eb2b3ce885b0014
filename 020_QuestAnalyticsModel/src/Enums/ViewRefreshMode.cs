/*
 * What a view refresh reloads: view data, data sets, or both.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ViewRefreshMode
    {
        ViewData,
        ViewDataAndDataSets,
        DataSets
    }
}
