/*
 * Application events passed to menu setup, from loading the application and saving or opening
 * workbooks to data set edits and showing each kind of view. Values follow declaration order from
 * 0 to 22.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum InitMenuArgs
    {
        LoadApplication,
        SaveInProgress,
        SaveWorkbook,
        SaveAsWorkbook,
        SelectDataSetFact,
        SelectEmptyDataSetFact,
        RefreshComplete,
        NewWorkbook,
        CloseWorkbook,
        OpenWorkbook,
        NewDataSetFact,
        EditDataSetFact,
        RefreshDataSetFact,
        TabularViewShow,
        ChartShow,
        DataSheetShow,
        DimensionalViewShow,
        DashBoardView,
        EditDataSetFactFinish,
        MultipleDatasetSelected,
        WebLandingFormShow,
        BoardsGalleryShow,
        BoardsEditFormShow
    }
}
