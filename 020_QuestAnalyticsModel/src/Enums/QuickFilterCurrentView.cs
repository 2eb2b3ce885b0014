/*
 * Modes a quick filter can be in, such as include or exclude lists, single values and range bars,
 * valued 0 to 11.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum QuickFilterCurrentView
    {
        Include,
        Exclude,
        SingleValue,
        RangeBarString,
        RangeBarNumericORDate,
        AtMin,
        AtMax,
        NOTSPECIFIED,
        COMPLEX,
        ExcludeSelectedValues,
        IncludeSelectedValues,
        ReadyToSelect
    }
}
