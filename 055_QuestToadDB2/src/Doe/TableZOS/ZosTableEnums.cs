/*
 * Lists the choices for z/OS table and column options, each member paired with a GlobalizedName
 * text except TabColDfltEnum.Null. Values count up from 0 in declaration order, so the first
 * member of each enum is also its default value. The column enums are the types behind
 * IZosTableColumnUIProperties members.
 */
using System.Text;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    /// <summary>
    /// Values run None 0, Changes 1, Any 2.
    /// </summary>
    public enum AuditingEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Table SQL Changes")]
        Changes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Any table access")]
        Any
    };

    /// <summary>
    /// This has only None and Changes, and it is a different type from the LuwTableProperties one.
    /// </summary>
    public enum DataCaptureEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Table SQL Changes")]
        Changes
    };

    /// <summary>
    /// Its single member is value 0.
    /// </summary>
    public enum DisableEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Disable")]
        Drop
    };

    /// <summary>
    /// Its single member is value 0.
    /// </summary>
    public enum DropEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Drop")]
        Drop
    };

    /// <summary>
    /// None is 0, so an unset encoding reads as None.
    /// </summary>
    public enum EncodingEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("ASCII")]
        Ascii,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("EBCDIC")]
        Ebcdic,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Unicode")]
        Unicode
    };

    /// <summary>
    /// This is the type of the LOBUnitEnum column member; the units run from Bytes at 0 to
    /// Gigabytes at 3.
    /// </summary>
    public enum LOBSizeTypeEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Bytes")]
        Bytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Kilobytes")]
        Kilobytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Megabytes")]
        Megabytes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Gigabytes")]
        Gigabytes
    };

    public enum PageNumEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Relative")]
        Relative,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Absolute")]
        Absolute
    };

    /// <summary>
    /// ASC is 0 and is the default for PartColOrder.
    /// </summary>
    public enum PartColumnOrderEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Ascending")]
        ASC,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Descending")]
        DESC
    };

    /// <summary>
    /// Null comes last, at value 5, so adding a member before it changes its integer.
    /// </summary>
    public enum TabColDfltEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Default")]
        Default,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Security Label")]
        SecurityLabel,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Field Procedure")]
        FieldProc,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Generated")]
        Gerenated,
        // names the DB2 plug-in uses
        Null,
    };

    /// <summary>
    /// Const is 0, so an unset EnumDfltVal reads as the user-defined constant, not as NONE, which
    /// is 5.
    /// </summary>
    public enum TabColDfltValEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("<user-defined>")]
        Const,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("USER")]
        User,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("SESSION_USER")]
        SessionUser,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CURRENT SQLID")]
        Current_SQLID,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("NULL")]
        NULL,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("None")]
        NONE
    };

    /// <summary>
    /// None carries an empty text, so it shows nothing, and it is value 0.
    /// </summary>
    public enum TabColSubTypeEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Bit")]
        Bit,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("SBCS")]
        SBCS,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Mixed")]
        Mixed,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CCSID 1200")]
        CCSID_1200,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("CCSID 1208")]
        CCSID_1208
    };
}
