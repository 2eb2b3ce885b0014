namespace Quest.Toad
{
    /// <summary>
    /// const values are copied into each referencing assembly at compile time. A change takes
    /// effect only after those assemblies are rebuilt.
    /// </summary>
    internal static class ToadWideConstants
    {
        internal const bool IsBeta = false;
        /// <summary>
        /// Zero, read together with IsBeta being false.
        /// </summary>
        internal const long BetaDate = 0L;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }
}
