/*
 * Tests for the data generator's random values and its check-constraint correction, the debugger's
 * call script, the ASE alter-table column text, node type lookup by the scheme, an SA foreign key
 * list query, and ordering of wide ASE decimals. The generator tests draw many random values and
 * assert on the whole sample, so a range that misses its ends shows up as a failure. The
 * connection tests share NewConnection, which defaults to 16.0.0 and takes another version where
 * older output is checked. Private members of the wizard are reached by reflection.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.Debugger;
using Quest.Toad.SAP.DataGenerator;
using Quest.Toad.SAP.Debugger;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Sybase.Data.AseClient;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SybaseGeneratorTests
    {
        [Fact]
        public void DataGenerator_DecimalRangeFromZeroGivesIntegerPartZero()
        {
            // numeric(2,1) between 0 and 5: values such as 0.7 must come out too.
            var values = Enumerable.Range(0, 300).Select(i => RandomGenerate.GenerateDecimal(2, 1, "0", "5")).ToList();
            Assert.Contains(values, v => v.StartsWith("0."));
            Assert.All(values, v => Assert.InRange(decimal.Parse(v, System.Globalization.CultureInfo.InvariantCulture), 0m, 5m));
        }

        [Fact]
        public void DataGenerator_DateReachesTheEndOfTheRange()
        {
            var min = new DateTime(2020, 1, 1);
            var max = min.AddHours(1);
            // A one-hour range with 1000 draws. At least one date must fall after minute 57, so a
            // generator that stops well short of max fails here.
            var dates = Enumerable.Range(0, 1000).Select(i => RandomGenerate.GenerateDate(min, max)).ToList();
            Assert.All(dates, d => Assert.InRange(d, min, max));
            Assert.Contains(dates, d => d > min.AddMinutes(57));
        }

        [Fact]
        public void DataGenerator_RegeneratedIntStaysAboveStrictLowerBound()
        {
            // Check constraint "qty > 5" on an int column whose generated value 3 is out of range.
            using (var wizard = new DataGeneratorWizard())
            {
                // m_check maps a column name to an operator and a bound; here "qty" maps to ">"
                // and "5".
                typeof(DataGeneratorWizard).GetField("m_check", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(wizard, new System.Collections.Generic.Dictionary<string, object[]> { { "qty", new object[] { ">", "5" } } });
                var check = typeof(DataGeneratorWizard).GetMethod("CheckGenerateColumnValue", BindingFlags.Instance | BindingFlags.NonPublic);
                // The out-of-range value 3 must come back as 6, the smallest int that satisfies
                // the strict bound > 5, not 5 itself.
                Assert.Equal(6, check.Invoke(wizard, new object[] { "qty", 3, "int", 0, 0, 0, 6 }));
            }
        }

        private static SybaseConnection NewConnection(string version = "16.0.0")
        {
            SybaseSchemeRegistration.Register();
            var conn = new SybaseConnection(new SybaseProvider(), new SybaseConnectMediator { HostName = "ase1", UserName = "sa" });
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion(version));
            return conn;
        }

        [Fact]
        public void AseDebugger_CallScriptForFunctionWithUnsetNumberArgument()
        {
            var function = new FunctionTrl("sales", "f_total", "dbo", null, NewConnection());
            // @limit has no Value set. The expected call lists it as null, giving (5,null) once
            // spaces are removed.
            var args = new IDataParameter[]
            {
                new AseParameter { ParameterName = "@id", DbType = DbType.Int32, Direction = ParameterDirection.Input, Value = 5 },
                new AseParameter { ParameterName = "@limit", DbType = DbType.Int32, Direction = ParameterDirection.Input },
            };
            string sql = new SybaseDebugProvider().DefaultCallback(new CodeLocation(function, 1), args);
            Assert.Contains("(5,null)", sql.Replace(" ", ""));
        }

        [Fact]
        public void AseDebugger_CallScriptDeclaresOutputOfItsOwnType()
        {
            var procedure = new ProcedureTrl("sales", "p_totals", "dbo", null, NewConnection());
            // Two output parameters, Int64 and Byte. They must be declared as bigint and tinyint
            // and numbered @output_1 and @output_2 in parameter order.
            var args = new IDataParameter[]
            {
                new AseParameter { ParameterName = "@total", DbType = DbType.Int64, Direction = ParameterDirection.Output },
                new AseParameter { ParameterName = "@flag", DbType = DbType.Byte, Direction = ParameterDirection.Output },
            };
            string sql = new SybaseDebugProvider().DefaultCallback(new CodeLocation(procedure, 1), args);
            Assert.Contains("declare @output_1 bigint", sql);
            Assert.Contains("declare @output_2 tinyint", sql);
        }

        [Fact]
        public void AseAlterTable_NewColumnLeavesNullAndFunctionDefaultsUnquoted()
        {
            // Before 15.7 no compression clause is written.
            var conn = NewConnection("15.0.3");
            var table = new Quest.Toad.SAP.Trl.ASE.Table.TableTrl("sales", "orders", "dbo", null, conn);
            // Null controls are enough here, since NewColumn gets the column directly.
            var generator = new AlterTableScriptGenerator(conn, null, null, null, table);

            var shipped = new ColumnProperties(table) { ColumnName = "shipped", DefaultValue = "null" };
            shipped.DataType = new DataTypeTrl("sales", "datetime", conn, false, null, null, false, 12, 0);
            var sql = new System.Text.StringBuilder();
            generator.NewColumn(sql, shipped);
            // A default of "null" is written bare, followed by the column's own null nullability.
            Assert.Contains("shipped datetime default null null", sql.ToString());

            var stamp = new ColumnProperties(table) { ColumnName = "stamp", DefaultValue = "getdate()", IsUserDefindedtype = true, UserDefindedDatatype = "datetime" };
            stamp.DataType = new DataTypeTrl("sales", "d_stamp", conn, false, null, null, true, 12, 0);
            sql.Clear();
            generator.NewColumn(sql, stamp);
            // For a user-defined type the type name d_stamp is written, and the function default
            // getdate() stays unquoted.
            Assert.Contains("stamp d_stamp default getdate() null", sql.ToString());
        }

        [Fact]
        public void AseScheme_OpensIndexAndForeignKeyNamedWithoutTheirTable()
        {
            var conn = NewConnection();
            var scheme = new Quest.Toad.SAP.Trl.SybaseScheme();
            // Both names are given without a table, yet each must still resolve to the ASE index
            // or foreign key node type.
            Assert.IsType<Quest.Toad.SAP.Trl.ASE.Index.IndexTrl>(scheme.ImplementTrl("INDEX", "sales", "ix_orders", null, "dbo", conn));
            Assert.IsType<Quest.Toad.SAP.Trl.ASE.ForeignKey.ForeignKeyTrl>(scheme.ImplementTrl("FOREIGNKEY", "sales", "fk_orders", null, "dbo", conn));
        }

        [Fact]
        public void SAForeignKeys_DatabaseListHasAQueryOverAllTables()
        {
            SybaseSchemeRegistration.Register();
            var conn = new SybaseConnection(new SQLAnywhereProvider(), new SQLAnywhereConnectMediator { HostName = "sa1", UserName = "DBA" });
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("17.0.0"));
            // Init is called before the static query is read.
            Quest.Toad.SAP.Trl.SA.ForeignKey.ForeignKeyListTrl.Init();
            // For this connection the query must end with the from clause, so no filter narrows it
            // to a single table.
            string sql = Quest.Toad.SAP.Trl.SA.ForeignKey.ForeignKeyListTrl.ListForeignKeysForDatabase.Version(conn, true).ToString();
            Assert.EndsWith("from sys.sysforeignkeys", sql.TrimEnd());
        }

        [Fact]
        public void AseDecimal_WidePrecisionValuesOfFewDigitsSortByValue()
        {
            // numeric(38,0) values are ordered from their text.
            Func<decimal, IComparable> wide = d => new Quest.Toad.SAP.Types.ASEToadDecimal(
                new AseDecimal(38, 0, decimal.GetBits(d).SelectMany(BitConverter.GetBytes).ToArray()));
            Assert.True(wide(5m).CompareTo(wide(7m)) < 0);
            // The values 70 and 7 differ in digit count, and 70 must still sort above 7.
            Assert.True(wide(70m).CompareTo(wide(7m)) > 0);
        }
    }
}
