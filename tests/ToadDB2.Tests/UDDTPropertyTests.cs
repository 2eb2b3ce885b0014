/*
 * Drives the distinct type editors through a live property grid as a user would, on connections
 * built by reflection with no server behind them. Each value is set through its property
 * descriptor and followed by a grid refresh, so the editor's filters run between edits. The tests
 * then read the length and precision the CREATE TYPE script would use.
 */
using System.ComponentModel;
using System.Data;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.UDDT;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.GlobalizedProperties;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Distinct type editor: the length and precision the CREATE TYPE script takes from the values entered in its grid.</summary>
    public class UDDTPropertyTests
    {
        /// <summary>A connection with no server (every query answered with no rows), of the given kind and version.</summary>
        private static DB2ToadConnection Connection(bool zos, string version)
        {
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            // The type field is overwritten only for z/OS; an LUW connection keeps what its
            // constructor set.
            if (zos)
                typeof(DB2ToadConnection).GetField("type", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, "DB2ZOS");
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion(version));
            // Every query on this session returns an empty DataTable, so catalog lookups during
            // editing find nothing.
            typeof(Connection).GetField("_db", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new AnsweringSession(q => new DataTable()));
            return conn;
        }

        /// <summary>Enters the values in the editor's property grid, which asks the object's filters after each edit.</summary>
        private static void Enter(object properties, params object[] nameValues)
        {
            using (var grid = new LivePropertyGrid { SelectedObject = properties })
            {
                // nameValues alternates property name and value, so i steps by two; a list of odd
                // length would index past its end.
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    TypeDescriptor.GetProperties(properties)[(string)nameValues[i]].SetValue(properties, nameValues[i + 1]);
                    // Refreshing after each edit lets the grid ask the filters again before the
                    // next property is set, so the order of the pairs matters.
                    grid.Refresh();
                }
            }
        }

        [Fact]
        public void ZosDistinctType_GridEntriesGiveTheLengthAndPrecisionScripted()
        {
            var conn = Connection(true, "12.1.0");
            var clob = new UDDTPropertyZOS(conn);
            var code = new UDDTPropertyZOS(conn);
            var dec = new UDDTPropertyZOS(conn);

            // 2 GB is 2 × 1024³ = 2147483648 bytes, one more than int.MaxValue (2147483647), and
            // int.MaxValue is the length expected.
            Enter(clob, "SourceDataType", TabColumnTypeListTrl.GetTabColumnTypeTrl("CLOB", conn), "Length", 2, "Unit", SizeUnit.Gb);
            Enter(code, "SourceDataType", TabColumnTypeListTrl.GetTabColumnTypeTrl("VARCHAR", conn), "Length", 100);
            // Precision is entered as the string "20". The expected results are precision 34 and
            // length 16, so the entered digits are not kept as they stand.
            Enter(dec, "SourceDataType", TabColumnTypeListTrl.GetTabColumnTypeTrl("DECFLOAT", conn), "Precision", "20");

            Assert.Equal(int.MaxValue, clob.LengthInt);
            Assert.Equal(100, code.LengthInt);
            Assert.Equal(34, dec.PrecisionInt);
            Assert.Equal(16, dec.Length);
        }

        [Fact]
        public void LuwDistinctType_LengthEnteredInTheGridIsKept()
        {
            var code = new UDDTProperty(Connection(false, "11.5.0"));

            // On LUW the source type is chosen from the BuildInTypeV9 enum under SourceDataTypeV9,
            // not from a type node as on z/OS.
            Enter(code, "SourceDataTypeV9", UDDTProperty.BuildInTypeV9.VARCHAR, "Length", 100);

            Assert.Equal(100, code.Length);
        }
    }
}
