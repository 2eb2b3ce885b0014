/*
 * Builds routine nodes on a simulated z/OS 12.1 connection that answers every query with an empty
 * table and records each command sent. It then asks their dependency child nodes what they use and
 * what uses them. The checks look at the text and bound parameters of the recorded commands, since
 * the results are always empty.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Dependencies of routines on a mainframe connection: the catalog queries run for them and what they bind.</summary>
    public class SubroutineDependencyTrlTests
    {
        private static DependencyTrl Dependencies(ITrl routine)
        {
            // Single throws unless exactly one child's location ends in /DEPENDENCY.
            return (DependencyTrl)DesktopStart.Nodes.Children(routine).Single(t => t.Location.EndsWith("/DEPENDENCY"));
        }

        [Fact]
        public void ZosNativeSqlProcedure_UsesQueriesBindItsVersion_AndAFunctionIsLookedUpInNativeSqlProcedures()
        {
            DB2AnsweringConnection.Start();
            var sent = new List<IDbCommand>();
            // Every query returns an empty DataTable, so the commands collected in sent are all
            // the test has to check.
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => new DataTable(), sent);
            // A native SQL procedure of version V2, as the procedure list makes its node from the catalog row.
            var procedure = (ITrl)typeof(SubroutineTrl).GetMethod("CreateTrl", BindingFlags.Static | BindingFlags.NonPublic, null,
                    new[] { typeof(Quest.Toad.Db.IConnection), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(SubroutineTrl.ProcOrigin) }, null)
                .Invoke(null, new object[] { conn, "PROCEDURE", "APP", "SET_PRICE", "SET_PRICE", "INTEGER", "V2", null, "SQL", null, SubroutineTrl.ProcOrigin.Native });

            Dependencies(procedure).GetDependUses();

            var versioned = sent.Where(q => q.CommandText.Contains("version = ?")).ToList();
            // Exactly three of the commands filter by version, and each binds APP, SET_PRICE and
            // V2 in that order.
            Assert.Equal(3, versioned.Count);
            Assert.All(versioned, q => Assert.Equal(new object[] { "APP", "SET_PRICE", "V2" }, q.Parameters.Cast<IDataParameter>().Select(p => p.Value)));

            // Cleared so that the function check below sees only the commands issued for the
            // function.
            sent.Clear();
            ITrl function = TrlScheme.CreateTrl(conn.TypeTrlPath + "FUNCTION/APP/PRICE_OF", conn);

            Dependencies(function).GetDependUsedBy();

            // The function's used-by lookup must include a query restricted to native procedures
            // (r.origin = 'N') that binds exactly two parameters.
            Assert.Contains(sent, q => q.CommandText.Contains("r.origin = 'N'") && q.Parameters.Count == 2);
        }
    }
}
