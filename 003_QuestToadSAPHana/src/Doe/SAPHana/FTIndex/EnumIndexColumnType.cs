namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    /// <summary>
    /// State of a column in the full-text index column list: from the table, picked by the user, or
    /// already applied.
    /// </summary>
    public enum EnumIndexColumnType
    {
        /// <summary>
        /// Исходный тип колонки
        /// </summary>
        Original,

        /// <summary>
        /// Выбранная колонка
        /// </summary>
        Selected,

        /// <summary>
        /// Созданная колонка
        /// </summary>
        Applied
    }
}
