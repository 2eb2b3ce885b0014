namespace Quest.Toad.Oracle.Debugger.Enums
{
    /// <summary>
    /// Chooses where the editor marks a stop when the break position lies between source lines.
    /// </summary>
    public enum LineMode
    {
        /// <summary>
        /// Show the exact position for the break.
        /// </summary>
        Exact = 0,

        /// <summary>
        /// Show the last line of source before the break.
        /// </summary>
        LastSource
    }
}
