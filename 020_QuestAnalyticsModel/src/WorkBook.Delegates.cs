using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// General workbook event.
    /// </summary>
    public delegate void  WorkbookEvent(object sender, WorkbookEventArgs e);

    /// <summary>
    /// Raised when a workbook action takes place, with its details.
    /// </summary>
    public delegate void WorkbookActionEvent(object sender, WorkbookActionEventArgs e);

    /// <summary>
    /// Raised around saving and loading a workbook.
    /// </summary>
    public delegate void WorkbookSaveLoadEvent(object sender, WorkbookSaveLoadEventArgs e);

    /// <summary>
    /// Event that supplies the dimension view option to Use.
    /// </summary>
    /// <param name="sender">The workbook.</param>
    /// <param name="showWarning">Should we force only showing user the warning not to show this message again.</param>
    /// <returns></returns>
    public delegate DimViewOption WorkbookDimViewEvent(object sender, bool showWarning);

    /// <summary>
    /// Event for checking if the workbook is compatible with the installed version.
    /// </summary>
    /// <param name="sender">The workbook</param>
    /// <param name="e"></param>
    public delegate void WorkbookNotCompatible(object sender, WorkbookNotCompatibleEventArgs e);

    /// <summary>
    /// Event for checking if we are still saving acquire data so we can disable the save button until acquire is done.
    /// </summary>
    /// <param name="sender">The workbook</param>
    /// <param name="e"></param>
    /// <returns>True if the workbook acquire thread is still running.</returns>
    public delegate bool WorkbookBooleanEvent(object sender, WorkbookEventArgs e);
}
