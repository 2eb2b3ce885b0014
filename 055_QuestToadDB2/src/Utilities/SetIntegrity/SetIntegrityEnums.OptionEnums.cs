/*
 * Defines the option sets for SET INTEGRITY as enums: access mode, cascade mode, descendent
 * tables, incremental processing, integrity mode, integrity options, online access and query
 * optimization. Each member has a GlobalizedNameAttribute string and an explicit value from 0.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.SetIntegrity
{
    public enum AccessModeEnum
    {
        [GlobalizedNameAttribute("No access")]
        NoAccess = 0,
        [GlobalizedNameAttribute("Read access")]
        ReadAccess = 1
    }

    public enum CascadeModeEnum
    {
        [GlobalizedNameAttribute("Immediate")]
        Immediate = 0,
        [GlobalizedNameAttribute("Deferred")]
        Deferred = 1
    }

    /// <summary>
    /// None sits at 1, not 0, so the default value of this type is ToAllTables; Specify, at 2, is
    /// the option whose text ends in an ellipsis.
    /// </summary>
    public enum DescendentTypesEnum
    {
        [GlobalizedNameAttribute("To all tables")]
        ToAllTables = 0,
        [GlobalizedNameAttribute("None")]
        None = 1,
        [GlobalizedNameAttribute("Specify...")]
        Specify = 2
    }

    public enum IncrementalOptionsEnum
    {
        [GlobalizedNameAttribute("None")]
        None = 0,
        [GlobalizedNameAttribute("Incremental")]
        Incremental = 1,
        [GlobalizedNameAttribute("Not incremental")]
        NotIncremental = 2
    }
    public enum IntegrityModeEnum
    {
        [GlobalizedNameAttribute("Immediate checked")]
        Checked = 0,
        [GlobalizedNameAttribute("Immediate unchecked")]
        Unchecked = 1,
        [GlobalizedNameAttribute("Full access")]
        FullAccess = 2,
        [GlobalizedNameAttribute("Prune")]
        Prune = 3,
        [GlobalizedNameAttribute("Off")]
        Off = 4,

    }
    public enum IntegrityOptionsEnum
    {
        [GlobalizedNameAttribute("All")]
        All = 0,
        [GlobalizedNameAttribute("Specify...")]
        Specify = 1
    }
    /// <summary>
    /// NoAccess and ReadAccess share numbers with AccessModeEnum, but WriteAccess (2) has no member
    /// there, so casting it gives an undefined AccessModeEnum value.
    /// </summary>
    public enum OnlineOptionsEnum
    {
        [GlobalizedNameAttribute("No access")]
        NoAccess = 0,
        [GlobalizedNameAttribute("Read access")]
        ReadAccess = 1,
        [GlobalizedNameAttribute("Write access")]
        WriteAccess = 2
    }

    public enum QueryOptimizationEnum
    {
        [GlobalizedNameAttribute("No")]
        No = 0,
        [GlobalizedNameAttribute("Using refresh deferred table")]
        UsingRefreshDeferredTable = 1
    }
}
