using System;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>A basic (SQL) tab added to the procedures of the ODBC browser definition, on a PostgreSQL procedure (its location has no owner part). Needs TOAD_PG_* as OdbcJobsTests.</summary>
    public sealed class BasicSqlTabTrlMendTests
    {
        [Fact]
        public void ABasicTabOnAProcedureShowsItsRows()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_PG"))
            {
                ITrl procedure = DesktopStart.Batch.Find(conn, "Procedures/add1");
                var tab = (BasicTabDefinition)BasicTabImplementation.Instance.CreateDefinition(BasicTabImplementation.Facility, null);
                var version = new DataVersion(null, DataTypeEnum.Sql, "select proname from pg_proc where proname = ?");
                version.Parameters.Add("Object");
                tab.Definition.Versions.Add(version);
                var rows = (BaseSqlTrl)BasicTabImplementation.Instance.CreateTrl(conn, procedure.Location, tab);
                Assert.Equal("add1", Convert.ToString(rows.FastTable.Rows[0][0]));
            }
        }
    }
}
