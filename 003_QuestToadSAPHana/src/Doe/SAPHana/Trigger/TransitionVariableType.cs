namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// Whether a transition variable is row level or table level; NONE means no variable is set.
    /// </summary>
    public enum TransitionVariableType
    {
        /// <summary>
        /// ROW
        /// </summary>
        ROW,

        /// <summary>
        /// TABLE
        /// </summary>
        TABLE,

        /// <summary>
        /// Пусто
        /// </summary>
        NONE
    }
}
