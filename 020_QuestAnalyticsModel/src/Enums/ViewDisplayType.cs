/*
 * How a view is shown: as a view, dashboard, presentation of either, or boards.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ViewDisplayType
    {
        View,
        Dashboard,
        ViewPresentation,
        DashboardPresentation,
        Boards
    }
}
