namespace Quest.Toad.SqlServer.Doe.Common.Enums
{
	/// <summary>What an object editor does: create a new object, one like an existing one, or alter one.</summary>
	public enum EnumActionType
	{
		Create,
		CreateLike,
		Alter
	}
}
