namespace Quest.Toad.Oracle.Debugger.Enums
{
    /// <summary>
    /// State of the packet-decoder.
    /// </summary>
    internal enum DecodeStateType
    {
        /// <summary>
        /// The decoder moves through these states in order, from Initial to Finished.
        /// </summary>
        Initial = 0,
        GetName = 1,
        GetOwner = 2,
        GetType = 3,
        Finished = 4
    }
}
