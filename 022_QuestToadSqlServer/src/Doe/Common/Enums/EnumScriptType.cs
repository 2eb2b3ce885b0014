namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>Which script of an object is written.</summary>
	public enum EnumScriptType
	{
		Create,
		Alter,
		Drop
	}
}
