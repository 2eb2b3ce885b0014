/*
 * Legend kinds by what they encode (color, axis or shape), valued 0 to 2.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ContentLegendType
    {
      ColorLegend  = 0,
      AxisLegend =1,
      ShapeLegend  =2
    }
}
