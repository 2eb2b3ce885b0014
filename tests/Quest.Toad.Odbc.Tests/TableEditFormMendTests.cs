/*
 * Drives the table editor's create-like mode against a live database reached over ODBC. A source
 * table is built with a numeric default, an expression default and a text default, then loaded
 * into the editor as the template for a renamed copy. The generated DDL is checked to carry all
 * three defaults.
 */
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.Odbc.Tests
{
    /// <summary>059's table editor, create like: the defaults of the source table's columns. Needs TOAD_PG_* and DISPLAY as OdbcJobsTests.</summary>
    public sealed class TableEditFormMendTests
    {
        [Fact]
        public void CreateLikeKeepsNumberExpressionAndTextDefaults()
        {
            using (Connection conn = OdbcJobsTests.Connect("Odbc", "TOAD_PG"))
            {
                // Dropped first, so a table left over from an earlier failed run doesn't make the
                // create fail.
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table if exists sales.t77_defaults");
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "create table sales.t77_defaults(qty int default 5, made timestamp default now(), name varchar(10) default 'abc')");
                ITrl table = DesktopStart.PluginLoader.EditTarget(DesktopStart.Batch.Find(conn, "Tables/t77_defaults"));
                using (var form = OdbcJobsTests.Loader().EditorsFor(table).Single())
                {
                    // Set before Open, so the table is loaded in create-like mode rather than for
                    // altering.
                    form.IsCreateLike = true;
                    form.Open(table, false);
                    DesktopStart.Batch.SetNewName(form, "t77_copy");
                    string ddl = form.GetScriptText();
                    // The trailing comma shows qty is written as a column followed by others, not
                    // as the last one.
                    Assert.Contains("qty int4 DEFAULT 5,", ddl);
                    Assert.Contains("DEFAULT now(),", ddl);
                    Assert.Contains("name varchar (10) DEFAULT 'abc'", ddl);
                }
                conn.ExecuteWithoutTransaction(ConnectionType.Execute, "drop table sales.t77_defaults");
            }
        }
    }
}
