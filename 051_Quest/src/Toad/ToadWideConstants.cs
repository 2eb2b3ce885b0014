namespace Quest.Toad
{
	/// <summary>
	/// Constants used throughout Toad.
	/// </summary>
	internal static class ToadWideConstants
	{
		/// <summary>
		/// This field is true for betas, and false otherwise.
		/// </summary>
		internal const bool IsBeta = false;

		/// <summary>
		/// Only specified when <see cref="IsBeta"/> is true, this field specifies the date when the beta will time out as a binary date.
		/// </summary>
		internal const long BetaDate = 0;

		/// <summary>
		/// The branch build number can be used to build out the version properly.
		/// </summary>
		internal const string BranchBuild = "360";
		
		/// <summary>
		/// This is the version of DevExpress packaged with this build.
		/// </summary>
		internal const string DevExpressVersion = "v18.2";
	}
}
