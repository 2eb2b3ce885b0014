/*
 * Actions a check runs for: drop, remove, replace, or refresh data.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum CheckAction
    {
        Drop,
        Remove,
        Replace,
        RefreshData
    }
}
