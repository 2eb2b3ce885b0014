/*
 * Holds the values kept for one catalog-store index. CatalogStoreIndexListTrl.CreateTrl sets only
 * the unique flag, dbspace, table, owner, comment and index type. The other properties keep their
 * defaults of false or null.
 */
using System;

namespace Quest.Toad.SAP.Trl.SA.CatalogStoreIndex
{
	public sealed class CatalogStoreIndexData
	{
		public bool UniqueIndex { get; set; }
		public bool ClusteredIndex { get; set; }
		public bool OnPrimaryKey { get; set; }
		public bool SuspectIndex { get; set; }
		public bool IndexIncludesIdentity { get; set; }
		public int? IdentityGap { get; set; }
		public bool NameNotSpecified { get; set; }
		public DateTime? CreateDate { get; set; }
		public string DBSpaceName { get; set; }
		public string TableName { get; set; }
		public string Owner { get; set; }
		public string Comment { get; set; }

		public string IndexType { get; set; }
	}
}
