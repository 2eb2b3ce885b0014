/*
 * Lists the two backup verification choices, CRC (0) and read after write (1), each with the
 * display name that GlobalizedNameAttribute supplies.
 */
using Quest.Toad.Util;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.SAP.Doe.ASE.Database
{
    #region public enum BackupVerifyEnum : int
    public enum BackupVerifyEnum : int
    {
        /// <summary>
        /// CRC
        /// </summary>
        [GlobalizedNameAttribute("CRC")]
        CRC = 0,
        /// <summary>
        /// Read after write
        /// </summary>
        [GlobalizedNameAttribute("Read after write")]
        ReadAfterWrite = 1,
    }
    #endregion
}
