/*
 * Checks the Oracle system-privilege script builder. An ordinary privilege becomes a plain GRANT
 * statement, with the admin option when asked. A queue privilege is revoked through an anonymous
 * block calling DBMS_AQADM, its name rewritten with an underscore.
 */
using Quest.Toad.Oracle.Doe.Users;
using Xunit;

namespace Quest.Toad.Oracle.Tests
{
    public class GrantScriptTests
    {
        [Fact]
        public void SystemPrivilegeGrantWithAdminOption()
        {
            Assert.Equal("GRANT CREATE SESSION TO SCOTT WITH ADMIN OPTION;\n", SystemPrivilegesEngine.GrantPrivilegeScript("CREATE SESSION", "SCOTT", true));
        }

        [Fact]
        public void QueuePrivilegeGoesThroughDbmsAqadm()
        {
            string script = SystemPrivilegesEngine.RevokePrivilegeScript("ENQUEUE ANY QUEUE", "SCOTT");

            Assert.Equal("BEGIN\nSYS.DBMS_AQADM.REVOKE_SYSTEM_PRIVILEGE (\n\tPRIVILEGE\t=> 'ENQUEUE_ANY',\n\tGRANTEE\t=> 'SCOTT');\nEND;\n\n", script);
        }
    }
}
