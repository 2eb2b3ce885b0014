namespace Quest.Toad
{
    /// <summary>
    /// Contains top-level API constants shared throughout Toad, Toad API, and OutWit.
    /// </summary>
    internal static class ToadWideConstants
    {
        /// <summary>
        /// BetaDate 0 goes with IsBeta false.
        /// </summary>
        internal const bool IsBeta =
            false;
    
        internal const long BetaDate =
            0;

        internal const string BranchBuild = "360";

        internal const string DevExpressVersion = "v18.2";

    }
}
