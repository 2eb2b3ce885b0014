namespace Quest.Toad
{
	/// <summary>
	/// This file contains parameters (controls pre-build attributes for target Toad product and shortcut) are wide in run-time Toad application code.
	/// Assemblies:
	/// ToadGeneral(C) , Quest.ToadCommunication
	/// </summary>
	internal static class ToadWideConstants
	{
		/// <summary>
		/// Is the Toad build for Beta version or Error Build replacement or modification
		/// </summary>
		internal const bool IsBeta = false;

		/// <summary>
		/// If build is Beta, the value must be updated manually
		/// Entered as a long value which specifies the date kept as ticks from January 1, 1 according to input type 
		/// just for
		/// using Ticks = (new DateTime(long)).Ticks; 
		/// DateTime BetaEndDate = new DateTime(BetaDate);
		/// </summary>
		internal const long BetaDate = 0;

		/// <summary>
		/// Can be set to null, then the build number. NO ATTRIBUTE WILL BE DEFINED 
		/// For assembly custum attribute etc
		/// </summary>
		internal const string BranchBuild = "360";

        /// <summary>
        /// Identifies version of DevExpress controls/assemblies used at building.
        /// </summary>
        internal const string DevExpressVersion = "v18.2";
    }
}
