/*
 * Lists the functions of one schema through the ODBC function catalog and turns each catalog row
 * into a function trl. GenerateData borrows a non-pooled connection, queries by the location's
 * schema, rolls back and releases it. Driver errors are wrapped as database errors. GetTrls and
 * GetTrlCount both read Data as a table of catalog rows, so an empty or missing table yields no
 * children and a zero count.
 */
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    internal sealed class FunctionListTrl : OdbcCachedTrl, ITrlImages
    {
        public FunctionListTrl(string trl, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(FunctionListTrl), trl, null, null), conn)
        {
        }
        public override TrlCollection GetTrls()
        {
            var trls = new TrlCollection();
            // Data is read as a catalog table; when it is null the method returns an empty
            // collection.
            var functions = (FastTable) Data;
            if (functions != null)
            {
                foreach (FastRow row in functions)
                {
                    string functionOwner = string.Empty;
                    // PROCEDURE_NAME is required, since a missing value would throw on ToString.
                    string functionName = ((object) row["PROCEDURE_NAME"]).ToString();
                    // The owner stays empty when PROCEDURE_SCHEM is null or blank, so the child's
                    // FunctionWithOwner shows the bare name.
                    if (((object)row["PROCEDURE_SCHEM"]) != null && !string.IsNullOrEmpty(((object)row["PROCEDURE_SCHEM"]).ToString()))
                        functionOwner = ((object)row["PROCEDURE_SCHEM"]).ToString();
                    var functionTrl = new FunctionTrl(this.Location, functionName, functionOwner, Connection);
                    AssignExtraColumn(functionTrl, functionOwner);
                    trls.Add(functionTrl);
                }
            }
            return trls;
        }
        public override int GetTrlCount()
        {
            // The count of the rows GetTrls lists.
            return Data is FastTable list ? list.Rows.Count : 0;
        }
        public override string Description => "List of Functions";
        public override string Name => "Functions";
        /// <summary>
        /// Uses the same image index as FunctionTrl and FunctionListImplementation.
        /// </summary>
        public int ImageIndex => 87;
        public int SelectedImageIndex => 87;
        public int StateImageIndex => -1;
        protected override object GenerateData
        {
            get
            {
                var nativeConn = (NativeOdbcConnection)Connection.Db(ConnectionType.NonPooled);
                try
                {
                    // The finally block still runs after this value is computed, so the connection
                    // is rolled back and released on success as well as failure.
                    return nativeConn.GetFunctionList(Parser.Schema);
                }
                catch (NativeOdbcException ex)
                {
                    // Only driver exceptions are wrapped, with a localized message and the
                    // connection; other exceptions pass through unchanged.
                    throw new DatabaseException(Global.GetString("ODBC Database Error"), Connection, ex);
                }
                finally
                {
                    Connection.RollbackConnection(nativeConn);
                    Connection.Release(nativeConn);
                }
            }
        }
    }
}
