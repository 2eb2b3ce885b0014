/*
 * Tests for the SQL Anywhere table editor. They check the alter scripts it builds for foreign keys
 * and changed columns, and the equality checks it uses to tell edited items from their loaded
 * copies. A last test checks how a dbspace file is written as SQL. Each test gets an unopened
 * connection from NewConnection, builds table, column or constraint property objects, and compares
 * the generated text after turning CRLF into LF. AlterColumns drives the editor form's private
 * TableAltered method with one original and one edited column, so the column tests run through the
 * same path the form uses.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.SAP.Doe.SA.DBSpace;
using Quest.Toad.SAP.Doe.SA.Table;
using Quest.Toad.SAP.Loading;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using Xunit;

namespace Quest.Toad.SAP.Tests
{
    public class SATableEditorTests
    {
        /// <summary>
        /// Builds a session for a host and user without opening it. The version is written straight
        /// into Connection's private _version field, so any version-dependent choice in the script
        /// builders sees 17.0.0.
        /// </summary>
        private static SybaseConnection NewConnection()
        {
            SybaseSchemeRegistration.Register();
            var med = new SQLAnywhereConnectMediator { HostName = "sa1", UserName = "DBA" };
            var conn = new SybaseConnection(new SQLAnywhereProvider(), med);
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion("17.0.0"));
            return conn;
        }

        /// <summary>A column node as the column list gives it (named by the column).</summary>
        private static ColumnTrl Column(SybaseConnection conn, string table, string column)
        {
            // Name is set to the column name because the generator writes these nodes by name. The
            // expected script lists cust_id,region and id,region, one name per column.
            return new ColumnTrl("db1", table, "DBA", column, null, conn) { Name = column };
        }

        [Fact]
        public void SATableAlter_ScriptsForeignKeyWithOneNamePerColumn()
        {
            var conn = NewConnection();
            var orders = new TableTrl("db1", "orders", "DBA", null, conn);
            var fk = new ConstraintProperties(orders)
            {
                ConstraintType = ConstraintTypeEnum.FOREIGNKEY,
                ReferenceTable = new TableTrl("db1", "customers", "DBA", null, conn),
                ForeignKeyColumns = new TrlCollection { Column(conn, "orders", "cust_id"), Column(conn, "orders", "region") },
                ReferenceColumns = new TrlCollection { Column(conn, "customers", "id"), Column(conn, "customers", "region") },
            };

            var sql = new StringBuilder();
            // The generator gets null for its column control, pages and constraint control, since
            // only the table and connection are needed here. Only the fourth StringBuilder is read
            // afterwards; the others just receive whatever else the method writes.
            new AlterTableScriptGenerator(conn, null, null, null, orders).CreateTableConstraints(new StringBuilder(), new StringBuilder(),
                new StringBuilder(), sql, new StringBuilder(), new List<ConstraintProperties> { fk }, new ScriptInfo());

            // Expected: one alter table statement with comma-joined column lists and no spaces, a
            // schema-qualified reference table, and a closing go. The Replace makes the comparison
            // hold whatever newline the builder emits.
            Assert.Equal("alter table DBA.orders add \nforeign key (cust_id,region) references DBA.customers (id,region)\ngo\n",
                sql.ToString().Replace("\r\n", "\n"));
        }

        [Fact]
        public void SATableEditor_KeepsForeignKeySettingsInTheAlterBaseline()
        {
            var conn = NewConnection();
            var orders = new TableTrl("db1", "orders", "DBA", null, conn);
            var fk = new ConstraintProperties(orders) { ConstraintType = ConstraintTypeEnum.FOREIGNKEY, ConstraintName = "fk_cust", Match = Doe.SA.Table.MatchEnum.Full, OnDeleteAction = "Cascade" };

            // The alter script drops every original constraint that no longer equals one on the form.
            var baseline = (ConstraintProperties)fk.Clone();
            // A clone must equal its source, or every unchanged foreign key would count as
            // removed. Changing only OnDeleteAction must then break equality, so that an edited
            // delete action is detected.
            Assert.Equal(fk, baseline);
            fk.OnDeleteAction = "Set Null";
            Assert.NotEqual(fk, baseline);
        }

        [Fact]
        public void SATableEditor_ComparesColumnDefaultsAndUnnamedColumns()
        {
            var conn = NewConnection();
            var orders = new TableTrl("db1", "orders", "DBA", null, conn);
            var varchar = new DataTypeTrl("db1", "varchar", conn, true, null, null, false, 1, 0);
            var original = new ColumnProperties(orders) { ColumnName = "status", DataType = varchar, DefaultValue = "'new'" };
            var edited = new ColumnProperties(orders) { ColumnName = "status", DataType = varchar, DefaultValue = "'open'" };
            var unnamed = new ColumnProperties(orders) { DataType = varchar, DefaultValue = "'new'" };

            // These two differ only in DefaultValue, so equality has to take the default into
            // account.
            Assert.False(original.Equals(edited));
            // Same type and default as original but with no name set, and it still must not
            // compare equal.
            Assert.False(unnamed.Equals(original));
        }

        /// <summary>The alter script the table editor builds when its columns went from original to edited.</summary>
        private static string AlterColumns(TableTrl table, ColumnProperties original, ColumnProperties edited)
        {
            // IsAlter and Trl are set before the controls are used. The using block disposes the
            // form once the script is read.
            using (var form = new TableEditForm { IsAlter = true, Trl = table })
            {
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // The editor's column and constraint controls are private fields, so they are read
                // by reflection.
                var columns = (TableColumnsControl)typeof(TableEditForm).GetField("tableColumnsControl", flags).GetValue(form);
                var constraints = (TableConstraintsControl)typeof(TableEditForm).GetField("tableConstraintsControl", flags).GetValue(form);
                // As the editor loads them: the originals are clones of the columns shown.
                columns.OriginalColumns.Add((ColumnProperties)original.Clone());
                // Columns gets the edited object itself, while OriginalColumns got a clone. The
                // two lists never share an instance.
                columns.Columns.Add(edited);
                // The generator is built from the form's own controls and pages and stored in its
                // private field before TableAltered runs, because that method reads this field.
                typeof(TableEditForm).GetField("alterTableScriptGenerator", flags).SetValue(form,
                    new AlterTableScriptGenerator(table.Connection, columns, form.Pages, constraints, table));
                var sql = new StringBuilder();
                typeof(TableEditForm).GetMethod("TableAltered", flags).Invoke(form, new object[] { sql, table, new ScriptInfo() });
                return sql.ToString().Replace("\r\n", "\n");
            }
        }

        [Fact]
        public void SATableAlter_RenamedColumnKeepsItsDataAndScriptsTheNotNullChange()
        {
            var conn = NewConnection();
            var orders = new TableTrl("db1", "orders", "DBA", null, conn);
            var varchar = new DataTypeTrl("db1", "varchar", conn, true, null, null, false, 1, 0);
            // Loaded and edited share OriginalColumnName "city" and Existing = true. Apart from
            // the name, the only change is NotNull, so the test expects a rename plus a modify,
            // never a drop.
            var loaded = new ColumnProperties(orders) { ColumnName = "city", OriginalColumnName = "city", DataType = varchar, Length = 30, Existing = true };
            var edited = new ColumnProperties(orders) { ColumnName = "town", OriginalColumnName = "city", DataType = varchar, Length = 30, Existing = true, NotNull = true };

            var sql = AlterColumns(orders, loaded, edited);

            Assert.Contains("RENAME \"city\" TO \"town\"", sql);
            // The modify statement uses the new name "town", so it must come after the rename in
            // the script.
            Assert.Contains("alter table DBA.orders modify\ntown  not null\ngo\n", sql);
            Assert.DoesNotContain("drop", sql);
        }

        [Fact]
        public void SATableAlter_ClearedDefaultIsDropped()
        {
            var conn = NewConnection();
            var orders = new TableTrl("db1", "orders", "DBA", null, conn);
            var varchar = new DataTypeTrl("db1", "varchar", conn, true, null, null, false, 1, 0);
            // The only difference is that DefaultValue "new" is cleared. The whole script must be
            // this single commented drop default batch, with nothing for the unchanged type or
            // length.
            var loaded = new ColumnProperties(orders) { ColumnName = "status", OriginalColumnName = "status", DataType = varchar, Length = 10, DefaultValue = "new", Existing = true };
            var edited = new ColumnProperties(orders) { ColumnName = "status", OriginalColumnName = "status", DataType = varchar, Length = 10, Existing = true };

            Assert.Equal("--Modify Default Value\nalter table DBA.orders alter status drop default\ngo\n\n", AlterColumns(orders, loaded, edited));
        }

        [Fact]
        public void SADBSpaceFile_WritesSizesWithDecimalPointInAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as decimal separator, so culture-sensitive formatting would give
            // "1,5". The expected text needs "1.5" and "0.5".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var file = new DBSpaceFileProperties("iq_main", "f1", "f1.iq", 1.5f, FileUnitEnum.GB, 0.5f, FileUnitEnum.GB, false);
                Assert.Equal("f1 'f1.iq' SIZE 1.5 GB RESERVE 0.5 GB", file.ToSQLString());
            }
            finally
            {
                // The saved culture is restored even when the assert fails, so later code on this
                // thread is unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
