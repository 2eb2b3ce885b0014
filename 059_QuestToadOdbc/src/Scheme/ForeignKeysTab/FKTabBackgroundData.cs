/*
 * Builds the foreign-key grid for one table from the ODBC catalog. A non-pooled native connection
 * is borrowed, asked for exported keys on the table named by the location, then rolled back and
 * released. The returned columns and rows are copied into a fresh table. Configured hidden columns
 * then lose their captions. On a connection that is not an ODBC one, the result is an empty table
 * with no columns.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using static Quest.Toad.NativeOdbc.OdbcAPI;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme.ForeignKeysTab
{
    internal sealed class FKTabBackgroundData : BasicTabBackgroundData
    {
        public FKTabBackgroundData(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback) :
            base(definition, TrlStrings.CreateNewStringTrl(typeof(FKTabBackgroundData), location, null, null), connection, createtrlCallback)
        {
        }

        protected override object BackgroundData
        {
            get
            {
                // The result starts empty and stays that way, with no columns, unless the ODBC
                // branch below fills it.
                var fks = new FastTable();
                if (this.Connection is OdbcToadConnection)
                {
                    // A non-pooled connection is taken here, and the finally block hands it back
                    // after the catalog call whether or not that call throws.
                    var nativeConn = (NativeOdbcConnection) this.Connection.Db(ConnectionType.NonPooled);
                    var tableTrl = new TableList.TableTrl(this.Location, null, null, this.Connection);
                    FastTable foreignKeys;

                    try
                    {
                        // The owner comes from the parsed table when set, otherwise from the
                        // location's schema. File-based databases pass a null owner so the catalog
                        // is not filtered by schema.
                        string owner = tableTrl.Owner;
                        if (string.IsNullOrEmpty(owner))
                            owner = tableTrl.Parser.Schema;
                        if (((OdbcToadConnection) this.Connection).IsFileBasedDatabase)
                            owner = null;
                        // Asks for the ExportedKeys kind of key for this table, not the keys it
                        // imports.
                        foreignKeys = nativeConn.GetForeignKeys(owner, tableTrl.Name, ForeignKeyType.ExportedKeys);
                    }
                    finally
                    {
                        // Rollback comes before release, so the connection goes back with no open
                        // transaction from the catalog call.
                        this.Connection.RollbackConnection(nativeConn);
                        this.Connection.Release(nativeConn);
                    }

                    if (foreignKeys != null)
                    {
                        // Columns are taken from the first catalog result only while the result
                        // table has none, and rows are then copied by value array in the same
                        // column order.
                        if (fks.Columns.Count == 0)
                        {
                            foreach (FastColumn c in foreignKeys.Columns)
                                fks.Columns.Add(c);
                        }
                        foreach (FastRow row in foreignKeys.Rows)
                            fks.AddRow(row.ItemArray);
                    }
                }
                //hide any columns required
                foreach (string column in _definition.HiddenColumns)
                {
                    // Only columns present in the result are touched, so a hidden-column name that
                    // the driver does not return is skipped.
                    if (fks.Columns.Contains(column))
                        fks.Columns[column].Caption = null;
                }
                return fks;
            }
        }
    }
}
