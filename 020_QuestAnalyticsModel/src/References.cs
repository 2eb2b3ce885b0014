/*
 * Enumerations configuring a reference line: whether it is a line, band or distribution, the scope
 * it spans, the summary value it marks, how it is labelled, and its fill.
 */
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.DataSession;

namespace Quest.Analytics.Model
{
    #region Enums
    public enum ReferenceLineType
    {
        None,
        Line,
        Band,
        Distribution
    }

    public enum ReferenceLineScope
    {
        EntireTable,
        PerPane,
        PerCell
    }

    public enum ReferenceLineSummaryValue
    {
        None,
        Average,
        Constant,
        Maximum,
        Minimum,
        Sum
    }

    public enum ReferenceLineLabel
    {
        None,
        Value,
        Computation,
        Custom
    }

    public enum ReferenceLineFill
    {
        SelectedColor
    }
    #endregion
}
