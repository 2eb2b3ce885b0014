namespace Quest.Toad.Odbc.Doe.Table
{
	/// <summary>What happened to a column in the table editor.</summary>
	public enum ColumnChangeEnum
	{
		Added,
		Removed,
		Moved,
		Changed
	}
}
