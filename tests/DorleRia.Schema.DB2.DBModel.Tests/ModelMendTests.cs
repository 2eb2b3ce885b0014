/*
 * Checks DB2 model behaviour from three kinds of input. Catalog rows are replayed through
 * LoaderUtilityTests.LoadCatalog. Two DDL scripts are loaded through DdlCompareTests.Load, whose
 * optional callback sets options before the compare. Nodes are also built directly with
 * NodeActivator. The cases cover reading an external table, the login-based default filter,
 * resolving a field's user type, copying an aggregate, recreating a security policy, and where
 * preserved-data statements fall in a generated script.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Xunit;

namespace DorleRia.Schema.DB2.DBModel.Tests
{
    /// <summary>Catalog rows, node copies and compares of the DB2 model.</summary>
    public class ModelMendTests
    {
        /// <summary>An external table read from the catalog keeps its control-characters and fill-record options apart.</summary>
        [Fact]
        public void ExternalTable_KeepsControlCharactersAndFillRecordApart()
        {
            // Keys become column names and values one row. Dictionary keeps Keys and Values in the
            // same order, so each column stays paired with its value.
            var row = new Dictionary<string, object>
            {
                { "TABSCHEMA", "APP" }, { "TABNAME", "EXT1" }, { "TYPE", "T" }, { "DB2TABLETYPE", "Base" },
                { "PROPERTY", new string(' ', 26) + "Y" }, { "FIELDDELIM", "," }, { "DATAFILE", "ext1.csv" }, { "BOOLSTYLE", "" },
                { "ISCOMPRESS", "N" }, { "ISCRINSTRING", "N" }, { "ISCTRLCHARS", "N" }, { "DATEDELIM", "-" }, { "DATESTYLE", "YMD" },
                { "DECIMALDELIM", "." }, { "ENCODING", "UTF8" }, { "ISESCAPE", "\\" }, { "ISFILLRECORD", "Y" }, { "ISIGNOREZERO", "N" },
                { "ISINCLUDEHEADER", "N" }, { "ISINCLUDEZEROSECONDS", "N" }, { "ISTIMEROUNDNANOS", "N" }, { "ISTRUNCSTRING", "N" },
                { "MAXERRORS", null }, { "MAXROWS", null }, { "NULLVALUE", "" }, { "QUOTEDVALUE", "NO" }, { "RECDELIM", "\n" },
                { "REMOTESOURCE", "" }, { "REQUIREQUOTES", "N" }, { "SKIPROWS", null }, { "SOCKETBUFSIZE", null }, { "TIMEDELIM", ":" },
                { "TIMESTYLE", "" }, { "Y2BASE", null }, { "FORMAT", "TEXT" }, { "LOGPATH", "" }, { "STATUS", "N" }, { "REMARKS", null },
                { "PARTITION_MODE", " " }, { "SECPOLICYNAME", null }, { "ENCODING_SCHEME", " " }, { "AUDITPOLICYNAME", null },
                { "CONTROL", " " }, { "TABLEORG", "R" },
            };
            // The value array is passed as a single params element, so Query builds exactly one
            // row.
            var db = LoaderUtilityTests.LoadCatalog(LoaderUtilityTests.Query("Tables", row.Keys.ToArray(), row.Values.ToArray()));

            var table = db.GetNodesFullList().OfType<CNS2Table_UDB>().Single();
            Assert.Equal(CNS2Table.TypeInd.External, table.Type);
            // ISCTRLCHARS is "N" and ISFILLRECORD is "Y", so swapping the two options would fail
            // one of these asserts.
            Assert.False(table.ExtTableIsControlCharacters);
            Assert.True(table.ExtTableIsFillRecord);
        }

        /// <summary>The default filter of a LUW source picks the schema named after the login.</summary>
        [Fact]
        public void DefaultFilter_PicksTheLoginSchema()
        {
            // No queries gives a loaded database with an empty catalog. The login is set after the
            // load, before the filter is built.
            var db = LoaderUtilityTests.LoadCatalog();
            db.Connection.Parameters.Login = "appUser";
            var filter = (CNS2FilterComponent)((CNS2RootManager)db.RootManager).FilterComponent;

            filter.ApplyDefaultFilter();

            // The login "appUser" is expected to appear upper-cased as 'APPUSER' in the filter
            // text.
            Assert.Contains("[SchemaName] = 'APPUSER'", filter.FilterString);
        }

        /// <summary>A row type field typed by an unqualified user type finds that type in its own schema.</summary>
        [Fact]
        public void FieldOfUnqualifiedUserType_FindsTypeInOwnSchema()
        {
            // The schema is created on an empty catalog, so MONEY is the only distinct type it
            // holds.
            var schema = LoaderUtilityTests.LoadCatalog().CreateSchema("APP");
            var money = NodeActivator.CreateNode(typeof(CNS2DistinctType_UDB), "MONEY", schema);
            schema.DatatypesDistinct.Add(money);
            var field = (CNS2Field)((CNS2RowType)NodeActivator.CreateNode(typeof(CNS2RowType), "ADDR", schema)).CreateField("AMOUNT");
            field.Datatype.TypeInd = DataTypeInd.UserDefined;
            // The custom type id carries only the name "MONEY" and no schema, so GetUDT has to
            // resolve it in the field's own schema.
            field.Datatype.Custom = NodeId.Create("MONEY", SQLObject.Datatype);

            // Assert.Same requires the very node that was added, not an equal copy.
            Assert.Same(money, field.GetUDT());
        }

        /// <summary>A user-defined aggregate copied onto another routine carries its procedures and parameter info along.</summary>
        [Fact]
        public void AggregateCopy_EqualsItsSource()
        {
            // Two identical one-table scripts give a root manager with both servers set. Both
            // functions are created under the first server.
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            var source = (CNS2Function_UDB)NodeActivator.CreateNode(typeof(CNS2Function_UDB), "MEDIAN", rm.ServerFirst);
            source.FunctionType = CNS2Routine.FunctionTypeInd.UserDefinedAggregateInterface;
            source.InitializeProcName = "MED_INIT";
            source.AccumulateProcName = "MED_ACC";
            source.MergeProcName = "MED_MERGE";
            source.FinalizeFuncName = "MED_FINAL";
            source.IsAccumulateProcNameSpecific = true;
            // The copy starts without these values. After CopyTo, both sides must hold key 1
            // mapped to "DOUBLE"; Assert.Equal compares the dictionary contents.
            source.ParameterInfo = new Dictionary<short, string> { { 1, "DOUBLE" } };
            var copy = (CNS2Function_UDB)NodeActivator.CreateNode(typeof(CNS2Function_UDB), "MEDIAN", rm.ServerFirst);

            source.CopyTo(copy);

            Assert.False(source.NeedRecreateTo(copy));
            Assert.Equal(source.ParameterInfo, copy.ParameterInfo);
        }

        /// <summary>On a 9.7 server a policy whose component was replaced by another (same count) has to be recreated.</summary>
        [Fact]
        public void PolicyWithReplacedComponent_NeedsRecreation()
        {
            var rm = DdlCompareTests.Load("CREATE TABLE APP.T0 (ID INTEGER);", "CREATE TABLE APP.T0 (ID INTEGER);");
            // The version is set before the policies are built and compared.
            rm.ServerFirst.Connection.ServerVersion = new CNSVersion(9, 7);
            var current = (CNS2SecurityPolicy_UDB)NodeActivator.CreateNode(typeof(CNS2SecurityPolicy_UDB), "POL", rm.ServerFirst);
            var wanted = (CNS2SecurityPolicy_UDB)NodeActivator.CreateNode(typeof(CNS2SecurityPolicy_UDB), "POL", rm.ServerFirst);
            // Both sides have two components and share LEVEL; only DEPT versus REGION differs. A
            // changed component must force recreation even when the counts match.
            current.Components.Add("LEVEL");
            current.Components.Add("DEPT");
            wanted.Components.Add("LEVEL");
            wanted.Components.Add("REGION");

            Assert.True(current.NeedRecreateTo(wanted));
            Assert.Equal(CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds, current.CompareProperties(wanted));
        }

        /// <summary>
        /// With the export/import statements option and data moved without utilities, a recreated table's rows are
        /// copied out before the drop and inserted into the new table after it is created.
        /// </summary>
        [Fact]
        public void PreservedData_IsExportedBeforeDropAndImportedAfterCreate()
        {
            // Only NAME changes, from VARCHAR(50) to VARCHAR(80). The test expects the table to be
            // dropped and created again, with the four options applied in the callback.
            var rm = DdlCompareTests.Load("CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(50) NOT NULL);",
                "CREATE TABLE APP.CUSTOMER (ID INTEGER NOT NULL, NAME VARCHAR(80) NOT NULL);", r =>
                {
                    r.PLSettings.SetOption(PlOptionIdx.UseDataPreservation, true);
                    r.PLSettings.SetOption(PlOptionIdx.AlwaysGenerateDmlCommands, true);
                    r.PLSettings.SetOption(PlOptionIdx.OPT_USEIEXPORTIMPORT, true);
                    r.PLSettings.SetOption(PlOptionIdx.DataMigrationWithoutUtilities, true);
                });
            string script = rm.ScriptGenerate(true, null).Text;

            int drop = script.IndexOf("DROP TABLE APP.CUSTOMER", StringComparison.Ordinal);
            int create = script.IndexOf("CREATE TABLE APP.CUSTOMER", StringComparison.Ordinal);
            // InRange from 0 to the drop position fails if the SELECT is missing (index -1) or
            // comes after the DROP.
            Assert.InRange(script.IndexOf("SELECT ID, NAME FROM APP.CUSTOMER", StringComparison.Ordinal), 0, drop);
            // The search starts at the CREATE, so an INSERT earlier in the script does not count.
            // The script is the failure message.
            Assert.True(script.IndexOf("INSERT INTO APP.CUSTOMER", create, StringComparison.Ordinal) > create, script);
        }
    }
}
