namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// Whether a trigger's transition variable refers to the new or the old row.
    /// </summary>
    public enum TransitionType
    {
        /// <summary>
        /// NEW
        /// </summary>
        NEW,

        /// <summary>
        /// OLD
        /// </summary>
        OLD
    }
}
