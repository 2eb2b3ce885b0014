/*
 * Checks that each routine editor writes a TIMESTAMP of precision 0 the way the server version
 * allows: function columns, function parameters, state variables and procedure parameters. Luw
 * builds a connection that is never opened and writes its private _version directly, after calling
 * DB2AnsweringConnection.Start. Hold puts a function's or procedure's properties into its form
 * through the non-public SetObjectProperties before that form's parameters are built. Timestamp
 * picks the single TIMESTAMP entry from a type list.
 */
using System;
using System.Linq;
using System.Reflection;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.Function;
using Quest.Toad.DB2.Doe.Procedure;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>Function and procedure editors: the type text of a TIMESTAMP whose fractional-second precision is 0.</summary>
    public class RoutineTimestampPrecisionTests
    {
        /// <summary>A DB2 LUW connection of the given server version with no server, after the program's start (its type lists).</summary>
        private static DB2ToadConnection Luw(string version)
        {
            DB2AnsweringConnection.Start();
            var conn = new DB2ToadConnection(new DB2Provider(), new DB2ConnectMediator { Database = "SAMPLE", UserName = "db2inst1" });
            // The version set here is what decides, in the theory below, whether a precision of 0
            // is written.
            typeof(Connection).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(conn, new DatabaseVersion(version));
            return conn;
        }

        /// <summary>The editor's properties, as it holds them once opened.</summary>
        private static void Hold(Quest.Toad.DB2.Doe.DB2BaseDoeForm form, object properties)
        {
            typeof(Quest.Toad.DB2.Doe.DB2BaseDoeForm).GetMethod("SetObjectProperties", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { properties });
        }

        private static ITrl Timestamp(ITrl typeList)
        {
            // Single throws unless the list holds exactly one entry named TIMESTAMP.
            return ((ITrlList)typeList).GetTrls().Cast<ITrl>().Single(t => t.Name == "TIMESTAMP");
        }

        /// <summary>From 9.7 on TIMESTAMP(0) is written out; before 9.7 the type takes no precision and stays bare.</summary>
        [Theory]
        [InlineData("11.5.0", "TIMESTAMP(0)")]
        [InlineData("9.5.0", "TIMESTAMP")]
        public void ColumnsParametersAndStateVariables_OfPrecisionZero(string version, string expected)
        {
            var conn = Luw(version);
            using (var function = new FunctionForm { Connection = conn })
            using (var procedure = new ProcedureForm { Connection = conn })
            {
                // Each property object gets the TIMESTAMP type and precision 0, and its SQL text
                // must equal the same expected string: TIMESTAMP(0) for 11.5.0 and TIMESTAMP for
                // 9.5.0.
                var column = new Quest.Toad.DB2.Doe.Function.ColumnProperties(function, true);
                column.DatatypeTrl = Timestamp(column.ColumnTypeList);
                column.columnPrecision = 0;
                Assert.Equal(expected, column.columnColumnSQL);

                // A scalar SQL function is held in the form before its parameters and state
                // variables are created.
                Hold(function, new FunctionProperties(function) { FunctionType = FunctionProperties.FunctionTypeEnum.SQL_Scalar });
                var functionParameter = new Quest.Toad.DB2.Doe.Function.ParameterProperties(function, true);
                functionParameter.DatatypeTrl = Timestamp(functionParameter.ParamTypeList);
                functionParameter.paramPrecision = 0;
                Assert.Equal(expected, functionParameter.paramColumnSQL);

                // A state variable uses the same ParamTypeList and paramColumnSQL as a parameter,
                // but has its own stateVarPrecision.
                var stateVariable = new StateVariableProperties(function, true);
                stateVariable.DatatypeTrl = Timestamp(stateVariable.ParamTypeList);
                stateVariable.stateVarPrecision = 0;
                Assert.Equal(expected, stateVariable.paramColumnSQL);

                // The procedure form likewise holds its properties, named P1, before its parameter
                // is created.
                Hold(procedure, new ProcedureProperties(procedure) { Name = "P1" });
                var parameter = new Quest.Toad.DB2.Doe.Procedure.ParameterProperties(procedure, true);
                parameter.DatatypeTrl = Timestamp(parameter.ParamTypeList);
                parameter.paramPrecision = 0;
                Assert.Equal(expected, parameter.paramColumnSQL);
            }
        }
    }
}
