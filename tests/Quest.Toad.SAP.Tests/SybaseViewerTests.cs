/*
 * These tests check that the SQL Anywhere table script view turns one row of a table's user
 * permissions into a grant statement. The test builds an unopened Sybase connection and writes a
 * server version into it through reflection. It fills a one-row permission table, puts a table
 * translator straight into the view's private field, and then calls the view's private grant
 * builder.
 */
using System.Collections.Generic;
using System.Reflection;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov;
using Quest.Toad.SAP.Dov.SA.Table;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.Trl.SA.Table;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseViewerTests
    {
        [Fact]
        public void SATableScript_GrantsReferencesPrivilege()
        {
            // The scheme has to be registered before any connection or translator object is built.
            SybaseSchemeRegistration.Register();
            var med = new SQLAnywhereConnectMediator { HostName = "sa1", UserName = "DBA" };
            var conn = new SybaseConnection(new SQLAnywhereProvider(), med);
            // No session is opened, so the version that version-dependent scripting reads is
            // written into the base class's private field.
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("17.0.0"));

            // One row of the table's user permissions: u1 may reference the whole table.
            var permissions = new FastTable();
            foreach (var column in new[] { "grantee", "column_name", "select", "insert", "delete", "update", "alter", "reference" })
            {
                permissions.Columns.Add(column);
            }
            // Only the last column, reference, holds "1", so the expected script has one grant and
            // no select, insert, delete, update or alter.
            var row = permissions.AddRowAccepted("u1", "All", "0", "0", "0", "0", "0", "1");

            using (var view = new TableScriptViewControl())
            {
                // The grant builder reads the table's owner and name from this translator, which
                // gives the quoted "DBA"."orders" target in the expected text.
                typeof(BaseScriptViewControl).GetField("_trl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, new TableTrl("db1", "orders", "DBA", null, conn));
                var grants = (string)typeof(TableScriptViewControl).GetMethod("GetTableGrantScriptForSA", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new List<string> { "select", "insert", "delete", "update", "alter", "reference" }, row, true });

                // Line endings are normalised first, so the check holds whether the builder emits
                // CRLF or LF.
                Assert.Equal("grant references on \"DBA\".\"orders\" to \"u1\" \ngo\n", grants.Replace("\r\n", "\n"));
            }
        }
    }
}
