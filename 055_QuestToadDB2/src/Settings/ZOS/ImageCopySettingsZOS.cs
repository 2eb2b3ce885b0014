using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>Image copy data set options (COPYDDN, RECOVERYDDN).</summary>
    [Serializable]
    public sealed class ImageCopySettingsZOS
    {
        /// <summary>Whether a local primary image copy is made (COPYDDN first data set).</summary>
        public bool DoCopyLclPrimary { get; set; } = true;

        /// <summary>TEMPLATE of the local primary copy.</summary>
        public string CopyLclPrimaryTemplate { get; set; }

        /// <summary>Whether a local backup copy is made.</summary>
        public bool DoCopyLclSecondary { get; set; }

        /// <summary>TEMPLATE of the local backup copy.</summary>
        public string CopyLclSecondaryTemplate { get; set; }

        /// <summary>Whether a recovery-site primary copy is made (RECOVERYDDN).</summary>
        public bool DoCopyRmtPrimary { get; set; }

        /// <summary>TEMPLATE of the recovery-site primary copy.</summary>
        public string CopyRmtPrimaryTemplate { get; set; }

        /// <summary>Whether a recovery-site backup copy is made.</summary>
        public bool DoCopyRmtSecondary { get; set; }

        /// <summary>TEMPLATE of the recovery-site backup copy.</summary>
        public string CopyRmtSecondaryTemplate { get; set; }
    }
}
