/*
 * Who a procedure executes as: owner (0) or caller (1). The member names are lowercase, while
 * their display names from GlobalizedNameAttribute are capitalized.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Procedure
{
    #region public enum ExecuteAsActionEnum : int
    public enum ExecuteAsActionEnum : int
    {
        /// <summary>
        /// Owner
        /// </summary>
        [GlobalizedNameAttribute("Owner")]
        owner = 0,
        /// <summary>
        /// Caller
        /// </summary>
        [GlobalizedNameAttribute("Caller")]
        caller = 1,
    }
    #endregion
}
