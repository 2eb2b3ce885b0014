/*
 * Workbook creation modes. WithoutDataSet (1) and NoDataSet (2) are distinct values.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum WorkbookCreateMode
    {
        WithDataSet,
        WithoutDataSet,
        NoDataSet
    }
}
