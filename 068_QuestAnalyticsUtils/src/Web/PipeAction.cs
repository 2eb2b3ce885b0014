/// *******************
/// Notes on using PipeAction enum.
/// Since enums are integers, you should strive to maintain the integers assigned to each enum value.
/// Try your best to not change the value of the enums once set, since this may effect other aspects
/// of the product.
/// *******************
namespace Quest.Analytics.Utils.Web
{
    /// <summary>
    /// Values are explicit and are carried as integers over the pipe to the browser process. Both
    /// sides must agree on each number, so keep existing values and give new members the next free
    /// number.
    /// </summary>
    public enum PipeAction
    {
        ReloadPage = 0,
        ChartRenderStatus = 1,
        SendToPrinter = 2,
        Close = 3,
        GetProcessId = 4,
        OpenDevWindow = 5,
        CreateNewBrowser = 6,
        ExecuteScript = 7,
        RePaintUI = 8,
        BrowserWindowHandler = 9,
        Ping = 10,
        RestoreInstances = 11,
        CloseBrowser = 12,
        ViewCommandLog = 13,
        ToImage = 14,
        BrowserMouseUp = 15,
        DocumentSaving = 16,
        BrowserKeyPress = 17,
        ChartOnSelectionChange = 18,
        UIEnable = 19,
        IsBrowserActiveProcess = 20,
        BrowserProcessDeactivate = 21,
        BrowserProcessActivate = 22,
        CallUCMethod = 23,
        HTMLTextEditorVisibility = 24
    };
}
