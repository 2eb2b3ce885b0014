/*
 * Whether a view draws on one data set or several.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum ViewType
    {
        SingleDataset,
        MultipleDataset
    }
}
