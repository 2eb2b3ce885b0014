/*
 * Holds compile-time build flags and labels shared across the assembly.
 */
namespace Quest.Toad
{
  internal static class ToadWideConstants
  {
    internal const bool IsBeta = false;
    internal const long BetaDate = 0;
    internal const string BranchBuild = "360";
    internal const string DevExpressVersion = "v18.2";
  }
}
