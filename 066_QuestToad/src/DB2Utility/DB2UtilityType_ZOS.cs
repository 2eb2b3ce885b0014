/*
 * Values differ from UtilityInd: Load is 1 here but 0 there.
 */
namespace Quest.Toad.DB2Utility
{
	public enum DB2UtilityType_ZOS
    {
        Unload,
        Load,
        CheckData,
        Rebind,
        Runstats,
        Reorg
    }
}
