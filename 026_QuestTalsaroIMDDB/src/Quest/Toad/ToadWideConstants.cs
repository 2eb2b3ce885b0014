/*
 * Build-wide constants: a beta flag that is off with a zero beta date, a branch build string and a
 * library version tag.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Quest.Toad
{
    [ExcludeFromCodeCoverage]
    static class ToadWideConstants
    {
        internal const bool IsBeta = false;
        internal const long BetaDate = 0L;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }
}
