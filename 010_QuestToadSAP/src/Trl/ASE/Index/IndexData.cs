/*
 * Holds the settings of one table index as settable properties, with no behaviour of its own; the
 * identity gap and creation date are nullable, so they can stay null instead of taking a default
 * value.
 */
using System;


namespace Quest.Toad.SAP.Trl.ASE.Index
{
    public sealed class IndexData
    {
        #region Properties

        public bool UniqueIndex { get; set; }

        public string Columns { get; set; }

        public string Orders { get; set; }

        public bool Constraint { get; set; }

        public bool ClusteredIndex { get; set; }

        public bool OnPrimaryKey { get; set; }

        public bool SuspectIndex { get; set; }

        public bool IndexIncludesIdentity { get; set; }

        public int? IdentityGap { get; set; }

        public bool NameNotSpecified { get; set; }

        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// Held as a plain integer, unlike the boolean flags around it.
        /// </summary>
        public int Status2 { get; set; }

        public bool TableIsAllPagesLocking { get; set; }

        public string TableName { get; set; }

        public string TableOwner { get; set; }

        public bool IsLocalIndex { get; set; }

        public bool IsCompressed { get; set; }
        #endregion
    }
}
