namespace Quest.Toad.Odbc.Scheme.TableList
{
	/// <summary>What a DROP does with objects that depend on the dropped one.</summary>
	public enum TableDropConstraint
	{
		None,
		Restrict,
		Cascade
	}
}
