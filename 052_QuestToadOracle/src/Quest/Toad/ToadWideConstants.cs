namespace Quest.Toad
{
	/// <summary>
	/// Static class containing constants shared by all Toad applications.
	/// </summary>
	internal static class ToadWideConstants
	{
		/// <summary>
		/// Indicates a beta (temporary) or official release application
		/// </summary>
		internal const bool IsBeta = false;

		/// <summary>
		/// If not an official release, supplies a time stamp in Ticks, which Toad uses to
		/// disable the application.
		/// </summary>
		internal const long BetaDate = 0L;

		/// <summary>
		/// Build branch identifier, kept as a string.
		/// </summary>
		internal const string BranchBuild = "360";

		/// <summary>
		/// This constant represent DevExpress minor version like "v18.2".
		/// </summary>
		internal const string DevExpressVersion = "v18.2";
	}
}
