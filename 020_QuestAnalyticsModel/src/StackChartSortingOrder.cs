/*
 * Orders for stacked chart segments: by legend, ascending, descending or custom.
 */
namespace Quest.Analytics.Model
{
    #region ADO_DOCOUT_SORT
    public enum StackChartSortingOrder
    {
        Legend,
        Asc,
        Desc,
        Custom
    }
    #endregion


}
