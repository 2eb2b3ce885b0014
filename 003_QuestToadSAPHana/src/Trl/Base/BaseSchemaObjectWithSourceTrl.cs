/*
 * Produces the DDL source of procedures, views and functions. It reads the DEFINITION column from
 * the matching system view, filtered by schema and object name. For views it adds a CREATE header.
 * Source and RecreateSource both return this text, and a single source tab is the node's only
 * child.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.Base
{
    public class BaseSchemaObjectWithSourceTrl : BaseSchemaObjectTrl, ITrlSource
    {
        public BaseSchemaObjectWithSourceTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        public override TrlCollection GetTrls()
        {
            return
                new TrlCollection
                {
                    SourceTab.CreateTrl(this, Connection)
                };
        }

        /// <summary>
        /// Each read re-runs the catalog query; nothing is cached, and RecreateSource returns the
        /// same text.
        /// </summary>
        public string Source => GetTrlSource();

        public string RecreateSource => GetTrlSource();

        /// <summary>
        /// Every returned row's first column is appended with no separator, then trimmed. For a
        /// view, the schema and name are quoted only when the scheme requires it. Example: schema
        /// S, view V and definition "SELECT 1" give "CREATE VIEW S.V AS \nSELECT 1;".
        /// </summary>
        protected virtual string GetTrlSource()
        {
            var sb = new StringBuilder();
            var sqlBuilder = new StringBuilder();
            sqlBuilder.Append(GetSql());
            if (!string.IsNullOrEmpty(sqlBuilder.ToString()))
            {
                var conn = Connection.Db();
                try
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sqlBuilder.ToString();
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                sb.Append(reader.GetString(0));
                            }
                        }
                    }

                    // Procedures and functions are returned exactly as stored. Only views get a
                    // CREATE header and a trailing semicolon.
                    if (Parser.Type == "VIEW")
                    {
                        var name = this.Name;
                        var schema = this.Parser.Schema;
                        if (this.Connection.Scheme.NeedsQuoteInSql(this.Connection, name))
                        {
                            name = Connection.Scheme.Quote(Connection, name, true);
                        }

                        if (this.Connection.Scheme.NeedsQuoteInSql(this.Connection, schema))
                        {
                            schema = Connection.Scheme.Quote(Connection, schema, true);
                        }

                        return string.Format("CREATE {0} {1}", Parser.Type.ToUpper(), $"{schema}.{name}") + " AS \n" + sb.ToString().Trim() + ";";
                    }

                    return sb.ToString().Trim();
                }
                finally
                {
                    // The connection is released even when the query or reader throws.
                    Connection.Release(conn);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps Parser.Type to a catalog view and its name column: STOREDPROC to
        /// PROCEDURES/PROCEDURE_NAME, VIEW to VIEWS/VIEW_NAME, FUNCTION to FUNCTIONS/FUNCTION_NAME.
        /// Both values are embedded as escaped literals.
        /// </summary>
        private string GetSql()
        {
            var sqlBuilder = new StringBuilder();
            var objectdef = string.Empty;
            var conditionalClause = string.Empty;
            var name = EscapeLiteral(Name);
            if (Parser.Type == "STOREDPROC")
            {
                objectdef = "PROCEDURES";
                conditionalClause = $"PROCEDURE_NAME = '{name}'";
            }
            else if (Parser.Type == "VIEW")
            {
                objectdef = "VIEWS";
                conditionalClause = $"VIEW_NAME = '{name}'";
            }
            else if (Parser.Type == "FUNCTION")
            {
                objectdef = "FUNCTIONS";
                conditionalClause = $"FUNCTION_NAME = '{name}'";
            }
            sqlBuilder.Append($"SELECT DEFINITION from {objectdef} where SCHEMA_NAME='{EscapeLiteral(Parser.Schema)}' and {conditionalClause}");
            return sqlBuilder.ToString();
        }

        /// <summary>
        /// Doubling apostrophes keeps a value inside its SQL literal, so O'Brien becomes O''Brien;
        /// a null input returns null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        public bool ObjectListInclude => true;

        /// <summary>
        /// Assumes Parser.Extra has at least one element, which is used as the prefix before the
        /// name.
        /// </summary>
        public virtual string ObjectListDescription => $"{Parser.Extra[0]}.{Name}";
    }
}
