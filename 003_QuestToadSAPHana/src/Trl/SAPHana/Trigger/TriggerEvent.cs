namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    /// <summary>
    /// Statement that fires a trigger.
    /// </summary>
    public enum TriggerEvent
    {
        /// <summary>
        /// INSERT
        /// </summary>
        INSERT,

        /// <summary>
        /// UPDATE
        /// </summary>
        UPDATE,

        /// <summary>
        /// DELETE
        /// </summary>
        DELETE
    }
}
