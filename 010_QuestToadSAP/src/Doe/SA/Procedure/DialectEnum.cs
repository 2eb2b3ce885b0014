/*
 * Procedure dialect choices with display names: WATCOM (0, shown as Watcom) and TSQL (1, shown as
 * T-SQL). The zero value, and so the default, is WATCOM.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.SA.Procedure
{
    #region public enum DialectEnum : int
    public enum DialectEnum : int
    {
        /// <summary>
        /// Watcom
        /// </summary>
        [GlobalizedNameAttribute("Watcom")]
        WATCOM = 0,
        /// <summary>
        /// T-SQL
        /// </summary>
        [GlobalizedNameAttribute("T-SQL")]
        TSQL = 1
    }
    #endregion
}
