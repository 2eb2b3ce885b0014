/*
 * How a chart element's style is selected: by jQuery, by script, or by annotation.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartElementStyleSelectorType
    {
        JQuery,
        JS,
        Annotation
    }
}
