using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.EncryptionKey
{
    #region public enum AlterMasterKeyEnum : int
    /// <summary>
    /// Master key alter actions; None is 0 and has no display name, so it works as the unset state
    /// rather than a listed choice.
    /// </summary>
    public enum AlterMasterKeyEnum : int
    {
        None = 0,
        /// <summary>
        /// Add encryption
        /// </summary>
        [GlobalizedNameAttribute("Add encryption")]
        AddEncryption = 1,
        /// <summary>
        /// Modify encryption
        /// </summary>
        [GlobalizedNameAttribute("Modify encryption")]
        ModifyEncryption = 2,
        /// <summary>
        /// Drop encryption
        /// </summary>
        [GlobalizedNameAttribute("Drop encryption")]
        DropEncryption = 3,
        /// <summary>
        /// Regenerate key
        /// </summary>
        [GlobalizedNameAttribute("Regenerate key")]
        RegenerateKey = 4,
        /// <summary>
        /// Recover encryption
        /// </summary>
        [GlobalizedNameAttribute("Recover encryption")]
        RecoverEncryption = 5,
        /// <summary>
        /// Modify owner
        /// </summary>
        [GlobalizedNameAttribute("Modify owner")]
        ModifyOwner = 6,
    }
    #endregion
}
