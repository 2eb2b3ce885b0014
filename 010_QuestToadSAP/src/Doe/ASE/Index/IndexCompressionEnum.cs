/*
 * Index compression choices with display names: Default 0, Page 1, None 2. Only Default carries
 * HideForAlter, and the zero value is Default, not None.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Index
{
    #region public enum IndexCompressionEnum : int
    public enum IndexCompressionEnum : int
    {
        /// <summary>
        /// Default
        /// </summary>
        [Quest.Toad.SAP.Util.HideForAlter]
        [GlobalizedNameAttribute("Default")]
        Default = 0,
        /// <summary>
        /// Page
        /// </summary>
        [GlobalizedNameAttribute("Page")]
        Page = 1,
        /// <summary>
        /// None
        /// </summary>
        [GlobalizedNameAttribute("None")]
        None = 2,
    }
    #endregion
}
