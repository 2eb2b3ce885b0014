namespace Quest.Toad
{
    /// <summary>
    /// Contains constants that affect the entire Toad Product
    /// </summary>
    internal static class ToadWideConstants
    {
        /// <summary>
        /// Constants are copied into each use when compiling, so a change only takes effect in code
        /// that is rebuilt.
        /// </summary>
        internal const string BranchBuild = "360";

        internal const string DevExpressVersion = "v18.2";

        internal const bool IsBeta = false;

        internal const long BetaDate = 0L;
    }
} // namespace Quest.Toad
