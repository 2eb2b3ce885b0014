/*
 * Options for the recover utility: scale, site and source. Each member carries a GlobalizedName
 * display text except PRIMARYONLY.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Recover{
    
    /// <summary>
    /// enum for scale of RECOVER UTILITY
    /// </summary>
    public enum RecoverScaleEnum
    {
        [GlobalizedName("All")]
        All,

        [GlobalizedName("Partition")]
        Partition,

        [GlobalizedName("Data set")]
        Dataset,

        [GlobalizedName("Page")]
        Page
    }

    /// <summary>
    /// Default is 0, then LOCALSITE at 1 and RECOVERYSITE at 2, shown as Local and Recovery.
    /// </summary>
    public enum RecoverSiteEnum
    {
        [GlobalizedName("Default")]
        Default,

        [GlobalizedName("Local")]
        LOCALSITE,

        [GlobalizedName("Recovery")]
        RECOVERYSITE
    }

    /// <summary>
    /// Upper-case member names display as plain words, such as TOCOPY shown as Image copy;
    /// PRIMARYONLY, at 4, has no display name.
    /// </summary>
    public enum RecoverSourceEnum
    {
        [GlobalizedName("Image copy")]
        TOCOPY,

        [GlobalizedName("Last image copy")]
        TOLASTCOPY,

        [GlobalizedName("Last full image copy")]
        TOLASTFULLCOPY,

        [GlobalizedName("Error range")]
        ERRORRANGE,
        // names the DB2 plug-in uses
        PRIMARYONLY,
    }
}
