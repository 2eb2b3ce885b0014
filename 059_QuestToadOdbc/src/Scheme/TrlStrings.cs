/*
 * Builds TRL path strings for the ODBC scheme from a context TRL and a requested node type.
 * CreateNewStringTrl parses the context once and picks a builder by exact match on the type.
 * Before calling the builder it fills in a missing name or owner from the parsed context. Each
 * private builder joins the base TRL, a fixed upper-case keyword and the encoded name segments
 * with slashes. The schema-level list builders leave out an empty schema segment. The
 * single-object and tab builders always write every segment.
 */
using System;
using System.Text;
using Quest.Toad.Trl;

namespace Quest.Toad.Odbc.Scheme
{
    public static class TrlStrings
    {
        /// <summary>
        /// Returns a TRL for the node kind named by type, derived from context. In the branches
        /// that use them, objectName and objectOwner override the name and owner taken from the
        /// context. Types are compared with Equals, so only the exact listed types match, and a
        /// derived type falls through to return context unchanged.
        /// </summary>
        public static string CreateNewStringTrl(Type type, string context, string objectName = null, string objectOwner = null)
        {
            // The context is parsed once here, and every branch below builds from these four
            // values and the Extra segments.
            TrlReadOnlyParser parser = new TrlReadOnlyParser(context);
            string trlBase = parser.BaseTrl;
            string schema = parser.Schema;
            string databaseObject = parser.DatabaseObject;
            // The owner comes from OdbcUtil rather than from a parser property. It is the fallback
            // for objectOwner in the single-object branches, and the index and tab branches use it
            // directly.
            string owner = OdbcUtil.GetOwner(parser);
            
            // -1 means no usable number. Only the second Extra segment is read, so Extra of {"a",
            // "7"} gives 7. A missing, empty or non-numeric second segment leaves -1.
            int extraInt = -1;
            // The Length > 1 test comes before any index, so a one-element Extra never reads index
            // 1.
            if (parser.Extra != null && parser.Extra.Length > 1 &&
                !string.IsNullOrEmpty(parser.Extra[1]) &&
                int.TryParse(parser.Extra[1], out int e1))
            {
                extraInt = e1;
            }
            
            // The first matching type returns. Each type appears once in the chain, so the order
            // of the checks does not change the result.
            if (type.Equals(typeof(SchemaList.SchemaTrl)))
            {
                // A schema node names itself, so when no objectName is given the schema parsed
                // from the context is reused.
                if (string.IsNullOrEmpty(objectName))
                    objectName = schema;
                return CreateNewSchemaTrl(trlBase, objectName);
            }
            // The list branches pass only the base and the schema, so objectName and objectOwner
            // are ignored for them.
            if (type.Equals(typeof(SchemaList.SchemaListTrl)))
                return CreateNewSchemaListTrl(trlBase, schema);
            // objectName is the index name and gets no default. The table and owner always come
            // from the context, so objectOwner has no effect here.
            if (type.Equals(typeof(IndexTab.IndexTrl)))
                return CreateNewIndexTrl(trlBase, schema, databaseObject, owner, objectName);
            if (type.Equals(typeof(TableList.TableListTrl)))
                return CreateNewTableListTrl(trlBase, schema);
            if (type.Equals(typeof(TableList.TableTrl)))
            {
                // For single objects, a null or empty objectName or objectOwner falls back to the
                // object and owner parsed from the context. Passing neither rebuilds the context's
                // own object.
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewTableTrl(trlBase, schema, objectName, objectOwner);
            }
            if (type.Equals(typeof(SynonymList.SynonymListTrl)))
                return CreateNewSynonymListTrl(trlBase, schema);
            if (type.Equals(typeof(SynonymList.SynonymTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewSynonymTrl(trlBase, schema, objectName, objectOwner);
            }
            if (type.Equals(typeof(ViewList.ViewListTrl)))
                return CreateNewViewListTrl(trlBase, schema);
            if (type.Equals(typeof(ViewList.ViewTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewViewTrl(trlBase, schema, objectName, objectOwner);
            }
            if (type.Equals(typeof(QueryList.QueryListTrl)))
                return CreateNewQueryListTrl(trlBase, schema);
            if (type.Equals(typeof(QueryList.QueryTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewQueryTrl(trlBase, schema, objectName, objectOwner);
            }
            if (type.Equals(typeof(ProcedureList.ProcedureListTrl)))
                return CreateNewProcedureListTrl(trlBase, schema);
            if (type.Equals(typeof(ProcedureList.ProcedureTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                // A non-negative Extra number becomes one more segment after the owner. For
                // example, base B, schema S, name P, owner O and extraInt 2 give
                // B/PROCEDURE/Encode(S)/Encode(P)/Encode(O)/2. With -1, or a negative number
                // parsed from Extra, the extra segment is left off.
                if (extraInt >= 0)
                {
                    string str = CreateNewProcedureTrl(trlBase, schema, objectName, objectOwner);
                    return str + "/" + extraInt;
                }
                return CreateNewProcedureTrl(trlBase, schema, objectName, objectOwner);
            }
            if (type.Equals(typeof(FunctionList.FunctionListTrl)))
                return CreateNewFunctionListTrl(trlBase, schema);
            if (type.Equals(typeof(FunctionList.FunctionTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewFunctionTrl(trlBase, schema, objectName, objectOwner);
            }
            if (type.Equals(typeof(ColumnList.ColumnListTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewColumnListTrl(trlBase, schema, objectName, objectOwner);
            }
            // Unlike the other object branches, objectName here is the column name and gets no
            // default. The table always comes from the context's database object.
            if (type.Equals(typeof(ColumnList.ColumnTrl)))
            {
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewColumnTrl(trlBase, schema, databaseObject, objectOwner, objectName);
            }
            if (type.Equals(typeof(ProjectionList.ProjectionListTrl)))
                return CreateNewProjectionListTrl(trlBase, schema);
            if (type.Equals(typeof(ProjectionList.ProjectionTrl)))
            {
                if (string.IsNullOrEmpty(objectName))
                    objectName = databaseObject;
                if (string.IsNullOrEmpty(objectOwner))
                    objectOwner = owner;
                return CreateNewProjectionTrl(trlBase, schema, objectName, objectOwner);
            }
            // The tab data types take schema, table and owner only from the context and ignore
            // both optional arguments.
            if (type.Equals(typeof(IndexTab.IndexTabBackgroundData)))
                return CreateNewIndexTabTrl(trlBase, schema, databaseObject, owner);
            if (type.Equals(typeof(PrimaryKeysTab.PKTabBackgroundData)))
                return CreateNewPKTabTrl(trlBase, schema, databaseObject, owner);
            if (type.Equals(typeof(ForeignKeysTab.FKTabBackgroundData)))
                return CreateNewFKTabTrl(trlBase, schema, databaseObject, owner);
            if (type.Equals(typeof(PrivilegesTab.PrivilegesTabBackgroundData)))
                return CreateNewPrivilegesTabTrl(trlBase, schema, databaseObject, owner);
            if (type.Equals(typeof(ColumnTab.ColumnTabBackgroundData)))
                return CreateNewColumnTabTrl(trlBase, schema, databaseObject, owner);



            // A type that matches none of the checks gets the context back as it is, not null and
            // not an exception.
            return context;
        }
        /// <summary>
        /// Produces base/DATABASE/Encode(schema). A null base or schema becomes empty, so the
        /// separator after DATABASE is still written.
        /// </summary>
        private static string CreateNewSchemaTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("DATABASE");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            return result.ToString();
        }

        /// <summary>
        /// The schema is appended as given, without TrlParser.Encode. A null base becomes empty, so
        /// the result then starts with /DATABASE.
        /// </summary>
        private static string CreateNewSchemaListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("DATABASE");
            // IsNullOrWhiteSpace also drops a blank schema made only of spaces, which gives
            // base/DATABASE. The other list builders test only for null or empty.
            if (!string.IsNullOrWhiteSpace(schema))
            {
                result.Append("/");
                result.Append(schema);
            }
            return result.ToString();
        }

        /// <summary>
        /// Produces base/TABLE, with /Encode(schema) added only when the schema is not empty.
        /// Because of the null-to-empty step above, a null schema takes the same short form.
        /// </summary>
        private static string CreateNewTableListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("TABLE");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }
            return result.ToString();
        }

        /// <summary>
        /// Writes the keyword and three positional segments after the base: TABLE, then the encoded
        /// schema, table name and owner. Nulls become empty instead of being skipped, so an absent
        /// value still leaves its separator and later segments keep their place.
        /// </summary>
        private static string CreateNewTableTrl(string trlBase, string schema, string tableName,
            string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("TABLE");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Same shape as the table list with the SYNONYM keyword: base/SYNONYM plus an optional
        /// encoded schema.
        /// </summary>
        private static string CreateNewSynonymListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("SYNONYM");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }
            return result.ToString();
        }

        /// <summary>
        /// Same four-segment layout as the table TRL with the SYNONYM keyword. The parameter named
        /// tableName carries the synonym name.
        /// </summary>
        private static string CreateNewSynonymTrl(string trlBase, string schema, string tableName,
            string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("SYNONYM");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Same shape as the table list with the VIEW keyword.
        /// </summary>
        private static string CreateNewViewListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("VIEW");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }
            return result.ToString();
        }

        /// <summary>
        /// Same fixed layout as the table TRL with the VIEW keyword. An empty name or owner still
        /// keeps its slot.
        /// </summary>
        private static string CreateNewViewTrl(string trlBase, string schema, string viewName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (viewName == null)
                viewName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("VIEW");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(viewName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Same shape as the table list with the QUERY keyword.
        /// </summary>
        private static string CreateNewQueryListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("QUERY");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }
            return result.ToString();
        }

        /// <summary>
        /// Same fixed layout with the QUERY keyword. The parameter named viewName carries the query
        /// name.
        /// </summary>
        private static string CreateNewQueryTrl(string trlBase, string schema, string viewName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (viewName == null)
                viewName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("QUERY");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(viewName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Same shape as the table list with the PROCEDURE keyword.
        /// </summary>
        private static string CreateNewProcedureListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("PROCEDURE");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }
            return result.ToString();
        }

        /// <summary>
        /// Same shape as the table list with the FUNCTION keyword.
        /// </summary>
        private static string CreateNewFunctionListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("FUNCTION");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }
            return result.ToString();
        }

        /// <summary>
        /// Same shape as the table list with the PROJECTION keyword.
        /// </summary>
        private static string CreateNewProjectionListTrl(string trlBase, string schema)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("PROJECTION");
            if (!string.IsNullOrEmpty(schema))
            {
                result.Append("/");
                result.Append(TrlParser.Encode(schema));
            }

            return result.ToString();
        }

        /// <summary>
        /// Fixed layout with the PROCEDURE keyword. The optional numeric segment is appended by
        /// CreateNewStringTrl, not here.
        /// </summary>
        private static string CreateNewProcedureTrl(string trlBase, string schema, string procedureName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (procedureName == null)
                procedureName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("PROCEDURE");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(procedureName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Fixed layout with the FUNCTION keyword. The parameter named procedureName carries the
        /// function name.
        /// </summary>
        private static string CreateNewFunctionTrl(string trlBase, string schema, string procedureName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (procedureName == null)
                procedureName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("FUNCTION");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(procedureName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Fixed layout with the PROJECTION keyword, with the projection name in the third segment.
        /// </summary>
        private static string CreateNewProjectionTrl(string trlBase, string schema, string projectionName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (projectionName == null)
                projectionName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("PROJECTION");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(projectionName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            return result.ToString();
        }

        /// <summary>
        /// Although it builds a list TRL, this always writes schema, table and owner. It then adds
        /// a literal COLUMNS segment without encoding it:
        /// base/COLUMN/Encode(S)/Encode(T)/Encode(O)/COLUMNS.
        /// </summary>
        private static string CreateNewColumnListTrl(string trlBase, string schema, string tableName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("COLUMN");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/COLUMNS");
            return result.ToString();
        }

        /// <summary>
        /// Same prefix as the column list, but the last segment is the encoded column name instead
        /// of COLUMNS. That gives five segments after the base.
        /// </summary>
        private static string CreateNewColumnTrl(string trlBase, string schema, String tableName, string owner,
            string columnName)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;
            if (columnName == null)
                columnName = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("COLUMN");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/");
            result.Append(TrlParser.Encode(columnName));
            return result.ToString();

        }

        /// <summary>
        /// Puts the index name after schema, table and owner:
        /// base/INDEX/Encode(S)/Encode(T)/Encode(O)/Encode(I). An empty name still keeps its slot.
        /// </summary>
        private static string CreateNewIndexTrl(string trlBase, string schema, string tableName, string owner,
            string indexName)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;
            if (indexName == null)
                indexName = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/");
            result.Append("INDEX");
            result.Append("/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/");
            result.Append(TrlParser.Encode(indexName));
            return result.ToString();
        }

        /// <summary>
        /// Tab TRLs place the table triple between a fixed tab keyword and a fixed plural tail, for
        /// example base/INDEXTAB/Encode(S)/Encode(T)/Encode(O)/INDEXES. The keyword and the slashes
        /// around it are written as one literal.
        /// </summary>
        private static string CreateNewIndexTabTrl(string trlBase, string schema, string tableName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/INDEXTAB/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/INDEXES");
            return result.ToString();
        }

        /// <summary>
        /// Same tab layout, between PRIMARYKEYTAB and a PRIMARYKEYS tail.
        /// </summary>
        private static string CreateNewPKTabTrl(string trlBase, string schema, string tableName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/PRIMARYKEYTAB/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/PRIMARYKEYS");
            return result.ToString();
        }

        /// <summary>
        /// Same tab layout, between FOREIGNKEYTAB and a FOREIGNKEYS tail.
        /// </summary>
        private static string CreateNewFKTabTrl(string trlBase, string schema, string tableName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/FOREIGNKEYTAB/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/FOREIGNKEYS");
            return result.ToString();
        }

        /// <summary>
        /// Same tab layout, between PRIVILEGESTAB and a PRIVILEGES tail.
        /// </summary>
        private static string CreateNewPrivilegesTabTrl(string trlBase, string schema, string tableName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/PRIVILEGESTAB/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/PRIVILEGES");
            return result.ToString();
        }

        /// <summary>
        /// Uses the TABLE keyword of the table TRL and the COLUMNS tail of the column list:
        /// base/TABLE/S/T/O/COLUMNS. It differs from CreateNewTableTrl only by that final segment.
        /// </summary>
        private static string CreateNewColumnTabTrl(string trlBase, string schema, string tableName, string owner)
        {
            if (trlBase == null)
                trlBase = string.Empty;
            if (schema == null)
                schema = string.Empty;
            if (tableName == null)
                tableName = string.Empty;
            if (owner == null)
                owner = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(trlBase);
            result.Append("/TABLE/");
            result.Append(TrlParser.Encode(schema));
            result.Append("/");
            result.Append(TrlParser.Encode(tableName));
            result.Append("/");
            result.Append(TrlParser.Encode(owner));
            result.Append("/COLUMNS");
            return result.ToString();
        }
    }
}
