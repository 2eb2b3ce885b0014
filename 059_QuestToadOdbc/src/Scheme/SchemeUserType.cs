namespace Quest.Toad.Odbc.Scheme
{
	/// <summary>Who a browser definition is written for.</summary>
	public enum SchemeUserType
	{
		Developer,
		Dba,
		Both
	}
}
