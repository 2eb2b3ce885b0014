namespace Quest.Toad.SAPHana.Doe.Common.Enums
{
    /// <summary>
    /// Marks where a column in an index editor list came from: the table itself, the key, or the
    /// included columns.
    /// </summary>
    public enum EnumIndexColumnType
    {
        /// <summary>
        /// Исходный тип колонки
        /// </summary>
        Original,

        /// <summary>
        /// Индексная колонка
        /// </summary>
        KeyColumn,

        /// <summary>
        /// Добавленная колонка
        /// </summary>
        IncludeColumn
    }
}
