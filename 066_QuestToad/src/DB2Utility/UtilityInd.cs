/*
 * Utility kinds numbered by declaration order, starting with Load at 0.
 */
using System;

namespace Quest.Toad.DB2Utility
{
    [Serializable]
    public enum UtilityInd
    {
        Load,
        Unload,
        RunStats,
        Rebind, 
        CheckData,
        Import, 
        Export,
        Reorg,
        Copy,
        Rebuild,
        /// <summary>
        /// Rebuild is implicitly 9, so 10 continues the sequence; any member inserted earlier would
        /// make two members share 10.
        /// </summary>
        ReorgTb = 10,
    }
}
