/*
 * Compile-time build flags: beta mode off with zero beta date, plus branch and UI-library
 * identifiers.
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
