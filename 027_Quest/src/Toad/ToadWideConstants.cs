using System;
using System.Windows;

namespace Quest.Toad
{
	static class ToadWideConstants
    {
        // win settings
        internal const bool IsBeta = false;
        /// <summary>
        /// 0 turns off beta expiry. Any other value is a yyyyMMdd date, for example 20151231.
        /// </summary>
        internal const long BetaDate = 0;//ex 20151231 if BetaDate = 0, there's no beta expiration in the app.

        //Version info
        internal const string BranchBuild = "360";
        internal const string DevExpressVersion = "v18.2";
    }
}
