/*
 * Names the two pages of a summary dashboard widget: summary and detail.
 */
namespace Quest.Toad.DB2.DashboardWidgets
{
  public enum SummaryWidgetPages
  {
    SummaryPage,
    DetailPage
  }
}
