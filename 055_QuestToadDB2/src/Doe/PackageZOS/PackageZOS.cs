/*
 * Declares the enumerations for z/OS package options, with most members tagged with a
 * GlobalizedName string. Several options come in per-version pairs, such as ContentEnumV8/V9,
 * DBProtocolEnum/V10 and ReoptEnumV8/V9, where the later enum adds or drops members. A shared
 * member name can therefore have different ordinals: Once is 2 in ReoptEnumV8 and 3 in
 * ReoptEnumV9. Many enums here have no Default member, so default(T) is the first listed value,
 * for example SQLErrorEnum.NoPackage or ImmedWriteEnum.Yes.
 */
using System;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
    #region package z/OS enums

    /// <summary>
    /// None is ordinal 0 and the default. AccessPathReuseEnum below uses the same names without
    /// Warn, so Error is 2 here but 1 there.
    /// </summary>
    public enum AccessPathCompareEnum
    {
        [GlobalizedName("None")]
        None,
        [GlobalizedName("Warn")]
        Warn,
        [GlobalizedName("Error")]
        Error
    }

    public enum AccessPathReuseEnum
    {
        [GlobalizedName("None")]
        None,
        [GlobalizedName("Error")]
        Error
    }

    public enum ActionEnum
    {
        [GlobalizedName("Replace")]
        Replace,
        [GlobalizedName("Add")]
        Add
    }

    /// <summary>
    /// There is no Default member, so an unassigned value is V10R1.
    /// </summary>
    public enum ApplicationCompatibilityEnum
    {
        [GlobalizedName("V10R1")]
        V10R1,
        [GlobalizedName("V11R1")]
        V11R1
    }

    /// <summary>
    /// Specified, ordinal 4, displays as "Specified value"; the enum holds no CCSID number itself.
    /// </summary>
    public enum CCSIDEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("ASCII")]
        ASCII,
        [GlobalizedName("EBCDIC")]
        EBCDIC,
        [GlobalizedName("UNICODE")]
        Unicode,
        [GlobalizedName("Specified value")]
        Specified
    }

    public enum ConcentrateStatementsEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Off")]
        Off,
        [GlobalizedName("With literals")]
        WithLiterals
    }

    /// <summary>
    /// Blank is ordinal 0 and displays as an empty string. The order differs from the LUW enum of
    /// the same name: WaitForOutcome is 1 here, while Wait is 2 there.
    /// </summary>
    public enum ConcurrentAccessResolutionEnum
    {
        [GlobalizedName("")]
        Blank,
        [GlobalizedName("Wait for outcome")]
        WaitForOutcome,
        [GlobalizedName("Use currently committed")]
        UseCurrentlyCommitted
    }

    /// <summary>
    /// GENERIC, ordinal 10, has no display string and comes after Unknown at 9.
    /// </summary>
    public enum ConnectionTypeEnum
    {
        [GlobalizedName("Batch")]
        Batch,
        [GlobalizedName("CICS")]
        CICS,
        [GlobalizedName("DB2Call")]
        DB2Call,
        [GlobalizedName("DLIBatch")]
        DLIBatch,
        [GlobalizedName("IMS")]
        IMS,
        [GlobalizedName("IMSBMP")]
        IMSBMP,
        [GlobalizedName("IMSMPP")]
        IMSMPP,
        [GlobalizedName("Remote")]
        Remote,
        [GlobalizedName("RRSAF")]
        RRSAF,
        [GlobalizedName("Unkown")]
        Unknown,
        // names the DB2 plug-in uses
        GENERIC,
    }

    /// <summary>
    /// V8 and V9 share Member 0 and Copy 1. Deploy, ordinal 2, exists only in ContentEnumV9.
    /// </summary>
    public enum ContentEnumV8
    {
        [GlobalizedName("Specified DBRM member")]
        Member,
        [GlobalizedName("Copy existing Package")]
        Copy
    }

    public enum ContentEnumV9
    {
        [GlobalizedName("Specified DBRM member")]
        Member,
        [GlobalizedName("Copy existing Package")]
        Copy,
        [GlobalizedName("Deploy native SQL Procedure")]
        Deploy
    }

    public enum DBProtocolEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("DRDA")]
        DRDA,
        [GlobalizedName("Private")]
        Private
    }

    /// <summary>
    /// The V10 variant drops Private and keeps Default 0 and DRDA 1, the same ordinals as in
    /// DBProtocolEnum.
    /// </summary>
    public enum DBProtocolEnumV10
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("DRDA")]
        DRDA
    }

    public enum DeferPrepareEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("No")]
        No,
        [GlobalizedName("Yes")]
        Yes,
        [GlobalizedName("Inherit from plan")]
        InheritFromPlan,
    }

    /// <summary>
    /// One is ordinal 0 and the default. Default and None, ordinals 2 and 3, have no display
    /// string, so Default here is not the zero value as it is in most enums.
    /// </summary>
    public enum DegreeEnum
    {
        [GlobalizedName("1")]
        One,
        [GlobalizedName("Any")]
        Any,
        // names the DB2 plug-in uses
        Default,
        None,
    }

    public enum DynamicRulesEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Run")]
        Run,
        [GlobalizedName("Bind")]
        Bind,
        [GlobalizedName("DefineBind")]
        DefineBind,
        [GlobalizedName("DefineRun")]
        DefineRun,
        [GlobalizedName("InvokeBind")]
        InvokeBind,
        [GlobalizedName("InvokeRun")]
        InvokeRun,
    }

    public enum ExplainEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("No")]
        No,
        [GlobalizedName("Yes")]
        Yes,
        [GlobalizedName("Only")]
        Only
    }

    public enum FlagEnum
    {
        [GlobalizedName("Informational, warning, error, and completion")]
        I,
        [GlobalizedName("Warning, error, and completion")]
        W,
        [GlobalizedName("Error and completion")]
        E,
        [GlobalizedName("Completion only")]
        C
    }

    /// <summary>
    /// Blank is ordinal 0 and displays as an empty string, so an unassigned value is neither No nor
    /// Yes.
    /// </summary>
    public enum GetAccelArchiveEnum
    {
        [GlobalizedName("")]
        Blank,
        [GlobalizedName("No")]
        No,
        [GlobalizedName("Yes")]
        Yes
    }

    /// <summary>
    /// Yes is ordinal 0, so an unassigned ImmedWriteEnum reads as Yes.
    /// </summary>
    public enum ImmedWriteEnum
    {
        [GlobalizedName("Yes")]
        Yes,
        [GlobalizedName("No")]
        No,
        [GlobalizedName("Inherit from plan")]
        InheritFromPlan,
        [GlobalizedName("PH1")]
        PH1
    }

    /// <summary>
    /// This matches the LUW IsolationEnum for ordinals 0 to 4 and adds NC at ordinal 5.
    /// </summary>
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
        UR,
        [GlobalizedName("No commit")]
        NC
    }

    public enum OptionsEnum
    {
        [GlobalizedName("Composite")]
        Composite,
        [GlobalizedName("Command")]
        Command
    }

    public enum PlanmgmtEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Off")]
        Off,
        [GlobalizedName("Basic")]
        Basic,
        [GlobalizedName("Extended")]
        Extended
    }

    public enum PlanmgmtScopeEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("All")]
        All,
        [GlobalizedName("Inactive")]
        Inactive
    }

    /// <summary>
    /// Blank (0, empty display string) and None (1, displayed "None") are separate values, and
    /// Blank is the default.
    /// </summary>
    public enum QueryAccelerationEnum
    {
        [GlobalizedName("")]
        Blank,
        [GlobalizedName("None")]
        None,
        [GlobalizedName("Enable")]
        Enable,
        [GlobalizedName("Enable with failback")]
        EnableWithFailback,
        [GlobalizedName("Eligible")]
        Eligible,
        [GlobalizedName("All")]
        All
    }

    public enum ReleaseEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Commit")]
        Commit,
        [GlobalizedName("Deallocate")]
        Deallocate,
        [GlobalizedName("Inherit from plan")]
        InheritFromPlan
    }

    /// <summary>
    /// The V9 variant inserts Auto at 2, which moves Once from 2 to 3.
    /// </summary>
    public enum ReoptEnumV8
    {
        [GlobalizedName("Never")]
        None,
        [GlobalizedName("Always")]
        Always,
        [GlobalizedName("On first run only")]
        Once
    }

    public enum ReoptEnumV9
    {
        [GlobalizedName("Never")]
        None,
        [GlobalizedName("Always")]
        Always,
        [GlobalizedName("Automatically")]
        Auto,
        [GlobalizedName("On first run only")]
        Once
    }

    public enum RoundingEnum
    {
        [GlobalizedName("Default")]
        Default,
        [GlobalizedName("Ceiling")]
        Ceiling,
        [GlobalizedName("Down")]
        Down,
        [GlobalizedName("Floor")]
        Floor,
        [GlobalizedName("Half Down")]
        HalfDown,
        [GlobalizedName("Half Even")]
        HalfEven,
        [GlobalizedName("Half Up")]
        HalfUp,
        [GlobalizedName("Up")]
        Up
    }

    /// <summary>
    /// The order here is reversed from the LUW SQLErrorEnum and there is no Default member:
    /// NoPackage is 0 and the default here, while in the LUW enum it is 3.
    /// </summary>
    public enum SQLErrorEnum
    {
        [GlobalizedName("No Package")]
        NoPackage,
        [GlobalizedName("Continue")]
        Continue,
        [GlobalizedName("Check")]
        Check
    }

    #endregion
}
