namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Kind of change made to a row: edit, add new or delete.
    /// </summary>
    public enum EditType
    {
        Edit,
        AddNew,
        Delete,
        // Used by the dimensional viewer (004).
        Add,
        Global
    }
}
