namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    /// <summary>
    /// Kind of change recorded for a table column, used when building alter scripts.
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
