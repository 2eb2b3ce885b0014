/*
 * Eleven WITHOUT_ options, implicitly numbered 0 to 10 in declaration order, so inserting a member
 * renumbers every later one.
 */
namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    public enum WithOut_Date_Enum
    {
        WITHOUT_AUTO_MERGE,

        WITHOUT_HISTORY,

        WITHOUT_NO_LOGGING,

        WITHOUT_PARTITION,

        WITHOUT_SCHEMA_FLEXIBILITY,

        WITHOUT_UNLOAD,

        WITHOUT_PRELOAD,

        WITHOUT_UNLOAD_PRIORITY,

        WITHOUT_INDEX,

        WITHOUT_FUZZY_SEARCH_INDEX,

        WITHOUT_FUZZY_SEARCH_MODE
    }
}
