using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum HashingEnum : int
    /// <summary>
    /// Hashing has no display name attribute, unlike the other two members.
    /// </summary>
    public enum HashingEnum : int
    {
        /// <summary>
        /// No Hashing
        /// </summary>
        [GlobalizedNameAttribute("No Hashing")]
        NoHashing = 0,
        /// <summary>
        /// Partial Hashing
        /// </summary>
        [GlobalizedNameAttribute("Partial Hashing")]
        PartialHashing = 1,
        /// <summary>
        /// Hashing
        /// </summary>
        Hashing = 2
    }
    #endregion
}
