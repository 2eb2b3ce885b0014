/*
 * Column-level LOB compression choices with display names: Default, Off, ZLib1 through ZLib9,
 * FastLZ100 and FastLZ101. Apart from Default, each member's integer value equals the number it
 * displays, so casting to int yields that level directly.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum LOBCompressionColumnEnum : int
    /// <summary>
    /// Default is -1, which leaves Off at 0 as in LOBCompressionTableEnum, where there is no
    /// Default member. The values are not contiguous: 9 is followed by 100, so a range such as 0 to
    /// 9 misses the last two members. Example: FastLZ101 casts to 101 and shows as "101".
    /// </summary>
    public enum LOBCompressionColumnEnum : int
    {
        /// <summary>
        /// Default
        /// </summary>
        [GlobalizedNameAttribute("Default")]
        Default = -1,
        /// <summary>
        /// Off
        /// </summary>
        [GlobalizedNameAttribute("Off")]
        Off = 0,
        /// <summary>
        /// 1
        /// </summary>
        [GlobalizedNameAttribute("1")]
        ZLib1 = 1,
        /// <summary>
        /// 2
        /// </summary>
        [GlobalizedNameAttribute("2")]
        ZLib2 = 2,
        /// <summary>
        /// 3
        /// </summary>
        [GlobalizedNameAttribute("3")]
        ZLib3 = 3,
        /// <summary>
        /// 4
        /// </summary>
        [GlobalizedNameAttribute("4")]
        ZLib4 = 4,
        /// <summary>
        /// 5
        /// </summary>
        [GlobalizedNameAttribute("5")]
        ZLib5 = 5,
        /// <summary>
        /// 6
        /// </summary>
        [GlobalizedNameAttribute("6")]
        ZLib6 = 6,
        /// <summary>
        /// 7
        /// </summary>
        [GlobalizedNameAttribute("7")]
        ZLib7 = 7,
        /// <summary>
        /// 8
        /// </summary>
        [GlobalizedNameAttribute("8")]
        ZLib8 = 8,
        /// <summary>
        /// 9
        /// </summary>
        [GlobalizedNameAttribute("9")]
        ZLib9 = 9,
        /// <summary>
        /// 100
        /// </summary>
        [GlobalizedNameAttribute("100")]
        FastLZ100 = 100,
        /// <summary>
        /// 101
        /// </summary>
        [GlobalizedNameAttribute("101")]
        FastLZ101 = 101,
    }
    #endregion
}
