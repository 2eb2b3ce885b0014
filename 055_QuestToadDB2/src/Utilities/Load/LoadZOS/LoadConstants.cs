/*
 * Option lists for the z/OS load utility: data format, encoding, float format, DECFLOAT rounding,
 * selection criteria and string types, statistics, copy type, parallelism and share level. Every
 * member carries a GlobalizedName attribute with its display text, and none sets an explicit
 * value, so each enum counts from 0 in declaration order and its first member is the default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Load.LoadZOS
{
    /// <summary>
    /// NONE is 0, so an unset format reads as None rather than Unload.
    /// </summary>
    public enum LoadDataFormatEnum
    {
        [GlobalizedName("None")]
        NONE,

        [GlobalizedName("Unload")]
        UNLOAD,

        [GlobalizedName("SQL/DS")]
        SQLDS
    }

    public enum LoadDataTypeEnum
    {
        [GlobalizedName("EBCDIC")]
        EBCDIC,

        [GlobalizedName("ASCII")]
        ASCII,
        
        [GlobalizedName("UNICODE")]
        UNICODE
    }

    public enum LoadFloatFormatEnum
    {
        [GlobalizedName("S390")]
        S390,

        [GlobalizedName("IEEE")]
        IEEE
    }

    /// <summary>
    /// NONE comes first at 0, and the seven rounding modes follow at 1 through 7, ROUND_CEILING to
    /// ROUND_UP.
    /// </summary>
    public enum LoadDecfloatRoundModeEnum
    {
        [GlobalizedName("None")]
        NONE,
      
        [GlobalizedName("ROUND_CEILING")]
        ROUND_CEILING,

        [GlobalizedName("ROUND_DOWN")]
        ROUND_DOWN,

        [GlobalizedName("ROUND_FLOOR")]
        ROUND_FLOOR,

        [GlobalizedName("ROUND_HALF_DOWN")]
        ROUND_HALF_DOWN,

        [GlobalizedName("ROUND_HALF_EVEN")]
        ROUND_HALF_EVEN,

        [GlobalizedName("ROUND_HALF_UP")]
        ROUND_HALF_UP,

        [GlobalizedName("ROUND_UP")]
        ROUND_UP
    }

    public enum LoadCriteriaTypeEnum
    {
        [GlobalizedName("Field")]
        Field,

        [GlobalizedName("Position")]
        Position
    }

    /// <summary>
    /// Graphic, at 2, has no counterpart in LoadStringTypeEnum, which repeats only the first two
    /// choices in upper case.
    /// </summary>
    public enum LoadCriteriaStringTypeEnum
    {
        [GlobalizedName("Character")]
        Character,

        [GlobalizedName("Hexadecimal")]
        Hexadecimal,

        [GlobalizedName("Graphic")]
        Graphic
    }

    public enum LoadStringTypeEnum
    {
        [GlobalizedName("Character")]
        CHARACTER,

        [GlobalizedName("Hexadecimal")]
        HEXADECIMAL
    }

    /// <summary>
    /// None is last at 3, so a default-initialised value is All, not None.
    /// </summary>
    public enum LoadStatisticsTypeEnum
    {
        [GlobalizedName("All")]
        All,

        [GlobalizedName("Space")]
        Space,
        
        [GlobalizedName("Access path")]
        AccessPath,

        [GlobalizedName("None")]
        None
    }

    /// <summary>
    /// Same members and order as CopyObjCopyTypeEnum, so a value keeps its meaning when read as
    /// either type.
    /// </summary>
    public enum LoadObjCopyTypeEnum
    {
        [GlobalizedName("Yes")]
        Yes,

        [GlobalizedName("No")]
        No,

        [GlobalizedName("Change limit any")]
        ChangeLimitAny,

        [GlobalizedName("Change limit")]
        ChangeLimit
    }

    public enum LoadObjParallelEnum
    {
        [GlobalizedName("None")]
        None,

        [GlobalizedName("Copy determined")]
        CopyDetermined,

        [GlobalizedName("Object Limit")]
        ObjectLimit
    }

    /// <summary>
    /// Unlike the Reference and Change share levels of the other utilities, the first member here
    /// is None.
    /// </summary>
    public enum LoadShrLevelEnum
    {
        [GlobalizedName("None")]
        None,

        [GlobalizedName("Change")]
        Change
    }
}
