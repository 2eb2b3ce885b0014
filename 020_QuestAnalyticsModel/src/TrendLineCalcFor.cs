/*
 * Scopes over which a trend line can be calculated, from a single mark to the whole table.
 */
namespace Quest.Analytics.Model
{
    #region CR 17627

    public enum TrendLineCalcFor
    {
        Pane,
        Chart,
        Mark,
        PerPane,
        Table
    }

    #endregion
}
