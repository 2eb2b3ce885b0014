/*
 * Chart axis choice whose explicit values 0 and 1 fix its integer form.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartDisplayAxis
    {
        Horizontal = 0,
        Vertical = 1
    }
}
