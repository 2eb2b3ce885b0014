/*
 * Drives the DB2 scripter factory the way an object editor does. A fake LUW connection at version
 * 11 replaces a server, nodes are added by their NodeId, and the factory scripts a CREATE for one
 * of them. FakeLuw and AddColumn set up that connection and a table's columns.
 */
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.Scripter.Tests
{
    /// <summary>
    /// The scripter's offline job: the object editors describe a new object on a fake connection
    /// (no server) and ask for its CREATE script.
    /// </summary>
    public class ScripterTests
    {
        private static DB2Scripter.Factory FakeLuw()
        {
            var factory = new DB2Scripter.Factory(false);
            factory.CreateFakeConnection(DBInd.UDB, new CNSVersion(11));
            return factory;
        }

        private static CNS2Column AddColumn(DB2Scripter.Factory factory, NodeId table, string name, int seqNo, DataTypeInd type, int precision = 0, bool notNull = false)
        {
            // The column id is built under the table's id, which is how the column ends up among
            // that table's columns.
            var column = (CNS2Column)factory.CreateAddNode(NodeId.Create(table, name, SQLObject.Column));
            column.Datatype.TypeInd = type;
            // Precision is set only when positive, so an INTEGER keeps whatever its datatype holds
            // by default.
            if (precision > 0) column.Datatype.Precision = precision;
            column.NotNullable = notNull;
            column.SeqNo = seqNo;
            return column;
        }

        [Fact]
        public void FakeConnection_NeedsNoServer()
        {
            var factory = FakeLuw();
            var table = factory.CreateAddNode(NodeId.Create("APP", SQLObject.Schema, "T1", SQLObject.Table));

            // The node's class follows the connection's database kind, which is LUW here.
            Assert.IsAssignableFrom<CNS2Table_UDB>(table);
            Assert.True(table.Connection.Parameters.NotExists);
        }

        [Fact]
        public void FakeIfNotExists_OnANewFactory_BuildsTheFakeConnection()
        {
            var factory = new DB2Scripter.Factory(false);
            factory.CreateFakeIfNotExists(DBInd.UDB, new CNSVersion(11));
            var table = factory.CreateAddNode(NodeId.Create("APP", SQLObject.Schema, "T1", SQLObject.Table));

            Assert.True(table.Connection.Parameters.NotExists);
        }

        [Fact]
        public void ScriptCreate_NewTable_GivesCreateTableWithItsColumns()
        {
            var factory = FakeLuw();
            var tableId = NodeId.Create("APP", SQLObject.Schema, "CUSTOMER", SQLObject.Table);
            var table = (CNS2Table)factory.CreateAddNode(tableId);
            AddColumn(factory, tableId, "ID", 0, DataTypeInd.Integer, notNull: true);
            AddColumn(factory, tableId, "NAME", 1, DataTypeInd.VarChar, 40);

            // Line endings are normalised to LF, so the assertions hold whatever newline the
            // scripter writes.
            string script = factory.ScriptCreate(table).Replace("\r\n", "\n");

            Assert.StartsWith("-- CUSTOMER\n-- Script generated ", script);
            // SeqNo 0 and 1 put ID before NAME, and each column's name, type and NOT NULL are
            // separated by tabs.
            Assert.Contains("CREATE TABLE APP.CUSTOMER (\n  ID\tINTEGER\tNOT NULL,\n  NAME\tVARCHAR(40)\n  )", script);
            Assert.Equal(2, table.Columns.Count());
        }
    }
}
