namespace Quest.Toad
{
    /// <summary>
    /// Constants controlling the specific built of Toad.
    /// </summary>
    internal static class ToadWideConstants
    {
        /// <summary>
        /// Build flags read as compile-time constants.
        /// </summary>
        internal const bool IsBeta = false;
        internal const long BetaDate = 0;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }
}
