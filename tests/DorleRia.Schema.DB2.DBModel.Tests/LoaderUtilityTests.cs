/*
 * Records catalog query results into a capture file and loads them back as a DB2 model, so tests
 * can check how catalog rows become nodes without a live server. LoadCatalog writes the connection
 * header, then each query's rows through a reader bound to the file. It then opens the file as the
 * first server and fills the database from it. Query builds those result tables, and the
 * cursor-type test replays one row end to end.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    /// <summary>Catalog rows of a DB2 LUW server replayed from a recorded file through the catalog loaders.</summary>
    public class LoaderUtilityTests
    {
        /// <summary>Records the given query results (table name = query name) as a 10.5 LUW catalog and loads them.</summary>
        internal static CNS2Database LoadCatalog(params DataTable[] queries)
        {
            // Each call gets its own GUID-named file, so tests running at the same time never
            // share a capture.
            string path = Path.Combine(Path.GetTempPath(), "cat-" + Guid.NewGuid().ToString("N") + ".snp");
            var options = new ConnectionOptions { ConnectionType = ConnectionTypeInd.Capture, Path = path, IsFake = true, DbType = "DB2/LINUXX8664" };
            using (var writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
            {
                CNSRootManager.Prj_SaveConnection(writer, options, false);
                // The header is written in this order: connection, an empty string, the version,
                // the server type, then the count of recorded queries.
                writer.Write(string.Empty);
                writer.Write("10.5");
                writer.Write("DB2/LINUXX8664");
                // With no queries the count is 0 and the load sees an empty catalog. The filter
                // and type tests in ModelMendTests rely on this.
                writer.Write(queries.Length);
                foreach (var query in queries)
                    using (var reader = new CNS2DataReader(query.TableName, query.CreateDataReader(), writer))
                        while (reader.Read()) { }
            }
            // This runs after the using block has closed the file, so the load reads a complete
            // capture.
            var rm = new CNS2RootManager();
            var db = (CNS2Database)rm.SetServerFirst(options);
            new CNS2Loader(rm).Fill(db, new CNSPLProgress(rm), new CNS2Loader.LimitationsPack());
            return db;
        }

        /// <summary>
        /// Every column is typed object, so any value fits. The table name is the query name the
        /// capture is recorded under.
        /// </summary>
        internal static DataTable Query(string name, string[] columns, params object[][] rows)
        {
            var table = new DataTable(name);
            foreach (var column in columns)
                table.Columns.Add(column, typeof(object));
            foreach (var row in rows)
                table.Rows.Add(row.Select(v => v ?? DBNull.Value).ToArray());
            return table;
        }

        /// <summary>A cursor type based on a table: its base object, base type and comment are read.</summary>
        [Fact]
        public void CursorTypeOnTable_ReadsBaseObject()
        {
            // BASESCHEMA and BASENAME together give "APP.CUSTOMER", and ANCHORED "Yes" is expected
            // to read as true.
            var db = LoadCatalog(Query("CursorTypes",
                new[] { "TYPESCHEMA", "TYPENAME", "TYPEMODULENAME", "PUBLISHED", "BASESCHEMA", "BASENAME", "BASETYPE", "ANCHORED", "GLOBAL_VAR_TYPE", "REMARKS" },
                new object[] { "APP", "CUST_CUR", null, "N", "APP", "CUSTOMER", "Table", "Yes", "", "customer rows" }));

            // Single also checks that exactly one cursor type node came out of the one row.
            var cursor = db.GetNodesFullList().OfType<CNS2CursorType>().Single();
            Assert.Equal("APP.CUSTOMER", cursor.BaseObject.ToString());
            Assert.Equal("Table", cursor.BaseType);
            Assert.True(cursor.Anchored);
            Assert.Equal("customer rows", cursor.Comments);
        }
    }
}
