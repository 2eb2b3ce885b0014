/*
 * View free-space setting: Default (0) or Percentage (1), each with a display name. The zero value
 * is Default.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.SA.View
{
    #region public enum FreeSpaceEnum : int
    public enum FreeSpaceEnum : int
    {
        /// <summary>
        /// Default
        /// </summary>
        [GlobalizedNameAttribute("Default")]
        Default = 0,
        /// <summary>
        /// Percentage
        /// </summary>
        [GlobalizedNameAttribute("Percentage")]
        Percentage = 1
    }
    #endregion
}
