/*
 * Build-wide constants: a beta flag and date, a branch build number, and a UI library version tag.
 */
namespace Quest.Toad
{
    internal static class ToadWideConstants
    {
        internal const bool IsBeta = false;
        internal const long BetaDate = 0L;
        internal const string BranchBuild = "360";

        internal const string DevExpressVersion = "v18.2";
    }
}
