/*
 * Shared enumerations for the utility screens: a page kind, the utility type and an access level.
 * UtilTypeEnum and UtilAccessEnum give every member a GlobalizedName display text, while
 * UtilPageTypeEnum gives none.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Base{

    public enum UtilPageTypeEnum
    {
        Command,
        Object
    }

    /// <summary>
    /// Unknown is pinned to 0, so a default-initialised field reads as Unknown; later members count
    /// up from it, Backup at 1 through Report at 26.
    /// </summary>
    public enum UtilTypeEnum
    {
        [GlobalizedName("Unknown")]
        Unknown = 0,

        [GlobalizedName("Backup")]
        Backup,

        [GlobalizedName("Import")]
        Import,

        [GlobalizedName("Export")]
        Export,

        [GlobalizedName("Reorg")]
        Reorg,

        [GlobalizedName("Runstats")]
        Runstats,

        /// <summary>
        /// Reorgchk and Statschk display as ReorgCheck and StatsCheck, so display text and member
        /// name differ here.
        /// </summary>
        [GlobalizedName("ReorgCheck")]
        Reorgchk,

        [GlobalizedName("StatsCheck")]
        Statschk,

        [GlobalizedName("Load")]
        Load,

        [GlobalizedName("RedistDBPG")]
        RedistDBPG,

        [GlobalizedName("Rebind")]
        Rebind,

        [GlobalizedName("ListUtils")]
        ListUtils,

        [GlobalizedName("SetIntegrity")]
        SetIntegrity,

        [GlobalizedName("Quiesce")]
        Quiesce,

        [GlobalizedName("Restore")]
        Restore,

        [GlobalizedName("RollForward")]
        RollForward,

        [GlobalizedName("Recover")]
        Recover,

        [GlobalizedName("Copy")]
        Copy,

        [GlobalizedName("Truncate")]
        Truncate,

        [GlobalizedName("CheckData")]
        CheckData,

        [GlobalizedName("Repair")]
        Repair,

        /// <summary>
        /// Display text is the upper-case ADMIN_MOVE_TABLE form, not the member name;
        /// AdminMoveTableUtil follows the same pattern.
        /// </summary>
        [GlobalizedName("ADMIN_MOVE_TABLE")]
        AdminMoveTable,

        [GlobalizedName("ADMIN_MOVE_TABLE_UTIL")]
        AdminMoveTableUtil,

        [GlobalizedName("CheckLob")]
        CheckLob,

        [GlobalizedName("ModifyStatistics")]
        ModifyStatistics,

        [GlobalizedName("ModifyRecovery")]
        ModifyRecovery,

        [GlobalizedName("Report")]
        Report
    }

    /// <summary>
    /// Default is 0, so an unset field of this type reads as Default.
    /// </summary>
    public enum UtilAccessEnum
    {
        [GlobalizedName("Default")]
        Default,

        [GlobalizedName("Read")]
        Read,

        [GlobalizedName("Write")]
        Write,

        [GlobalizedName("None")]
        None
    }
}
