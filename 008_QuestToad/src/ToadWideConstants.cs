/*
 * Holds build-wide constants; as const fields, their values are compiled into every caller.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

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
