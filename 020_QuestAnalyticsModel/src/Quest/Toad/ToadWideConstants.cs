namespace Quest.Toad
{
    //T17.1.18 : The ToadWideConstants class defines flags for the current build; these parameters can only be specified in ToadWide build process.
    //T17.1.19 : All members of the class must be internal.
    //T17.1.20 : All members of the class must be constants.
    //T17.1.21 : Enabling/disabling a beta build is done by setting the IsBeta to true/false; nothing else should be changed in this code.
    //T17.1.22 : These constants values should not change as part of the build process; it makes it easier to conceptualize the changes in the build process.
    //T17.1.23 : The BranchBuild must kept at a value of 0 for the master branch, when a new release branch is set as ready for development.
    //T17.1.24 : The BranchBuild must update to the next increment each day, when a new release branch is set as ready for development.
    //T17.1.25 : The optional DevExpressVersion contains the major and minor version of the DevExpress controls (e.g, v17.1).
    internal static class ToadWideConstants
    {
        /// <summary>
        /// IsBeta is the only value meant to change when switching between beta and release builds.
        /// </summary>
        internal const bool IsBeta = false;
        /// <summary>
        /// With IsBeta false this date is unused and stays at zero.
        /// </summary>
        internal const long BetaDate = 0L;
        /// <summary>
        /// BranchBuild is kept as text, not as a number. The header rules require it to stay 0 on
        /// master and to rise once a day on a release branch.
        /// </summary>
        internal const string BranchBuild = "360";
        /// <summary>
        /// Major and minor version of the controls, written with a leading "v".
        /// </summary>
        internal const string DevExpressVersion = "v18.2";
    }
}
