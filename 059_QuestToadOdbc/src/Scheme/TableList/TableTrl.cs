/*
 * Represents one table in the ODBC scheme tree and supplies its drop SQL, DDL source, columns,
 * foreign-key relations and comment. Name and owner are read from the parsed path. Children come
 * from the scheme definition's tab nodes, plus a DDL script node unless the connection is CSV
 * text. The two relation methods fetch foreign-key rows through a native connection and pair
 * columns of this table with columns of the other table into TrlRelation objects. The comment is
 * queried once with connection-specific SQL and then kept in a field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Quest.FastData;

using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc;
using Quest.Toad.Odbc.LiveCache;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.ScriptTab;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.TableList
{
    public class TableTrl : OdbcCachedObjectTrl, ITrlDrop, ITrlDropOption, ICloneable, ITrlSource, ITrlColumnList, ITrlRelation,ITrlComment
    {
        public TableTrl(string trl, string tableName, string owner, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(TableTrl), trl, tableName, owner), conn)
        {
            // Both constructors default to a plain table; setting TableType to LinkedTable later
            // changes ImageIndex.
            _type = TableTrlType.Table;
        } // TableTrl(string, string, string)

        public TableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            _type = TableTrlType.Table;
        } // TableTrl(string, IConnection)

        public override string Description
        {
            get { return "Table " + TableWithOwner; }
        } // Description

        public string TableWithOwner
        {
            get
            {
                if (string.IsNullOrEmpty(Owner)) return Name;
                return Owner + "." + Name;
            }
        } // TableWithOwner

        public string Owner
        {
            get
            {
                // The owner is the first extra value of the parsed path, or an empty string when
                // there is none.
                if ((Parser.Extra != null) && (Parser.Extra.Length > 0)) return Parser.Extra[0];
                return string.Empty;
            }
        } // Owner

        public override string Name
        {
            get { return Parser.DatabaseObject; }
        } // Name

        public object DropOptions
        {
            // A new TableDropOptions is created on each read, so changes made to one returned
            // object are not seen by the next read.
            get { return new TableDropOptions(); }
        } // DropOptions

        public object GenerateSqlDropOptions
        {
            get { return DropOptions; }
        } // GenerateSqlDropOptions

        public string GetDropSql(object options)
        {
            StringBuilder resultBuilder = new StringBuilder();
            resultBuilder.Append("DROP TABLE ");
            resultBuilder.Append(TrlScheme.ObjectName(this));
            TableDropOptions dropOptions = options as TableDropOptions;
            // A constraint value other than None is appended as its enum name after a space. Null
            // options, options of another type, or None leave a bare DROP TABLE statement.
            if ((dropOptions != null) && (dropOptions.Constraints != TableDropConstraint.None))
                resultBuilder.Append(string.Format(" {0}", dropOptions.Constraints));
            return resultBuilder.ToString();
        } // GetDropSql

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        } // GetDropExtraTrls

        /// <summary>
        /// Virtual so that derived table kinds can return their own type; this version keeps only
        /// the location and the connection.
        /// </summary>
        public virtual object Clone()
        {
            return new TableTrl(Location, null, null, Connection);
        } // Clone

        public bool IsSystemTable
        {
            get { return _isSystemTable; }
            set { _isSystemTable = value; }
        } // IsSystemTable

        public enum TableTrlType
        {
            Table,
            LinkedTable
        } // enum TableTrlType

        #region ITrlSource implementation

        /// <summary>
        /// Backing value for SubFolder, returned only while the table is not flagged as a system
        /// table.
        /// </summary>
        private string _subFolder;
        private bool _isSystemTable = false;
        private TableTrlType _type;

        public TableTrlType TableType
        {
            get { return _type; }
            set { _type = value; }
        } // TableType

        public string Source
        {
            get { return RecreateSource; }
        } // Source

        public string RecreateSource
        {
            // Each read builds a DDLScriptTrl at Location plus "/SCRIPT" and returns its
            // DDLScript, so the source is produced again on every read rather than stored.
            get
            {
                DDLScriptTrl dst = new DDLScriptTrl(Location + "/SCRIPT", Connection);
                return dst.DDLScript;
            }
        } // RecreateSource

        public override int ImageIndex
        {
            get
            {
                switch (_type)
                {
                    case TableTrlType.Table: return 111;
                    case TableTrlType.LinkedTable: return 465;
                }
                // Any enum value not matched above falls back to the plain table image.
                return 111;
            }
        } // ImageIndex

        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        } // SelectedImageIndex


        public override int StateImageIndex
        {
            get { return -1; }
        } // StateImageIndex

        public override string SubFolder
        {
            get
            {
                // The system table flag overrides any assigned subfolder and places the table
                // under the localized System Tables folder.
                if (_isSystemTable)
                    return Global.GetString("System Tables");
                return _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }

        public virtual TrlCollection GetColumnTrls()
        {
            // Queries a new ColumnListTrl on the same location on every call.
            return new ColumnListTrl(Location, Connection).GetTrls();
        } // GetColumnTrls



        #endregion

        protected override object EncapsulateData(object data)
        {
            // Wraps incoming data in a TableCache bound to this table.
            return new TableCache(this, data);
        } // EncapsulateData

        /// <summary>
        /// Matches names with case-sensitive Equals against a freshly fetched column list; it
        /// returns null when nothing matches, and a null name throws.
        /// </summary>
        public ColumnList.ColumnTrl GetColumnByName(string columnName)
        {
            List<ITrl> trls = GetColumnTrls();

            foreach (ColumnList.ColumnTrl column in trls)
            {
                if (columnName.Equals(column.Name))
                {
                    return column;
                }
            }
            return null;
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection result = new TrlCollection();
            // The cast requires an OdbcToadConnection.
            SchemeDefinition schemeDef = ((OdbcToadConnection)Connection).SchemeDefinition;
            TypeTrlDefinition type = schemeDef.GetType(Parser.Type);

            // The loop dereferences type, so the path's type id must resolve in the scheme
            // definition.
            foreach (BaseTrlDefinition item in type.TabTrls)
            {
                if (item.CanHandle(Connection))
                    result.Add(item.BaseTrlImplementation.CreateTrl(Connection, Location, item));
            }

            // Only for the schema type are the in-schema object types added, each on this path
            // with the object name cleared and the type swapped.
            if (schemeDef.SchemaType == type)
            {
                TrlParser pathParser = new TrlParser(this);
                pathParser.DatabaseObject = null;
                foreach (TypeTrlDefinition schemeType in schemeDef.Types)
                {
                    if (schemeType.InSchema)
                    {
                        pathParser.Type = schemeType.Id;
                        result.Add(schemeType.BaseTrlImplementation.CreateTrl(Connection, pathParser.Trl, schemeType));
                    }
                }
            }
            // Every connection except CSV text gets a DDL script child, including connections that
            // are not OdbcToadConnection, since the check then yields null.
            if ((Connection as OdbcToadConnection)?.IsCsvText != true)
            {
                result.Add(new DDLScriptTrl(Location + "/SCRIPT", Connection));
            }

            

            return result;
        }

        /// <summary>
        /// Builds relations from the ImportedKeys rows for this table, with this table passed first
        /// together with the PKCOLUMN_NAME columns.
        /// </summary>
        public TrlRelation[] GetReferedTo()
        {
            ArrayList relationCollection = new ArrayList();
            ArrayList sourceColumnCollection = new ArrayList();
            ArrayList targetColumnCollection = new ArrayList();

            bool hasCatalog;
            string tableSchema = string.Empty;

            NativeOdbcConnection conn = (NativeOdbcConnection) Connection.Db(ConnectionType.NewConnection);
            FastTable fkList;
            try
            {
                string owner = Owner;
                // The owner falls back to the path's schema, and file-based databases pass a null
                // owner instead.
                if (string.IsNullOrEmpty(owner)) owner = Parser.Schema;

                if (((OdbcToadConnection)Connection).IsFileBasedDatabase) owner = null;
                fkList = conn.GetForeignKeys(owner, Name, OdbcAPI.ForeignKeyType.ImportedKeys);
                // Catalog support is read while the connection is still held, because it is
                // released in the finally block.
                hasCatalog = conn.HasCatalogSupport;
            }
            finally
            {
                Connection.Release(conn);
            }
            sourceColumnCollection.Clear();
            targetColumnCollection.Clear();

            string strConnName = string.Empty;
            TableTrl targetTable = null;
            string tName = string.Empty;

            if (fkList != null)
            {
                foreach (FastRow row in fkList.Rows)
                {
                    // tName, tableSchema and strConnName persist across rows, so a row with a null
                    // value in one of these columns keeps the previous row's value.
                    if (row["FKTABLE_NAME"] != null)
                        tName = row["FKTABLE_NAME"].ToString();

                    if (hasCatalog)
                    {
                        if (row["FKTABLE_SCHEM"] != null)
                            if (! string.IsNullOrEmpty(row["FKTABLE_SCHEM"].ToString()))
                                tableSchema = row["FKTABLE_SCHEM"].ToString();
                    }
                    // The schema segment of the target path defaults to this path's encoded schema
                    // and is replaced by the row's FKTABLE_SCHEM when it is non-empty, whatever
                    // the catalog support. Example: a row schema SALES gives BaseTrl plus
                    // /TABLE/SALES.
                    string schX = TrlParser.Encode(Parser.Schema);
                    if (row["FKTABLE_SCHEM"]!=null)
                        if (!string.IsNullOrEmpty(row["FKTABLE_SCHEM"].ToString()))
                             schX = row["FKTABLE_SCHEM"].ToString();
                    targetTable = new TableTrl(Parser.BaseTrl + "/TABLE/" + schX, tName, tableSchema, Connection);

                    if (row["FK_NAME"] != null)
                        strConnName = row["FK_NAME"].ToString();

                    // Backticks become spaces and are trimmed away, so `ID` looks up the column
                    // ID.
                    if (row["FKCOLUMN_NAME"] != null)
                        if (!row["FKCOLUMN_NAME"].ToString().Equals(""))
                            sourceColumnCollection.Add(targetTable.GetColumnByName(
                                 row["FKCOLUMN_NAME"].ToString().Replace('`', ' ').Trim()));

                    if (row["PKCOLUMN_NAME"] != null)
                        if (!row["PKCOLUMN_NAME"].ToString().Equals(""))
                            targetColumnCollection.Add(GetColumnByName(
                                 row["PKCOLUMN_NAME"].ToString().Replace('`', ' ').Trim()));
                    // Columns accumulate until both lists are non-empty; then one relation is
                    // emitted and both lists are cleared. A row that fills only one side joins
                    // with a later row's other side. A failed lookup adds null, which still counts
                    // toward the totals.
                    if ((sourceColumnCollection.Count > 0) && (targetColumnCollection.Count > 0))
                    {
                        relationCollection.Add(new TrlRelation(strConnName, this,
                            (ITrl[])targetColumnCollection.ToArray(typeof(ITrl)), targetTable,
                            (ITrl[])sourceColumnCollection.ToArray(typeof(ITrl))));
                        sourceColumnCollection.Clear();
                        targetColumnCollection.Clear();
                    }
                }
            }

            // A null key list or one with no rows gives an empty array.
            TrlRelation[] result = (TrlRelation[])relationCollection.ToArray(typeof(TrlRelation));
            return result;
        }

        /// <summary>
        /// Mirrors GetReferedTo using ExportedKeys. The row's PK table becomes targetTable and
        /// supplies the PK columns, while FKCOLUMN_NAME is looked up on this table.
        /// </summary>
        public TrlRelation[] GetReferedBy()
        {
            ArrayList relationCollection = new ArrayList();
            ArrayList sourceColumnCollection = new ArrayList();
            ArrayList targetColumnCollection = new ArrayList();

            bool hasCatalog;
            string tableSchema = string.Empty;

            NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.NewConnection);
            FastTable fkList;
            try
            {
                string owner = Owner;
                if (string.IsNullOrEmpty(owner)) owner = Parser.Schema;

                // File-based databases pass a null owner, so the lookup is not filtered by schema.
                if (((OdbcToadConnection)Connection).IsFileBasedDatabase) owner = null;
                fkList = conn.GetForeignKeys(owner, Name, OdbcAPI.ForeignKeyType.ExportedKeys);
                hasCatalog = conn.HasCatalogSupport;
            }
            finally
            {
                Connection.Release(conn);
            }
            sourceColumnCollection.Clear();
            targetColumnCollection.Clear();

            string strConnName = string.Empty;
            TableTrl targetTable = null;
            string tName = string.Empty;

            if (fkList != null)
            {
                foreach (FastRow row in fkList.Rows)
                {
                    if (row["PKTABLE_NAME"] != null)
                        tName = row["PKTABLE_NAME"].ToString();

                    if (hasCatalog)
                    {
                        if (row["PKTABLE_SCHEM"] != null)
                            if (!string.IsNullOrEmpty(row["PKTABLE_SCHEM"].ToString()))
                                tableSchema = row["PKTABLE_SCHEM"].ToString();
                    }
                    string schX = TrlParser.Encode(Parser.Schema);
                    // On Netezza the row's PKTABLE_SCHEM is not used for the path segment, which
                    // stays this path's encoded schema.
                    if (!conn.IsNetezza)
                        if (row["PKTABLE_SCHEM"] != null)
                            if (!string.IsNullOrEmpty(row["PKTABLE_SCHEM"].ToString()))
                                schX = row["PKTABLE_SCHEM"].ToString();
                    targetTable = new TableTrl(Parser.BaseTrl + "/TABLE/" + schX, tName, tableSchema, Connection);

                    if (row["FK_NAME"] != null)
                        strConnName = row["FK_NAME"].ToString();

                    if (row["FKCOLUMN_NAME"] != null)
                        if (!row["FKCOLUMN_NAME"].ToString().Equals(""))
                            sourceColumnCollection.Add(GetColumnByName(
                                 row["FKCOLUMN_NAME"].ToString().Replace('`', ' ').Trim()));
                    if (row["PKCOLUMN_NAME"] != null)
                        if (!row["PKCOLUMN_NAME"].ToString().Equals(""))
                            targetColumnCollection.Add(targetTable.GetColumnByName(
                                 row["PKCOLUMN_NAME"].ToString().Replace('`', ' ').Trim()));

                    if ((sourceColumnCollection.Count > 0) && (targetColumnCollection.Count > 0))
                    {
                        // Here targetTable is passed first with its PK columns and this table last
                        // with the FK columns, the reverse of GetReferedTo.
                        relationCollection.Add(new TrlRelation(strConnName, targetTable,
                            (ITrl[])targetColumnCollection.ToArray(typeof(ITrl)), this,
                            (ITrl[])sourceColumnCollection.ToArray(typeof(ITrl))));
                        sourceColumnCollection.Clear();
                        targetColumnCollection.Clear();
                    }
                }
            }
            TrlRelation[] result = (TrlRelation[])relationCollection.ToArray(typeof(TrlRelation));
            return result;
        }

        #region ITrlComment Members
        /// <summary>
        /// Null means not yet loaded; once it is set, Comment returns it without querying.
        /// </summary>
        private string _comment = null;
        public virtual string Comment
        {
            get
            {
                if (_comment != null)
                    return _comment;

                if (Connection is OdbcToadConnection)
                {
                    NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.NewConnection);

                    try
                    {
                        // The comment query comes from the connection; when it is empty, control
                        // falls through to using the table name.
                        string tableCommentSQL = CommonSQLEvents.SelectTableComment.String(Connection, false);
                        if (!string.IsNullOrEmpty(tableCommentSQL))
                        {
                            System.Data.IDataParameter[] parameters;
                            // The object name and the schema are handed to EvaluateSql in that
                            // order.
                            tableCommentSQL = SqlFunction.EvaluateSql((Connection)Connection, tableCommentSQL,
                                new string[] { Parser.DatabaseObject, Parser.Schema }, out parameters);

                            FastData.FastTable commentsData = conn.ExecuteSQL(tableCommentSQL);

                            // A first row with a non-null COMMENT is cached. No rows or a null
                            // COMMENT return an empty string without caching, so the query runs
                            // again on the next read.
                            if ((commentsData != null) && (commentsData.Rows.Count > 0) &&
                                (commentsData.Rows[0]["COMMENT"] != null))
                            {
                                _comment = commentsData.Rows[0]["COMMENT"].ToString();
                                return _comment;
                            }
                            else
                                return string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure is only written to debug output, and the table name then
                        // becomes the cached comment.
                        Debug.WriteLine("Error fetching table comment:");
                        Debug.WriteLine(ex.Message);
                    }
                    finally
                    {
                        Connection.Release(conn);
                    }
                }
                // Reached for other connection types, for an empty comment query, or after an
                // error; the name is cached, so later reads do not query again.
                _comment = Name;
                return _comment;
            }
        }
        #endregion
    } // class TableTrl
} // namespace Quest.Toad.Odbc.Scheme.TableList
