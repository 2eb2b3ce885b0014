/*
 * Lists every profile with its PASSWORD_VERIFY_FUNCTION limit from dba_profiles. Each result row
 * becomes a child node whose location is this location plus the encoded profile name.
 */
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Users
{
	public sealed class UserPasswordVerifyFunctionProfileListTrl : SqlTrl
	{
		public UserPasswordVerifyFunctionProfileListTrl(string location, IConnection conn) :
            base(location, conn)
		{
			Sql = listUserPasswordVerifyFunctionProfiles;
			Name = Description = Global.GetString("User Password Verify Function Profiles");
		}


		public static void Init()
		{
			// Only a DBA variant is registered, so the text is stored under that key alone.
			listUserPasswordVerifyFunctionProfiles.Add(userPasswordVerifyFunctionProfilesSql, "Oracle", "7.3", "DBA");		}

        protected override ITrl CreateTrl(FastRow row)
        {
            // row[0] is the PROFILE column; it is encoded and then appended to this location after
            // a slash.
            return new UserPasswordVerifyFunctionProfileTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
        }

		static readonly Sql listUserPasswordVerifyFunctionProfiles = new Sql (
            typeof(UserPasswordVerifyFunctionProfileListTrl),
			"listUserPasswordVerifyFunctionProfiles", "List profiles for the password verify function resource.");

		static string userPasswordVerifyFunctionProfilesSql =
@"SELECT PROFILE, LIMIT from dba_profiles where RESOURCE_NAME = 'PASSWORD_VERIFY_FUNCTION'";

	}
}
