/*
 * Row-permission commands without labels; Enable is 0 and Disable is 1.
 */
namespace Quest.Toad.DB2.Doe.RowPermission
{
	public enum CommandTypeEnum : int
	{
		Enable,
		Disable
	}
}
