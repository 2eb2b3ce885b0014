using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.ScriptTab;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>A script tab added to the procedures of the ODBC browser definition, on a PostgreSQL procedure (its location has no owner part). Needs TOAD_PG_* as OdbcJobsTests.</summary>
    public sealed class ScriptSqlTabTrlMendTests
    {
        [Fact]
        public void AScriptTabOnAProcedureShowsItsScript()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_PG"))
            {
                ITrl procedure = DesktopStart.Batch.Find(conn, "Procedures/add1");
                var tab = (ScriptTabDefinition)ScriptTabImplementation.Instance.CreateDefinition(ScriptTabImplementation.Facility, null);
                var version = new DataVersion(null, DataTypeEnum.Sql, "select 'script of ' || ?");
                version.Parameters.Add("Object");
                tab.Definition.Versions.Add(version);
                ITrl script = ScriptTabImplementation.Instance.CreateTrl(conn, procedure.Location, tab);
                Assert.Equal("script of add1\n", DesktopStart.Batch.Script(script));
            }
        }
    }
}
