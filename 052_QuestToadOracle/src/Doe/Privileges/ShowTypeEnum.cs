/*
 * Lists which grantee kinds to show: roles, users or both. Each kind has a display name.
 */
namespace Quest.Toad.Oracle.Doe.Privileges
{
	using Quest.Toad.Forms;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using Quest.Toad.Doe;
	using Quest.Toad.GlobalizedProperties;
	using Quest.Toad.Util;

	public enum ShowTypeEnum
	{
		[GlobalizedName("ShowRoles")]
		ShowRoles = 1,

		[GlobalizedName("ShowUsers")]
		ShowUsers = 2,

		/// <summary>
		/// The value 3 equals ShowRoles | ShowUsers numerically.
		/// </summary>
		[GlobalizedName("ShowRolesAndUsers")]
		ShowRolesAndUsers = 3
    }
}
