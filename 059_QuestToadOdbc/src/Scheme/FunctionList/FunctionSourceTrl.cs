/*
 * Supplies a function's script as a query trl under the function's location. The query runs a
 * shared SQL event with the function's schema and name. When it finishes, the handler may rewrite
 * the first result row. On a DB2/400 SQL connection it prefixes the routine body with a CREATE OR
 * REPLACE FUNCTION header built from the procedure-column catalog. Changes are accepted so the
 * result reads as unmodified, and Source pulls the text through the script control.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.FunctionList
{
    public sealed class FunctionSourceTrl : ShowTrl, ITrlSource
    {
        private readonly FunctionTrl _functionTrl;

        /// <summary>
        /// The trl lives at the function's location plus "/SCRIPT", while the query parameters come
        /// from the function's own location.
        /// </summary>
        public FunctionSourceTrl(FunctionTrl functionTrl) : base(functionTrl.Location + "/SCRIPT", functionTrl.Connection)
        {
            _functionTrl = functionTrl;
            var parser = new TrlParser(functionTrl.Location);
            this.Name = Global.GetString("Script");
            this.Description = Global.GetString("Function {0}", this.Name);
            this.Sql = CommonSQLEvents.GetFunctionSource;
            this.Parameters = getSqlFunctionParameters(functionTrl.Connection, parser);
            this.QueryDone += this.CreateScriptTrlQueryDone;
            this.ShowCallback += BaseScriptControl.CreateControl;
            this.HelpFile = "TS90.chm";
            this.HelpTopic = "Script.htm";
        }
        private object[] getSqlFunctionParameters( IConnection conn, TrlParser parser )
        {
            // Order matters: the SQL expects the schema first, then the object name.
            return new object[] { parser.Schema, parser.DatabaseObject };
        }
        /// <summary>
        /// Runs after the query; an empty result is left untouched.
        /// </summary>
        private void CreateScriptTrlQueryDone( object sender, EventArgs e )
        {
            if ((sender is BaseSqlTrl scriptTrl) &&
                scriptTrl.FastTable.Rows.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                // The driver type name is matched case-insensitively anywhere in the string, so
                // other connection types keep the routine text as returned.
                if ( ( (OdbcToadConnection)Connection ).OdbcDBType.IndexOf( "DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase ) >= 0 )
                {
                    TrlParser trlParser = new TrlParser( _functionTrl.Location );
                    NativeOdbcConnection nativeConn = (NativeOdbcConnection)Connection.Db( ConnectionType.NonPooled );
                    FastTable parameters = nativeConn.GetProcedureColumns( trlParser.Schema, trlParser.DatabaseObject );
                    Connection.RollbackConnection( nativeConn );
                    Connection.Release( nativeConn );
                    sb.Append( "CREATE OR REPLACE FUNCTION " );
                    sb.Append( this.Parser.Schema + "." );
                    sb.Append( this.Parser.DatabaseObject );
                    sb.Append( " (" );
                    // Each INPUT row adds "name type," with the type read from column index 6. For
                    // example, A INTEGER and B CHAR give "(A INTEGER,B CHAR) ".
                    foreach ( FastRow row in parameters.Rows )
                    {
                        if ( ( (object)row["COLUMN_TYPE_NAME"] ).ToString().ToUpper().Equals( "INPUT" ) )
                        {
                            sb.Append( ( (object)row["COLUMN_NAME"] ) + " " + ( (object)row[6] ) + "," );
                        }
                    }
                    // Strips only the last comma. With no inputs the last character is "(", so the
                    // header reads "()".
                    if ( sb[sb.Length - 1] == ',' )
                        sb.Remove( sb.Length - 1, 1 );
                    sb.Append( ") " );
                    // Every OUTPUT row appends a RETURNS clause.
                    foreach ( FastRow row in parameters.Rows )
                    {
                        if ( ( (object)row["COLUMN_TYPE_NAME"] ).ToString().ToUpper().Equals( "OUTPUT" ) )
                        {
                            sb.Append( "RETURNS " + ( (object)row[6] ) );
                        }
                    }
                    sb.Append( Environment.NewLine );
                    sb.Append( (object)scriptTrl.FastTable.Rows[0]["ROUTINE_DEFINITION"] );
                    // The built text replaces the first cell of the first row, and that column is
                    // renamed "Text".
                    scriptTrl.FastTable.Rows[0][0] = sb.ToString();
                    scriptTrl.FastTable.Columns[0].ColumnName = "Text";
                }
                // Runs for every non-empty result, DB2/400 or not, marking the row edits as
                // accepted.
                scriptTrl.FastTable.AcceptChanges();
            }
        }
        public string Source => BaseScriptControl.GetTextFromTrl(this);
        /// <summary>
        /// Only Source is available here; asking for RecreateSource throws.
        /// </summary>
        public string RecreateSource => throw new NotSupportedException();
    }
}
