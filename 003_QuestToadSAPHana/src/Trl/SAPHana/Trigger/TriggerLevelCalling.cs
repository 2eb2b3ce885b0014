namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    /// <summary>
    /// Trigger granularity; DEFAULT leaves the FOR EACH clause unspecified.
    /// </summary>
    public enum TriggerLevelCalling
    {
        /// <summary>
        /// По умолчанию
        /// </summary>
        DEFAULT,

        /// <summary>
        /// На каждую строку
        /// </summary>
        ROW,

        /// <summary>
        /// На оператор
        /// </summary>
        STATEMENT
    }
}
