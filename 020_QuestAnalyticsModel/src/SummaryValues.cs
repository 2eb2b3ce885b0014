/*
 * Enumerations for summary aggregates, subtotal versus grand total, and the aggregate used for a
 * total.
 */
namespace Quest.Analytics.Model
{
    #region ADO_DOCOUT_AQT

    public enum SummaryValues
    {
        Sum,
        Average,
        Minimum,
        Maximum
    }

    public enum TotalType
    {
        SubTotal,
        GrandTotal
    }

    public enum TotalParam
    {
        Sum,
        Mean,
        Count
    }

    #endregion
}
