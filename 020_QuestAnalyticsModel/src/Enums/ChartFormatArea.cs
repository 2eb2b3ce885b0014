/*
 * Parts of a chart that formatting applies to, numbered 0 to 4.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartFormatArea
    {
        Chart = 0,
        Axis = 1,
        DataLabel = 2,
        SelectedDataLabel = 3,
        HeadingLabel = 4,
    }
}
