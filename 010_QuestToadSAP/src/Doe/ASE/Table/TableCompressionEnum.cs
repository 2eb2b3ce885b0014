/*
 * Table compression choices with display names: None 0, Row 1, Page 2. Here None is the zero
 * value, unlike IndexCompressionEnum, where 0 is Default and None is 2.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    #region public enum TableCompressionEnum : int
    public enum TableCompressionEnum : int
    {
        /// <summary>
        /// None
        /// </summary>
        [GlobalizedNameAttribute("None")]
        None = 0,
        /// <summary>
        /// Row
        /// </summary>
        [GlobalizedNameAttribute("Row")]
        Row = 1,
        /// <summary>
        /// Page
        /// </summary>
        [GlobalizedNameAttribute("Page")]
        Page = 2,
    }
    #endregion
}
