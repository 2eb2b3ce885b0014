/*
 * Reports as Yes or No whether a user holds SYSDBA and SYSOPER in the password file, using the
 * schema from the location string as :f1. The NONDBA variant returns a single N/A row instead.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.Oracle.Trl.Users
{
    public sealed class UserSysDbaLogIdTrl : SqlTrl
    {
        private static Sql SysDbsInfo = new Sql(typeof(UserSysDbaLogIdTrl), "SysDbsInfo", "Get information for a User SYSDBA logon");
        /// <summary>
        /// Any value other than 'TRUE' decodes to 'No', and a user missing from V$PWFILE_USERS
        /// returns no row at all.
        /// </summary>
        private static string GetSysDbsInfo =
@"select decode(sysdba, 'TRUE', 'Yes', 'No') SYSDBA, 
   decode(sysoper, 'TRUE', 'Yes', 'No') SYSOPER 
  FROM V$PWFILE_USERS
  WHERE USERNAME = :f1
";


        private static string GetSysDbaInfoNonDba =
@"select 'N/A' SYSDBA, 'N/A' SYSOPER from dual";

        public UserSysDbaLogIdTrl(string uri, IConnection conn) : base(uri, conn)
        {
            this.Sql = SysDbsInfo;
            TrlParser tp = new TrlParser(uri);
            this.Parameters = new object[] { tp.Schema };
        }

        public static void Init()
        {
            SysDbsInfo.Add(UserSysDbaLogIdTrl.GetSysDbsInfo, "Oracle", "8.1", "DBA");
            SysDbsInfo.Add(UserSysDbaLogIdTrl.GetSysDbaInfoNonDba, "Oracle", "8.1", "NONDBA");

        }
    }
}
