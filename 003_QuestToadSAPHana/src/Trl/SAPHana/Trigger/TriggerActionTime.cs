namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    /// <summary>
    /// When a trigger fires; INSTEAD_OF stands for the two-word keyword INSTEAD OF.
    /// </summary>
    public enum TriggerActionTime
    {
        /// <summary>
        /// BEFORE
        /// </summary>
        BEFORE,

        /// <summary>
        /// AFTER
        /// </summary>
        AFTER,

        /// <summary>
        /// INSTEAD_OF
        /// </summary>
        INSTEAD_OF
    }
}
