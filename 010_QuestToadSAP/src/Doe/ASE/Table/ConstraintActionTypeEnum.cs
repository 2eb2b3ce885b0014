using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum ConstraintActionEnum : int
    /// <summary>
    /// Referential action choices; values are explicit, so reordering does not change them.
    /// </summary>
    public enum ConstraintActionEnum : int
    {
        /// <summary>
        /// Restrict
        /// </summary>
        [GlobalizedNameAttribute("Restrict")]
        Restrict = 0,
        /// <summary>
        /// Cascade
        /// </summary>
        [GlobalizedNameAttribute("Cascade")]
        Cascade = 1,
        /// <summary>
        /// Set Null
        /// </summary>
        [GlobalizedNameAttribute("Set Null")]
        SetNull = 2,
        /// <summary>
        /// No Action
        /// </summary>
        [GlobalizedNameAttribute("No Action")]
        NoAction = 3,
        /// <summary>
        /// Set Default
        /// </summary>
        [GlobalizedNameAttribute("Set Default")]
        SetDefault = 4,
    }
    #endregion
}
