/*
 * Procedure WITH option choices, each with a display name: None (0), Recompile (1) and Execute as
 * (2). The zero value, and so the value of an uninitialized field, is None.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Procedure
{
    #region public enum WithActionEnum : int
    public enum WithActionEnum : int
    {
        /// <summary>
        /// None
        /// </summary>
        [GlobalizedNameAttribute("None")]
        None = 0,
        /// <summary>
        /// Recompile
        /// </summary>
        [GlobalizedNameAttribute("Recompile")]
        Recompile = 1,
        /// <summary>
        /// Execute as
        /// </summary>
        [GlobalizedNameAttribute("Execute as")]
        ExecuteAs = 2,
    }
    #endregion
}
