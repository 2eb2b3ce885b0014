/*
 * Checks that a z/OS table's foreign keys come back as one TrlRelation per constraint, in both
 * directions, with that constraint's columns gathered in order. The answering connection returns
 * the hand-built rows for any command whose text contains SYSFOREIGNKEYS, and an empty table for
 * anything else. GetReferedBy and GetReferedTo are compared through Describe, which reduces each
 * relation to names.
 */
using System;
using System.Data;
using System.Linq;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Foreign keys of a table on a mainframe connection: one relation per constraint, with all its columns.</summary>
    public class ReferencesTrlTests
    {
        /// <summary>"NAME FROM(COLUMNS) TO(COLUMNS)", the objects and columns by their last path segment.</summary>
        private static string Describe(TrlRelation r)
        {
            // Keeps the text after the last '/', so ".../TABLE/APP/ORDERS" gives ORDERS. When
            // there is no slash, LastIndexOf returns -1 and the whole location is kept.
            Func<ITrl, string> last = t => t.Location.Substring(t.Location.LastIndexOf('/') + 1);
            return r.Name + " " + last(r.From) + "(" + string.Join(",", r.FromColumns.Select(last)) + ") "
                + last(r.To) + "(" + string.Join(",", r.ToColumns.Select(last)) + ")";
        }

        [Fact]
        public void ZosForeignKeys_GiveOneRelationPerConstraintWithAllItsColumns()
        {
            DB2AnsweringConnection.Start();
            var rows = new DataTable();
            foreach (string c in new[] { "FKNAME", "FKCOLNAME", "COLSEQ", "PKNAME", "PKCOLNAME", "REFTABSCHEMA", "REFTABNAME", "REFTABTYPE", "COLCOUNT", "TABSCHEMA", "TABNAME", "TYPE" })
                rows.Columns.Add(c);
            // ORDER_LINES refers to ORDERS (two columns) and PRODUCTS; RETURNS and SHIPMENTS (two columns) refer to it.
            rows.Rows.Add("FK_ORD", "ORDER_ID", 1, "PK_ORD", "ID", "APP", "ORDERS", "T", 2, "APP", "ORDER_LINES", "FK");
            // COLSEQ 2 with COLCOUNT 2 makes this the second column of FK_ORD, so it must join the
            // row above instead of starting a second relation.
            rows.Rows.Add("FK_ORD", "ORDER_REV", 2, "PK_ORD", "REV", "APP", "ORDERS", "T", 2, "APP", "ORDER_LINES", "FK");
            rows.Rows.Add("FK_PROD", "PRODUCT_ID", 1, "PK_PROD", "ID", "APP", "PRODUCTS", "T", 1, "APP", "ORDER_LINES", "FK");
            // The TYPE column splits the rows. FK rows end up in GetReferedBy and PK rows in
            // GetReferedTo, as the assertions below show.
            rows.Rows.Add("FK_RET", "LINE_ID", 1, "PK_LINE", "LINE_ID", "APP", "RETURNS", "T", 1, "APP", "ORDER_LINES", "PK");
            rows.Rows.Add("FK_SHIP", "LINE_ORDER", 1, "PK_LINE", "ORDER_ID", "APP", "SHIPMENTS", "T", 2, "APP", "ORDER_LINES", "PK");
            rows.Rows.Add("FK_SHIP", "LINE_REV", 2, "PK_LINE", "ORDER_REV", "APP", "SHIPMENTS", "T", 2, "APP", "ORDER_LINES", "PK");
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", cmd => cmd.CommandText.Contains("SYSFOREIGNKEYS") ? rows : new DataTable());
            var table = (TableTrl)TrlScheme.CreateTrl(conn.TypeTrlPath + "TABLE/APP/ORDER_LINES", conn);

            // FK rows put the referenced table on the From side and ORDER_LINES on the To side;
            // FK_ORD lists both its columns in COLSEQ order.
            Assert.Equal(new[] { "FK_ORD ORDERS(ID,REV) ORDER_LINES(ORDER_ID,ORDER_REV)", "FK_PROD PRODUCTS(ID) ORDER_LINES(PRODUCT_ID)" },
                table.GetReferedBy().Select(Describe));
            // PK rows put ORDER_LINES on the From side with its PKCOLNAME columns, and the
            // referring table on the To side with its FKCOLNAME columns.
            Assert.Equal(new[] { "FK_RET ORDER_LINES(LINE_ID) RETURNS(LINE_ID)", "FK_SHIP ORDER_LINES(ORDER_ID,ORDER_REV) SHIPMENTS(LINE_ORDER,LINE_REV)" },
                table.GetReferedTo().Select(Describe));
        }
    }
}
