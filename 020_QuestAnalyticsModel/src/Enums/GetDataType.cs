/*
 * What to fetch: all data, measures, schema, or DMS data.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum GetDataType
    {
        All,
        Measure,
        Schema,
        DMSData
    }
}
