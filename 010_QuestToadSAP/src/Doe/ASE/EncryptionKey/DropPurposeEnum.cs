using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
    #region public enum DropPurposeEnum : int
    /// <summary>
    /// Drop purpose choices; display names keep the server keyword spelling, such as
    /// automatic_startup.
    /// </summary>
    public enum DropPurposeEnum : int
    {
        /// <summary>
        /// for user
        /// </summary>
        [GlobalizedNameAttribute("For user")]
        ForUser = 0,
        /// <summary>
        /// for recovery
        /// </summary>
        [GlobalizedNameAttribute("for recovery")]
        ForRecovery = 1,
        /// <summary>
        /// for automatic startup
        /// </summary>
        [GlobalizedNameAttribute("for automatic_startup")]
        ForAutomaticStartup = 2,
    }
    #endregion
}
