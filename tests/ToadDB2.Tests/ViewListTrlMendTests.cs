/*
 * Builds a schema's view list over a stubbed connection, for LUW and z/OS, and checks which views
 * come back flagged invalid, compared by name in list order.
 */
using System.Data;
using System.Linq;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The views of a schema: which ones are marked invalid.</summary>
    public class ViewListTrlMendTests
    {
        /// <summary>
        /// Returns the names of the views flagged Invalid, in the order the list yields them. Any
        /// query whose text contains "Valid" is answered with the given rows, and any other query
        /// with an empty table.
        /// </summary>
        private static string[] InvalidViews(string type, string version, DataTable rows)
        {
            var conn = DB2AnsweringConnection.Connect(type, version, query => query.CommandText.Contains("Valid") ? rows : new DataTable());
            // The path names schema APP under the connection's view node. The node is cast to a
            // list so its children can be read.
            var views = (ITrlList)TrlScheme.CreateTrl(conn.TypeTrlPath + "VIEW/APP", conn);
            return views.GetTrls().Cast<ViewTrl>().Where(v => v.Invalid).Select(v => v.Name).ToArray();
        }

        [Fact]
        public void InoperativeLuwViewAndInvalidZosView_AreMarkedInvalid()
        {
            // Starts the answering connection's environment before either connection is made.
            DB2AnsweringConnection.Start();
            // LUW: V_OK is valid, V_GONE is inoperative (X) and V_STALE needs revalidation (N).
            Assert.Equal(new[] { "V_GONE", "V_STALE" }, InvalidViews("DB2", "11.5.0", DB2AnsweringConnection.Rows(
                new[] { "NAME", "TABSCHEMA", "DEFINER", "VIEWCHECK", "READONLY", "VALID", "QUALIFIER", "FUNC_PATH", "CREATED", "REMARKS", "TYPE" },
                new object[] { "V_OK", "APP", "APP", "N", "Y", "Y", "APP", null, null, null, "V" },
                new object[] { "V_GONE", "APP", "APP", "N", "Y", "X", "APP", null, null, null, "V" },
                new object[] { "V_STALE", "APP", "APP", "N", "Y", "N", "APP", null, null, null, "V" })));
            // z/OS: the query already gives Invalid for a view whose status is R.
            Assert.Equal(new[] { "V_GONE" }, InvalidViews("DB2ZOS", "12.1.0", DB2AnsweringConnection.Rows(
                new[] { "VIEWNAME", "VIEWSCHEMA", "DEFINER", "VIEWCHECK", "VALID", "PATHSCHEMAS", "CREATEDTS", "REMARKS", "TYPE" },
                new object[] { "V_OK", "APP", "APP", "N", "Yes", null, null, null, "V" },
                new object[] { "V_GONE", "APP", "APP", "N", "Invalid", null, null, null, "V" })));
        }
    }
}
