/*
 * Tests UtilGenerator.UtilGenStmt on object trees built from mocks: columns inside tables inside
 * one tablespace DB1.TS1, reached through the parameters' Objects container. Each helper sets up
 * just the members the generator reads, and tables point back to their tablespace so the tree can
 * be walked both ways. The tests cover LOAD with a renamed column or an added-only table, IMPORT
 * with an XML column, repeated RUNSTATS runs on one generator, and REORG with remote image copies.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using Moq;
using Quest.Toad.DB2Utility;
using Xunit;

namespace Quest.Toad.DB2Utility.Tests
{
    /// <summary>Utility statements generated for tables chosen in the editor.</summary>
    public class UtilGeneratorMendTests
    {
        /// <summary>
        /// TypeInd and BaseTypeInd are set to the same type, which defaults to Integer.
        /// </summary>
        private static IColumnParms Column(string name, DB2DataTypeInd type = DB2DataTypeInd.Integer)
        {
            var datatype = new Mock<IDatatype>();
            datatype.SetupGet(x => x.TypeInd).Returns(type);
            datatype.SetupGet(x => x.BaseTypeInd).Returns(type);
            var column = new Mock<IColumnParms>();
            column.SetupGet(x => x.Name).Returns(name);
            column.SetupGet(x => x.Datatype).Returns(datatype.Object);
            return column.Object;
        }

        /// <summary>
        /// Old is the column before the edit and New the column after it; a null Old with Added
        /// state stands for a column that did not exist before.
        /// </summary>
        private static IColumnState ColumnState(IColumnParms oldColumn, IColumnParms newColumn, ObjStateInd state = ObjStateInd.NoChanges)
        {
            var column = new Mock<IColumnState>();
            column.SetupGet(x => x.Old).Returns(oldColumn);
            column.SetupGet(x => x.New).Returns(newColumn);
            column.SetupGet(x => x.State).Returns(state);
            return column.Object;
        }

        /// <summary>
        /// Old and New share one ITableParms, so the table name never changes; selected sets
        /// ToBeProcessed on the table alone, and the table has no indexes.
        /// </summary>
        private static ITableState Table(string name, bool selected, params IColumnState[] columns)
        {
            var parms = new Mock<ITableParms>();
            parms.SetupGet(x => x.SchemaName).Returns("APP");
            parms.SetupGet(x => x.Schema).Returns("APP");
            parms.SetupGet(x => x.Name).Returns(name);
            var table = new Mock<ITableState>();
            table.SetupGet(x => x.ToBeProcessed).Returns(selected);
            table.SetupGet(x => x.Old).Returns(parms.Object);
            table.SetupGet(x => x.New).Returns(parms.Object);
            table.SetupGet(x => x.Columns).Returns(new List<IColumnState>(columns));
            table.SetupGet(x => x.Indexes).Returns(new List<IIndexState>());
            return table.Object;
        }

        /// <summary>Tablespace DB1.TS1 holding the tables; selected as a whole or not.</summary>
        private static ITablespaceState Space(bool selected, params ITableState[] tables)
        {
            var parms = new Mock<ITablespaceParms>();
            parms.SetupGet(x => x.Name).Returns("TS1");
            parms.SetupGet(x => x.Database).Returns("DB1");
            var space = new Mock<ITablespaceState>();
            space.SetupGet(x => x.ToBeProcessed).Returns(selected);
            space.SetupGet(x => x.Old).Returns(parms.Object);
            space.SetupGet(x => x.New).Returns(parms.Object);
            space.SetupGet(x => x.Type).Returns(ObjectTypeInd.Tablespace);
            space.SetupGet(x => x.Tables).Returns(new List<ITableState>(tables));
            // The back-reference is set up after the space mock exists, since each table must
            // return the space that contains it.
            foreach (ITableState table in tables)
                Mock.Get(table).SetupGet(x => x.Tablespace).Returns(space.Object);
            return space.Object;
        }

        /// <summary>
        /// The objects container returns only this tablespace and no indexes. ExportFileName is a
        /// tracked property starting as an empty dictionary, so values the generator stores there
        /// persist across calls on the same parameters.
        /// </summary>
        private static IDB2UtilityParams Parms(UtilityInd utility, bool zos, ITablespaceState space, UtilTemplateSettings settings)
        {
            var objects = new Mock<IObjectsContainer>();
            objects.Setup(x => x.GetSpaceList()).Returns(new List<ITablespaceState> { space });
            objects.Setup(x => x.GetIndexList()).Returns(new List<IIndexState>());
            var parms = new Mock<IDB2UtilityParams>();
            parms.SetupGet(x => x.Utility).Returns(utility);
            parms.SetupGet(x => x.ZOS).Returns(zos);
            parms.SetupGet(x => x.Objects).Returns(objects.Object);
            parms.SetupGet(x => x.StatementDelimiter).Returns(";");
            parms.SetupGet(x => x.Quotation).Returns(QuotingTypeInd.DoubleQuote);
            parms.SetupGet(x => x.UtilTemplSettings).Returns(settings);
            parms.SetupProperty(x => x.ExportFileName, new Dictionary<string, string>());
            return parms.Object;
        }

        private static UtilTemplateSettings Settings()
        {
            var settings = new UtilTemplateSettings();
            settings.ExportDataDirectory = "C:\\exp";
            return settings;
        }

        [Fact]
        public void Load_of_a_renamed_column_reads_the_file_column_by_its_old_name()
        {
            // The tablespace is selected as a whole, so its tables are processed even though each
            // table's own flag is false.
            ITablespaceState space = Space(true, Table("ORDERS", false, ColumnState(Column("QTY"), Column("QUANTITY"), ObjStateInd.Modified)));

            string sql = new UtilGenerator(null).UtilGenStmt(Parms(UtilityInd.Load, false, space, Settings()));

            // METHOD N lists the file column by its old name QTY while the INSERT target uses the
            // new name QUANTITY; lines break with CRLF and are indented two spaces.
            Assert.Contains("METHOD N (\r\n  \"QTY\")", sql);
            Assert.Contains("INSERT INTO APP.ORDERS(\r\n  \"QUANTITY\"\r\n    )", sql);
        }

        [Fact]
        public void Load_of_several_tables_keeps_the_statements_before_a_table_with_nothing_to_load()
        {
            // NOTES has only an Added column, so there is nothing to load for it and it is left
            // out, while the ORDERS statement before it is kept.
            ITablespaceState space = Space(true,
                Table("ORDERS", false, ColumnState(Column("QTY"), Column("QTY"))),
                Table("NOTES", false, ColumnState(null, Column("TEXT"), ObjStateInd.Added)));

            string sql = new UtilGenerator(null).UtilGenStmt(Parms(UtilityInd.Load, false, space, Settings()));

            Assert.StartsWith("LOAD CLIENT FROM", sql);
            Assert.Contains("INSERT INTO APP.ORDERS(", sql);
            Assert.DoesNotContain("NOTES", sql);
        }

        [Fact]
        public void Import_of_a_table_with_an_XML_column_has_no_empty_MODIFIED_BY()
        {
            // A table whose only column is XML must not produce a MODIFIED BY clause with no
            // modifiers.
            ITablespaceState space = Space(true, Table("DOCS", false, ColumnState(Column("BODY", DB2DataTypeInd.Xml), Column("BODY", DB2DataTypeInd.Xml))));

            string sql = new UtilGenerator(null).UtilGenStmt(Parms(UtilityInd.Import, false, space, Settings()));

            Assert.StartsWith("IMPORT FROM", sql);
            Assert.DoesNotContain("MODIFIED BY", sql);
        }

        [Fact]
        public void Second_run_of_the_generator_for_the_same_selected_table_generates_it_again()
        {
            // Here only the table is selected, not the space; the expected RUNSTATS TABLESPACE
            // DB1."TS1" shows the z/OS statement still names the containing space.
            ITablespaceState space = Space(false, Table("ORDERS", true, ColumnState(Column("QTY"), Column("QTY"))));
            IDB2UtilityParams parms = Parms(UtilityInd.RunStats, true, space, Settings());
            var generator = new UtilGenerator(null);

            string first = generator.UtilGenStmt(parms);
            // A second call on the same generator and parameters must give the same text, so any
            // state left by the first run must not make it skip the table.
            string second = generator.UtilGenStmt(parms);

            Assert.StartsWith("RUNSTATS TABLESPACE DB1.\"TS1\"", first);
            Assert.Equal(first, second);
        }

        [Fact]
        public void Reorg_with_a_secondary_remote_copy_uses_the_secondary_remote_template()
        {
            ITablespaceState space = Space(true, Table("ORDERS", false));
            // Every template name resolves to an entry whose DSN mask is HLQ. followed by that
            // name, so each emitted DSN shows which template was used.
            Mock.Get(space).Setup(x => x.GetMemberTemplateMember(It.IsAny<string>())).Returns<string>(name => DB2TemplateMendTests.Entry("HLQ." + name));
            UtilTemplateSettings settings = Settings();
            settings.UnloadTemplate = "UNLD";
            settings.PrimaryRemoteTemplate = "PRIREM";
            settings.SecondaryRemoteTemplate = "SECREM";
            // With both remote copies on, DSN HLQ.SECREM shows that the secondary remote copy is
            // built from SecondaryRemoteTemplate and not from the primary template.
            settings.PerformPrimaryRemoteImageCopy = true;
            settings.PerformSecondaryRemoteImageCopy = true;

            string sql = new UtilGenerator(null).UtilGenStmt(Parms(UtilityInd.Reorg, true, space, settings));

            Assert.Contains(" DSN HLQ.PRIREM", sql);
            Assert.Contains(" DSN HLQ.SECREM", sql);
        }
    }
}
