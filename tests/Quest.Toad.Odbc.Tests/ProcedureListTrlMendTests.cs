using Quest.Toad.Db;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>059's list of the procedures of a schema, made from its location (PROCEDURE/sales) on a PostgreSQL connection over ODBC. Needs TOAD_PG_* as OdbcJobsTests.</summary>
    public sealed class ProcedureListTrlMendTests
    {
        [Fact]
        public void TheListCountsTheProceduresItLists()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_PG"))
            {
                var procedures = (OdbcCachedTrl)TrlScheme.CreateTrl("PROCEDURE", "sales", null, conn);
                int listed = procedures.GetTrls().Count;
                Assert.True(listed > 0);
                Assert.Equal(listed, procedures.GetTrlCount());
            }
        }
    }
}
