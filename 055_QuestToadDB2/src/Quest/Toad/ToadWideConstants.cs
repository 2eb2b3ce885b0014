namespace Quest.Toad
{
    /// <summary>
    /// Specific values from ToadWideConstants.pm, converted to C#
    /// </summary>
    internal static class ToadWideConstants
    {
        /// <summary>
        /// These values are compile-time constants and are inlined into callers, so changing them
        /// requires recompiling the code that uses them.
        /// </summary>
        internal const bool IsBeta = false;
        internal const long BetaDate = 0;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }
}
