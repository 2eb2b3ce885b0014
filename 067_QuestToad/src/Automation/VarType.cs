namespace Quest.Toad.Automation
{
	/// <summary>
	/// How an automation variable gets its value.
	/// </summary>
	public enum VarType
	{
		TEXT_ENTRY,
		SQL_STATEMENT,
		TEXT,
		SQL,
		List
	}
}
