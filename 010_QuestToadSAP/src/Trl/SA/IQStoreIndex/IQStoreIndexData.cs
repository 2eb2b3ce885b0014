/*
 * Holds the properties of one IQ store index. IQStoreIndexListTrl fills the unique flag, dbspace,
 * table, owner, comment, type, columns, delimiter and limit. The remaining properties keep their
 * defaults there.
 */
using System;

namespace Quest.Toad.SAP.Trl.SA.IQStoreIndex
{
    public sealed class IQStoreIndexData
    {
        public IQStoreIndexData() { }

        public Boolean UniqueIndex { get; set; }
        public Boolean ClusteredIndex { get; set; }
        public Boolean OnPrimaryKey { get; set; }
        public Boolean SuspectIndex { get; set; }
        public Boolean IndexIncludesIdentity { get; set; }
        public int? IdentityGap { get; set; }
        public Boolean NameNotSpecified { get; set; }
        public DateTime? CreateDate { get; set; }
        public string DBSpaceName { get; set; }
        public string TableName { get; set; }
        public string Owner { get; set; }
        public string Comment { get; set; }
        public string IndexType { get; set; }
        /// <summary>
        /// The list is split on commas, so entries after the first keep a leading space.
        /// </summary>
        public string[] Columns { get; set; }
        public string DelimitedBy { get; set; }
        public int Limit { get; set;}        

    }
}
