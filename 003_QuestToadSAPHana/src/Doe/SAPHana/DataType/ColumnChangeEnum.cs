namespace Quest.Toad.SAPHana.Doe.SAPHana.DataType
{
    /// <summary>
    /// Kind of change recorded for a column while editing a data type, used to decide what to
    /// script.
    /// </summary>
    public enum ColumnChangeEnum
    {
        /// <summary>
        /// Добавлена
        /// </summary>
        Added,

        /// <summary>
        /// Перемещена
        /// </summary>
        Moved,

        /// <summary>
        /// Удалена
        /// </summary>
        Removed,

        /// <summary>
        /// Изменена
        /// </summary>
        Modified
    }
}
