namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// The role of a transpose column: the key holds the source column's name, the value its value.
    /// </summary>
    public enum TransposeColumnType
    {
        KeyColumn,
        ValueColumn
    }
}
