
/*
 * Lists parent link kinds; the UNKNOWN member is 0, so an unset value reads as unknown.
 */
namespace Quest.Toad.DB2.Explain.ZOS
{
    public enum ParentType
    {
        SADB2EXP60_PARENT_TYPE_UNKNOWN,
        SADB2EXP60_PARENT_TYPE_NEXT,
        SADB2EXP60_PARENT_TYPE_QBLOCK,
        SADB2EXP60_PARENT_TYPE_PLANNO,
        SADB2EXP60_PARENT_TYPE_ONE,
        SADB2EXP60_PARENT_TYPE_SKIP,
        SADB2EXP60_PARENT_TYPE_NEXT_SPECIAL
    }
}
