/*
 * Fixed codes 0 to 20 for chart editing actions, such as changing type, size or style, toggling
 * header, footer, legend or trend line, and formatting. The explicit values keep each code tied to
 * its name if members are reordered.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum WebUCMethodMap
    {
        ChartCalCol = 0,
        DisplayFormat = 1,
        ColumnAlias = 2,
        ChartSizeChanged = 3,
        ChartStyleChanged = 4,
        ChartTypeChanged = 5,
        EditSettings = 6,
        EditDropLocation = 7,
        SetHeaderCheckBox = 8,
        SetFooterCheckBox = 9,
        SetMarginCheckBox = 10,
        SetPaneLines = 11,
        SetContinuousLines = 12,
        SetLegendCheckBox = 13,
        SetTrendLineCheckBox = 14,
        FormatChart = 15,
        SetDataLabelControls = 16,
        SetControls = 17,
        UpdateStackOptions = 18,
        ChangeTabName = 19,
        PivotProperties = 20
    }
}
