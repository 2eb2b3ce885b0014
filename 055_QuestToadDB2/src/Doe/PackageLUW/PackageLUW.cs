/*
 * Declares the enumerations for LUW package options, with most members tagged with a
 * GlobalizedName string. Every enum except OptProfileEnum starts with Default at ordinal 0, so
 * default(T) leaves the option at Default; OptProfileEnum starts with None instead. ReoptEnum,
 * ResolveEnum and ValidateEnum end with members that have no attribute, placed under the plug-in
 * names comment, so those members come after the displayed ones in ordinal order.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PackageLUW
{
    #region package LUW enums

    public enum BlockingEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Unambiguous")]
        Unambig,
        [GlobalizedName("All")]
        All,
        [GlobalizedName("No")]
        No
    }

    /// <summary>
    /// This is a separate type from the z/OS enum of the same name. Here Use is 1 and Wait is 2,
    /// while the z/OS enum has WaitForOutcome at 1 and UseCurrentlyCommitted at 2.
    /// </summary>
    public enum ConcurrentAccessResolutionEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Use currently committed")]
        Use,
        [GlobalizedName("Wait for outcome")]
        Wait
    }

    /// <summary>
    /// DEF is an option of its own, shown as "Database territory code format", and is not the same
    /// as Default: Default is ordinal 0 and DEF is ordinal 1.
    /// </summary>
    public enum DateTimeEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Database territory code format")]
        DEF,
        [GlobalizedName("Europe")]
        EUR,
        [GlobalizedName("ISO")]
        ISO,
        [GlobalizedName("Japanese industrial")]
        JIS,
        [GlobalizedName("Local")]
        LOC,
        [GlobalizedName("USA")]
        USA
    }

    public enum ExplainEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("No")]
        No,
        [GlobalizedName("All")]
        All,
        [GlobalizedName("Reopt")]
        Reopt,
        [GlobalizedName("Yes")]
        Yes,
        [GlobalizedName("Only")]
        Only
    }

    public enum IsolationEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Repeatable read")]
        RR,
        [GlobalizedName("Read stability")]
        RS,
        [GlobalizedName("Cursor stability")]
        CS,
        [GlobalizedName("Uncommited read")]
        UR
    }

    public enum OptProfileEnum
    {
        [GlobalizedName("None")]
        None,
        [GlobalizedName("Specified")]
        Specified
    }

    /// <summary>
    /// Ordinals do not match the optimization level because Default takes 0 and levels 4, 6 and 8
    /// have no member: queryOpt0 is 1, queryOpt5 is 5 and queryOpt7 is 6, so the level comes from
    /// the display string, not the integer value.
    /// </summary>
    public enum QueryOptEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("0")]
        queryOpt0,
        [GlobalizedName("1")]
        queryOpt1,
        [GlobalizedName("2")]
        queryOpt2,
        [GlobalizedName("3")]
        queryOpt3,
        [GlobalizedName("5")]
        queryOpt5,
        [GlobalizedName("7")]
        queryOpt7,
        [GlobalizedName("9")]
        queryOpt9
    }

    /// <summary>
    /// None displays as "Never". Na, at ordinal 4, has no display string.
    /// </summary>
    public enum ReoptEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Never")]
        None,
        [GlobalizedName("Always")]
        Always,
        [GlobalizedName("On first run only")]
        Once,
        // names the DB2 plug-in uses
        Na,
    }

    public enum ResolveEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Any")]
        Any,
        [GlobalizedName("Conservative")]
        Conservative,
        // names the DB2 plug-in uses
        Na,
    }

    public enum SQLErrorEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Check")]
        Check,
        [GlobalizedName("Continue")]
        Continue,
        [GlobalizedName("No Package")]
        NoPackage
    }

    /// <summary>
    /// No and Yes, ordinals 3 and 4, carry no GlobalizedName and come after Bind.
    /// </summary>
    public enum ValidateEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Run")]
        Run,
        [GlobalizedName("Bind")]
        Bind,
        // names the DB2 plug-in uses
        No,
        Yes,
    }

    #endregion
}
