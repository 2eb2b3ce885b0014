/*
 * Erase-residual setting with display names: Default 0, On 1, Off 2. Default is the zero value and
 * carries HideForAlter, so Off is stored and compared as 2, not 0.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum EraseResidualEnum : int
    public enum EraseResidualEnum : int
    {
        /// <summary>
        /// Default
        /// </summary>
        [Quest.Toad.SAP.Util.HideForAlter]
        [GlobalizedNameAttribute("Default")]
        Default = 0,
        /// <summary>
        /// On
        /// </summary>
        [GlobalizedNameAttribute("On")]
        On = 1,
        /// <summary>
        /// Off
        /// </summary>
        [GlobalizedNameAttribute("Off")]
        Off = 2,
    }
    #endregion
}
