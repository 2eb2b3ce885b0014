/*
 * Configuration wizard steps, listed from data source selection to Finish.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ConfigSteps
    {
        DataSourceSelect,
        DataRangeSelect,
        SetParameters,
        ColumnSelect,
        Finish
    }
}
