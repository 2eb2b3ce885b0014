/*
 * Lists the LUW backup choices: output media, backup type, where messages go and the share level.
 */
namespace Quest.Toad.DB2.Settings.LUW
{
    public enum OutputMediaEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Directory or Tape")]
        Directory,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("TSM")]
        TSM,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Vendor DLL")]
        VendorDLL
    }
    /// <summary>
    /// Yes is 0, No 1 and Nonrecoverable 2.
    /// </summary>
    public enum BackupTypeEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Yes")]
        Yes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("No")]
        No,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Non-recoverable")]
        Nonrecoverable
    }
    public enum MessagesOptionsEnum
    {
        SendToOutput,
        SaveToFile
    }

    /// <summary>
    /// The values are set explicitly, so Write is 0 and default(ShareLevel), while Read is 1.
    /// </summary>
    public enum ShareLevel
    {
        Read = 1,
        Write = 0
    }
}
