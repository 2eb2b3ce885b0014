namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    #region TRIGGER ENUMS

    /// <summary>
    /// Level of a triggered action; UNKNOWN is first, so a default value means not yet determined.
    /// </summary>
    public enum TriggerdActionLevel
    {
        /// <summary>
        /// Не определено
        /// </summary>
        UNKNOWN,

        /// <summary>
        /// Для каждой строки
        /// </summary>
        ROW,

        /// <summary>
        /// Для каждого оператора
        /// </summary>
        STATEMENT
    }
    #endregion

}
