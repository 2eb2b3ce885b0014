/*
 * Login policy switch: Off is 0 and On is 1, and both display in uppercase.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.SA.LoginPolicy
{
    #region public enum OffOnEnum : int
    public enum OffOnEnum : int
    {
        /// <summary>
        /// OFF
        /// </summary>
        [GlobalizedNameAttribute("OFF")]
        Off = 0,
        /// <summary>
        /// ON
        /// </summary>
        [GlobalizedNameAttribute("ON")]
        On = 1
    }
    #endregion
}
