namespace Quest.WorkflowUI.Enums
{
    /// <summary>What the workbook does once it has been saved.</summary>
    public enum ContinueAfterSaveFlag
    {
        None,
        OnlySave,
        CreateNewWorkbook,
        OpenFromFile
    }
}
