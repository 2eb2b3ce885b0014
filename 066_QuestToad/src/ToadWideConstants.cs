/*
 * Build-wide compile-time values: a beta flag with its date, a branch build label and the
 * DevExpress version string. As consts, they are inlined into each use.
 */
using System;

namespace Quest.Toad
{
    internal static class ToadWideConstants
    /*===========================================================================*\
      SUMMARY: Constants used in many places.
    \*===========================================================================*/
    {
        internal const bool IsBeta = false;
        internal const Int64 BetaDate = 0;
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }
}
