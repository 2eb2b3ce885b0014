/*
 * Tests for loading showplan XML into a plan tree and for several ASE builder statements: creating
 * a login with a profile, altering a default on 16.0.3, and renaming a scheduled job. ASE
 * connections come from AseConnection, which writes the given version into the unopened session.
 */
using System.Data;
using System.Reflection;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.SAP.ExplainPlan;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.SQL;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseToolsTests
    {
        private static SybaseConnection AseConnection(string version)
        {
            SybaseSchemeRegistration.Register();
            var conn = new SybaseConnection(new SybaseProvider(), new SybaseConnectMediator { HostName = "ase1", UserName = "sa" });
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion(version));
            return conn;
        }

        [Fact]
        public void ExplainPlan_LoadsPlanTextEndingWithTheQueryTag()
        {
            // The plan as showplan_in_xml returns it, split over rows, with nothing after </query>.
            var dt = new DataTable("Explain output");
            dt.Columns.Add("plan");
            // The XML is split across two rows, so the loader has to join them before parsing. The
            // result is a single Emit operation.
            dt.Rows.Add("<query><plan><opTree><Emit><VA>1</VA><est><rowCnt>3</rowCnt><lio>2</lio><pio>1</pio><rowSz>20</rowSz></est>");
            dt.Rows.Add("<arity>0</arity></Emit></opTree></plan></query>");

            var plan = new SybasePlan();
            plan.LoadFromDataTable(dt);

            Assert.Single(plan.Children);
            Assert.Equal("Emit", plan.Children[0].GetValue("operation"));
        }

        [Fact]
        public void AseLoginEditor_ProfileLoginKeepsTheUseStatement()
        {
            var sql = new AseSqlBuilder(AseConnection("15.7.0")) { Batch = true };
            // Use returns the builder, so both statements land in one text with a go after each.
            // The profile name is appended as login profile dev_profile.
            sql.Use("master").CreateLogin("joe", "secret1", "sales", null, "dev_profile");

            Assert.Equal("use master\ngo\ncreate login 'joe' with password 'secret1' login profile dev_profile \ngo\n",
                sql.ToString().Replace("\r\n", "\n"));
        }

        [Fact]
        public void AseDefaultEditor_AlterOnAse16ServicePackUsesCreateOrReplace()
        {
            var sql = new AseSqlBuilder(AseConnection("16.0.3"));
            // On 16.0.3 with the true flag, the default is scripted as create or replace rather
            // than plain create.
            sql.CreateDefault("d_zero", "dbo", "0", true);

            Assert.Equal("create or replace default dbo.d_zero\nas\n0\n", sql.ToString());
        }

        [Fact]
        public void AseScheduledJob_RenameKeepsNameWithSpaceAsPlainText()
        {
            var sql = new AseSqlBuilder(AseConnection("15.7.0"));
            // The job id and the spaced job name are written as single-quoted plain strings, with
            // no brackets.
            sql.RenameJobNameObject("7", "nightly load");

            Assert.Equal("EXEC sybmgmtdb..sp_modifyscheduledjob @jname_id = '7',@jname = 'nightly load'\n",
                sql.ToString().Replace("\r\n", "\n"));
        }
    }
}
