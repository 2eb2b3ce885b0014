/*
 * Match option choices None 0, Full 1 and Partial 2. Names, values and display text are the same
 * as the ASE MatchEnum, but it is a separate type, so values need a cast between the two.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.SA.Table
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
