/*
 * Internal grant actions without labels; None is 0 and so is the default value.
 */
namespace Quest.Toad.DB2.Doe.Security
{
	internal enum GrantAction
	{
		None,
		Revoke,
		GrantPrivilege,
		GrantPrivilegeWG,
		ChangePrivilege,
		GrantAccess,
		ChangeAccess
	}
}
