/*
 * Options for the check data utility: the action on error, the scope and the share level, each
 * member with a GlobalizedName display text. Report, Pending and Reference are 0 and so are the
 * default values of their types.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckData
{
    public enum CheckDataErrorActionEnum
    {
        [GlobalizedName("Report")]
        Report,

        [GlobalizedName("Invalidate")]
        Invalidate
    }

    public enum CheckDataScopeEnum
    {
        [GlobalizedName("Pending")]
        Pending,

        [GlobalizedName("Aux only")]
        AuxOnly,

        [GlobalizedName("All")]
        All,

        [GlobalizedName("Ref only")]
        RefOnly,

        [GlobalizedName("XML schema only")]
        XmlSchemaOnly
    }

    public enum CheckDataShrLevelEnum
    {
        [GlobalizedName("Reference")]
        Reference,

        [GlobalizedName("Change")]
        Change
    }
}
