/*
 * Lists the synonyms of an ODBC connection as child nodes. GenerateData asks a native connection
 * for user tables and synonyms, filtered by the schema in this node's path. GetTrls walks the rows
 * of the inherited Data when it is a FastTable and turns each row into a SynonymTrl under this
 * location. Both methods take a connection through Db with NewConnection and return it through
 * Release in a finally block, so it is handed back on errors as well.
 */
using System.Collections.Generic;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.SynonymList
{
    public sealed class SynonymListTrl : OdbcCachedTrl, ITrlHasColumnList, ITrlImages
    {
        public SynonymListTrl(string trl, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(SynonymListTrl), trl, null, null), conn)
        {
        } // SynonymListTrl(string, IConnection)

        public override TrlCollection GetTrls()
        {
            TrlCollection result = new TrlCollection();
            FastTable fastTable = Data as FastTable;

            // This connection is opened only to read catalog support, and it is released before
            // any rows are walked.
            NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.NewConnection);
            bool hasCatalog;
            try
            {
                hasCatalog = conn.HasCatalogSupport;
            }
            finally
            {
                Connection.Release(conn);
            }

            // Data that is null, not a FastTable, or a table with zero rows gives an empty
            // collection rather than an error.
            if ((fastTable != null) && (fastTable.Rows.Count > 0))
            {
                foreach (FastRow row in fastTable.Rows)
                {
                    string schema = string.Empty;
                    string tableName = row["TABLE_NAME"].ToString();
                    // Without catalog support, or with a null or empty TABLE_SCHEM, the schema
                    // stays empty. Example: the row TABLE_NAME EMP_SYN with TABLE_SCHEM HR gives a
                    // child whose TableWithOwner is HR.EMP_SYN, and with no catalog support it is
                    // just EMP_SYN.
                    if (hasCatalog)
                    {
                        if (row["TABLE_SCHEM"] != null)
                            if (!string.IsNullOrEmpty(row["TABLE_SCHEM"].ToString()))
                                schema = row["TABLE_SCHEM"].ToString();
                    }

                    SynonymTrl newTable = new SynonymTrl(Location, tableName , schema, Connection);
                    AssignExtraColumn(newTable, schema);
                    result.Add(newTable);
                }
            }
            return result;
        } // GetTrls

        public override string Description
        {
            get { return "List of Synonyms"; }
        }

        public override string Name
        {
            get { return Global.GetString("Synonyms"); }
        } // Name

        public int ImageIndex
        {
            get { return 109; }
        } // ImageIndex

        public int SelectedImageIndex
        {
            get { return 109; }
        } // SelectedImageIndex

        public int StateImageIndex
        {
            get { return -1; }
        } // StateImageIndex

        protected override object GenerateData
        {
            get
            {
                // Only an OdbcToadConnection produces data; any other connection type gets null,
                // which GetTrls turns into an empty list.
                if (Connection is OdbcToadConnection)
                {
                    NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.NewConnection);
                    try
                    {
                        string schema = Parser.Schema;

                        // Jet engine connections drop the schema filter and pass null instead of
                        // the path's schema.
                        if (conn.IsJetEngineConnection)
                            schema = null;

                        return conn.GetTables(schema, NativeOdbcConnection.TableTypes.UserTablesAndSynonyms);
                    }
                    catch (NativeOdbcException ex)
                    {
                        // Native driver errors are rethrown as a DatabaseException that carries
                        // the connection and the original exception; other exceptions pass through
                        // unchanged.
                        throw new DatabaseException(Global.GetString("ODBC Database Error"), Connection, ex);
                    }
                    finally
                    {
                        // The rollback runs before the release, on success and on failure alike.
                        Connection.RollbackConnection(conn);
                        Connection.Release(conn);
                    }
                }
                return null;
            }
        }

        public bool HasColumnList
        {
            get
            {
                // Always true, so the column list is offered for this node.
                return true;
            } // HasColumnList
        }
    } // class SynonymListTrl
} // namespace Quest.Toad.Odbc.Scheme.SynonymList
