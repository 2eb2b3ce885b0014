namespace Quest.Toad.SAP.Trl.SA.SAIndex
{
	/// <summary>
	/// Cached attributes of an index (with its key, constraint and foreign-key details) taken from
	/// one SAInexListTrl row.
	/// </summary>
	public sealed class SAIndexData
	{
		public bool UniqueIndex { get; set; }
		public bool UniqueConstraint { get; set; }
		public string DBSpaceName { get; set; }
		public string TableName { get; set; }
		public string Owner { get; set; }
		public string Comment { get; set; }
		public string IndexType { get; set; }
		public bool OnPrimaryKey { get; set; }
		public bool OnForeignKey { get; set; }
		public bool IsConstraint { get; set; }
		public string ConstraintName { get; set; }
		public string ForeignKeyTableName { get; set; }
		public string ForeignKeyTableOwner { get; set; }
		public string PrimaryKeyTableName { get; set; }
		public string PrimaryKeyTableOwner { get; set; }
		public string FColumns { get; set; }
	}
}
