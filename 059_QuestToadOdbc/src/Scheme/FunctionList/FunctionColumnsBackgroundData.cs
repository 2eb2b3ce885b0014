/*
 * Lists the parameters of one ODBC function or procedure for a tab. The schema and object name are
 * parsed once from the location when the object is built. Each read of the data borrows a
 * non-pooled connection, queries the procedure-column catalog, rolls back and releases. Configured
 * hidden columns then have their captions cleared.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    internal sealed class FunctionColumnsBackgroundData : BasicTabBackgroundData
    {
        private readonly FunctionTrl _function;

        public FunctionColumnsBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback) :
            base(definition, location, connection, createtrlCallback)
        {
            // Only the parsed location matters here, so the name and owner passed in are empty
            // strings.
            _function = new FunctionTrl(location, "", "", connection);
        }

        protected override object BackgroundData
        {
            get
            {
                FastTable parameters;
                var nativeConn = (NativeOdbcConnection) Connection.Db(ConnectionType.NonPooled);
                try
                {
                    // The catalog is filtered by the schema and object name parsed from the
                    // location, not by the owner stored in the trl's extra part.
                    parameters = ((NativeOdbcConnection)nativeConn).GetProcedureColumns(_function.Parser.Schema, _function.Parser.DatabaseObject);
                }
                finally
                {
                    Connection.RollbackConnection(nativeConn);
                    Connection.Release(nativeConn);
                }
                //hide any columns required
                foreach (string column in _definition.HiddenColumns)
                {
                    // A hidden-column name that the catalog result lacks is ignored.
                    if (parameters.Columns.Contains(column))
                        parameters.Columns[column].Caption = null;
                }
                return parameters;
            }
        }
    }
}
