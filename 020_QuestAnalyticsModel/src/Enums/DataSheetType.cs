/*
 * Sheet kinds valued 0 to 5 explicitly. FlatView follows None as 6.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DataSheetType
    {
        DataSheet = 0,
        DimensionalBrowser = 1,
        TabularBrowser = 2,
        Chart = 3,
        Dashboard =4,
        None=5,
        FlatView
    }
}
