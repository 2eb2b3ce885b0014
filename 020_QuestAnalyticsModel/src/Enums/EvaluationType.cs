/*
 * Where an expression is evaluated: per row, over all data, or over grouped data.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum EvaluationType
    {
        PerRow,
        OnAllData,
        OnGroupedData
    }
}
