/*
 * Match option choices None, Full and Partial, valued 0 to 2. None is displayed as "(default)"
 * rather than "None".
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum MatchEnum : int
    public enum MatchEnum : int
    {
        /// <summary>
        /// (default)
        /// </summary>
        [GlobalizedNameAttribute("(default)")]
        None = 0,
        /// <summary>
        /// FULL
        /// </summary>
        [GlobalizedNameAttribute("FULL")]
        Full = 1,
        /// <summary>
        /// PARTIAL
        /// </summary>
        [GlobalizedNameAttribute("PARTIAL")]
        Partial = 2
    }
    #endregion
}
