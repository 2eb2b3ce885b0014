/*
 * Two kinds of custom chart message: a row count or an invalid operation.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ChartCustomMessageType
    {
        CountOfRows,
        InvalidOperation
    }
}
