/*
 * What the publish dialog is opened for: data set, view, board or workbook.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum PublishDlgInvokeMode
    {
        Dataset = 0,
        View = 1,
        Board = 2,
        Workbook = 3
    }
}
