/*
 * Lists the views of one ODBC schema as child ViewTrl nodes, following the same pattern as the
 * table list. GenerateData fetches either user views or user and system views, depending on the
 * connection's IncludeSystemTables option. GetTrls turns each returned row into a ViewTrl, skips
 * system views when that option is off, and flags materialized views. Unlike the table list, rows
 * are not sorted or filtered for Excel, and catalog support is kept in a local variable. Borrowed
 * connections are released in finally blocks.
 */
using System;
using System.Data;
using Quest.FastData;
using Quest.Toad.Odbc.LiveCache;
using Quest.Toad.Db;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;
using System.Collections.Generic;
using Quest.Toad.Odbc.Scheme.ObjectList;

namespace Quest.Toad.Odbc.Scheme.ViewList
{
    /// <summary>
    /// Handle Odbc Views
    /// </summary>
    public sealed class ViewListTrl : OdbcCachedTrl, ITrlHasColumnList, ITrlImages
    {
        /// <summary>
        /// Creates a new trl handling view lists 
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="conn"></param>
        public ViewListTrl(string trl, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ViewListTrl), trl), conn)
        {
        }

        /// <summary>
        /// Returns a list of ViewTrls. One ViewTrl for each view in the schema.
        /// </summary>
        /// <returns>TrlCollection[ViewTrl]</returns>
        public override TrlCollection GetTrls()
        {
            TrlCollection trlList = new TrlCollection();
            FastTable ftTable = Data as FastTable;
            // No rows, or data that is not a FastTable, gives an empty collection without
            // contacting the server.
            if (ftTable != null && ftTable.Rows.Count > 0)
            {
                // The connection is borrowed only to read catalog support and is released before
                // the loop.
                NativeOdbc.NativeOdbcConnection conn = (NativeOdbc.NativeOdbcConnection)Connection.Db(ConnectionType.Server);
                bool catalogSupport;

                try
                {
                    catalogSupport = conn.HasCatalogSupport;
                }
                finally
                {
                    Connection.Release(conn);
                }

                // The table option also governs views here; no separate setting is read for system
                // views.
                bool includeSystemViews = ((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables;

                foreach (FastRow dataRow in ftTable.Rows)
                {
                    string schemaName = string.Empty;

                    string tableName = dataRow["TABLE_NAME"].ToString();
                    // Both flags come from TABLE_TYPE by exact, case-sensitive match, so a row can
                    // be at most one of system or materialized.
                    bool systemView = SystemViewCheck(dataRow);
                    bool materilizedView = MaterializedViewCheck(dataRow);
                    if ((includeSystemViews || !systemView))
                    {
                        string Catalog = string.Empty;
                        // The schema is read from TABLE_SCHEM only when catalogs are supported and
                        // the value is non-empty; otherwise the view gets an empty owner.
                        if (catalogSupport && dataRow["TABLE_SCHEM"] != null && !string.IsNullOrEmpty(dataRow["TABLE_SCHEM"].ToString()))
                        {
                            schemaName = dataRow["TABLE_SCHEM"].ToString();
                        }

                        // Built directly here; unlike the table list's GetTableTrl, there is no
                        // per-row hook to override.
                        ViewTrl tt = new ViewTrl(Location, tableName, schemaName, Connection);
                        AssignExtraColumn(tt, schemaName);

                        // These flags decide the view's subfolder, its image and its script child
                        // in ViewTrl.
                        tt.IsSystemView = systemView;
                        tt.IsMaterializedView = materilizedView;

                        trlList.Add(tt);
                    }
                }
            }

            return trlList;
        }

        private static bool SystemViewCheck(IFastRow row)
        {
            return row["TABLE_TYPE"].ToString().Equals("SYSTEM VIEW");
        }

        private static bool MaterializedViewCheck(IFastRow row)
        {
            return row["TABLE_TYPE"].ToString().Equals("MATERIALIZED VIEW");
        }

        /// <summary>
        /// user discription of the trl
        /// </summary>
        public override string Description
        {
            get
            {
                return "List of Views";
            }
        }

        /// <summary>
        /// name of the list
        /// </summary>
        public override string Name
        {
            get
            {
                return "Views";
            }
        }

        /// <summary>
        /// the image index for the view image
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 115;
            }
        }

        /// <summary>
        /// the image index for the view image
        /// </summary>
        public int SelectedImageIndex
        {
            get
            {
                return 115;
            }
        }

        /// <summary>
        /// the image index for the view image
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// query the ODBC connection for the view list
        /// </summary>
        protected override object GenerateData
        {
            get
            {
                // Non-ODBC connections give null data, which GetTrls treats as an empty list.
                if (Connection is OdbcToadConnection)
                {
                    NativeOdbc.NativeOdbcConnection conn =
                        (NativeOdbc.NativeOdbcConnection)Connection.Db(ConnectionType.Server);

                    try
                    {
                        string schemaName = Parser.Schema;

                        // Jet-engine connections are queried without a schema, as the table list
                        // does.
                        if (conn.IsJetEngineConnection)
                        {
                            schemaName = null;
                        }

                        // IncludeSystemTables picks UserAndSystemViews instead of plain Views.
                        return (((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables ? conn.GetTables(schemaName, NativeOdbc.NativeOdbcConnection.TableTypes.UserAndSystemViews) : conn.GetTables(schemaName, NativeOdbc.NativeOdbcConnection.TableTypes.Views));
                    }
                    catch (NativeOdbc.NativeOdbcException ex)
                    {
                        // Driver errors surface as a DatabaseException that carries the native
                        // exception.
                        throw new DatabaseException(Util.Global.GetString("ODBC Database Error"), Connection, ex);
                    }
                    finally
                    {
                        // Rolls back and releases the borrowed connection whether the query
                        // succeeded or threw.
                        Connection.RollbackConnection(conn);
                        Connection.Release(conn);
                    }
                }
                return null;
            }
        }

        public bool HasColumnList
        {
            get { return true; }
        }
    }
}
