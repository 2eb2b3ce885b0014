/*
 * Provides the Postgres table node. It reuses the ODBC table node's tab definitions but reorders
 * and replaces several tabs. Columns come from a background column tab whose rows are turned into
 * ODBC ColumnTrl objects by CreateChildTrl. That column tab is also handed to the DDL script tab.
 * The table comment is fetched once through a registered query and cached. Cache invalidation also
 * clears the column list and guards against re-entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Odbc;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Odbc.Scheme.ColumnTab;
using Quest.Toad.Postgres.LiveCache;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Columns;
using Quest.Toad.Postgres.Trl.Indexes;
using Quest.Toad.Postgres.Trl.UDT;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;

using Quest.FastData;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public sealed class TableTrl : Toad.Odbc.Scheme.TableList.TableTrl
    {
        /// <summary>
        /// This flag is set only while InvalidateCache runs. It turns a nested call on the same
        /// instance into a no-op.
        /// </summary>
        private bool recursiveUpdate;
        private List<TrlExtraColumnValue> extraColumns;

        /// <summary>
        /// This static Sql has no Postgres statement until InitSql adds GetTableComment.
        /// </summary>
        private static Sql TableComment = new Sql(typeof(TableTrl), "CommentOnTable", "Get comment on a table");
        
        public TableTrl(string trl, string tableName, string owner, IConnection conn) : 
            base(trl, tableName, owner, conn)
        {
        }

        public TableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }
        
        /// <summary>
        /// Clone method
        /// </summary>
        public override object Clone()
        {
            // The clone is rebuilt from the location alone, and the table name and owner are
            // passed as null.
            return new TableTrl(Location, null, null, Connection);
        }

        /// <summary>
        /// Get trl list
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection childTrls = new TrlCollection();

            // create info class for us.
            var info = new TableInfoTrl(Location + "/INFO", Connection);
            childTrls.Add(info);

            childTrls.AddRange(BaseGetTrls());

            // The positions are absolute within INFO followed by the base tabs. Index 3 is the
            // third base tab, and it is replaced by the Postgres index list. Unique constraints
            // then land at 5, check constraints at 6 and references at 8. A change in the number
            // or order of tabs from BaseGetTrls shifts what is replaced and where these land.
            childTrls.RemoveAt(3);
            childTrls.Insert(3, new TableIndexesListTrl(Location + "/INDEXES", Connection));
            childTrls.Insert(5, UniqueConstraintsListTrl.GetTableUniqueConstraints(this));
            childTrls.Insert(6, CheckConstraintsListTrl.GetTableCheckConstraints(this));

            childTrls.Insert(8, new TableReferencesTrl(Location + "/REFERENTIAL", Connection));

            return childTrls;
        }

        private TrlCollection BaseGetTrls()
        {
            TrlCollection childTrls = new TrlCollection();
            PgColumnTabBackgroundData cols = null;
            // Connection must be an OdbcToadConnection, because the cast throws otherwise. Its
            // scheme definition supplies the tab definitions for this node's type.
            var sd = ((Odbc.OdbcToadConnection) Connection).SchemeDefinition;
            TypeTrlDefinition ttd = sd.GetType(Parser.Type);
            foreach (BaseTrlDefinition td in ttd.TabTrls)
            {
                if (td.CanHandle(Connection))
                {
                    ITrl trl = td.BaseTrlImplementation.CreateTrl(Connection, Location, td);
                    // Only the TABLE tab whose second Extra segment is "COLUMNS" is swapped for
                    // PgColumnTabBackgroundData. That tab builds column rows through
                    // CreateChildTrl and is remembered in cols.
                    if ((trl != null) && (trl.Parser.Type == "TABLE")
                        && (trl.Parser.Extra != null) && (trl.Parser.Extra.Length > 1)
                        && (trl.Parser.Extra[1] == "COLUMNS"))
                    {
                        var bt = (BasicTabDefinition) td;
                        cols = new PgColumnTabBackgroundData(bt, Location, Connection, CreateChildTrl);
                        trl = cols;
                    }
                    childTrls.Add(trl);
                }
            }

            // When this type is the scheme's schema type, a list node is added for each type
            // marked InSchema. Each uses this location with DatabaseObject cleared and Type set to
            // that type's Id.
            if (sd.SchemaType == ttd)
            {
                var tp = new TrlParser(this) {DatabaseObject = null};
                foreach (TypeTrlDefinition td in sd.Types)
                {
                    if (td.InSchema)
                    {
                        tp.Type = td.Id;
                        childTrls.Add(td.BaseTrlImplementation.CreateTrl(Connection, tp.Trl, td));
                    }
                }
            }

            var sqlTrl = new PgDDLScriptTrl(Location + "/SCRIPT", Connection);
            // cols stays null when no COLUMNS tab was created, in which case the script tab gets
            // no column source.
            sqlTrl.Columns = cols;
            childTrls.Add(sqlTrl);
            return childTrls;
        }

        /// <summary>
        /// The row is read through the column tab definition's column names. int.Parse throws if
        /// the column size is empty or not an integer.
        /// </summary>
        private ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            var sParent = (ITrlSchemeDefinition) parent;
            var def = (ColumnTabDefinition) sParent.Definition;
            string name = BaseTrlDefinition.FindColumnString(row, def.NameColumn);

            // Both the type and the data type are read from TYPE_NAME.
            string type = BaseTrlDefinition.FindColumnString(row, "TYPE_NAME");
            string datatype = BaseTrlDefinition.FindColumnString(row, "TYPE_NAME");
            string comment = BaseTrlDefinition.FindColumnString(row, def.CommentColumn);

            var pkcol = BaseTrlDefinition.FindColumnData(row, def.PrimaryKeyColumn);
            bool pk = (SchemeDefinition.GetBooleanValue(pkcol));
            int columnSize = int.Parse(BaseTrlDefinition.FindColumnString(row, def.ColumnSizeColumn));
            int columnprecision = 0;
            // COLUMN_SIZE is read again here as the precision. A null row value leaves the
            // precision at 0, and DECIMAL_DIGITS is handled the same way.
            if (row["COLUMN_SIZE"] != null)
            {
                columnprecision = int.Parse(BaseTrlDefinition.FindColumnString(row, "COLUMN_SIZE"));
            }

            int columnDecimalDigits = 0;
            if (row["DECIMAL_DIGITS"] != null)
            {
                columnDecimalDigits = int.Parse(BaseTrlDefinition.FindColumnString(row, "DECIMAL_DIGITS"));
            }
            var nullcol = BaseTrlDefinition.FindColumnData(row, def.AllowNullColumn);
            bool allowNull = SchemeDefinition.GetBooleanValue(nullcol);
            return new Odbc.Scheme.ColumnList.ColumnTrl(
                parent.Location, name, datatype, type, comment, allowNull, pk,
                columnSize,columnprecision,columnDecimalDigits,
                null, null,
                parent.Connection);
        }

        public override void InvalidateCache()
        {
            if (!recursiveUpdate)
            {
                recursiveUpdate = true;
                try
                {
                    // The column list for this location is invalidated before the table's own
                    // cache. The finally block clears the flag even if either call throws.
                    new Odbc.Scheme.ColumnList.ColumnListTrl(Location, Connection).InvalidateCache();
                    base.InvalidateCache();
                }
                finally
                {
                    recursiveUpdate = false;
                }
            }
        }

        protected override object EncapsulateData(object data)
        {
            // The fetched data is wrapped in TableCache together with this node.
            return new TableCache(this, data);
        }

        public override List<TrlExtraColumnValue> ExtraColumns
        {
            // This stays null until SetExtraColumns is called.
            get { return extraColumns; }
        }
        public override void SetExtraColumns(List<TrlExtraColumnValue> extra)
        {
            extraColumns = extra;
        }

        public override TrlCollection GetColumnTrls()
        {
            // Columns for this table come from a fresh PgColumnListTrl at the same location.
            return new PgColumnListTrl(Location, Connection).GetTrls();
        }

        #region ITrlComment Members

        private string _comment;
        public override string Comment
        {
            get
            {
                // The first non-null result is cached, whether it is the fetched comment or the
                // name fallback, so the query runs at most until a value is stored.
                if(_comment != null) return _comment;

                if (Connection is Toad.Odbc.OdbcToadConnection)
                {
                    // A pooled database connection is borrowed here. The finally block below
                    // returns it with Release on every path, including an early return and an
                    // exception.
                    IDbConnection pgConn = Connection.Db();
                    try
                    {
                        string sql = TableComment.String(Connection, false);
                        if (!string.IsNullOrEmpty(sql))
                        {
                            using (IDbCommand cmd = pgConn.CreateCommand())
                            {

                                cmd.CommandText = sql;
                                IDataParameter param = cmd.CreateParameter();
                                param.DbType = DbType.String;
                                // The only parameter is the schema-qualified table name, which
                                // comes from the same helper the other Postgres queries use.
                                param.Value = CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject);
                                cmd.Parameters.Add(param);

                                using (IDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.Read())
                                    {
                                        // Only the first column of the first row is used.
                                        _comment = reader.GetString(0);
                                        if (_comment != null)
                                        {
                                            return _comment;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors are written to the debug output and then swallowed, so the getter
                        // falls back to the table name.
                        Toad.NativeOdbc.Debug.WriteLine("Error fetching table comment:");
                        Toad.NativeOdbc.Debug.WriteLine(e.Message);
                    }
                    finally
                    {
                        Connection.Release(pgConn);
                    }
                }

                // A missing statement, an empty result, a failed query or a non-ODBC connection
                // all make the table name serve as the comment.
                _comment = Name;
                return _comment;
            }
        }
        #endregion

        public static void InitSql()
        {
            TableComment.Add(SelectStatements.GetTableComment, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }
    }
}
