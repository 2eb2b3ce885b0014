/*
 * Signals for a data scan, valued 0 to 3 in declaration order.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataScanSignalType
    {
        EnoughRows = 0,
        Cancel = 1,
        DataLoadCancel,
        RowLimitIgnore
    }
}
