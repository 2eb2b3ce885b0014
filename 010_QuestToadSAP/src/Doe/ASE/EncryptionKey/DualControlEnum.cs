/*
 * Two-state choice for an encryption key between no dual control (0) and dual control (1), each
 * tagged with a display name by GlobalizedNameAttribute.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
    #region public enum DualControlEnum : int
    public enum DualControlEnum : int
    {
        /// <summary>
        /// No dual control
        /// </summary>
        [GlobalizedNameAttribute("No dual control")]
        NoDualControl = 0,
        /// <summary>
        /// Dual control
        /// </summary>
        [GlobalizedNameAttribute("Dual control")]
        DualControl = 1,
    }
    #endregion
}
