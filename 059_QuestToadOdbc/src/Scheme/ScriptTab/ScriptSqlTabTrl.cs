/*
 * Shows the rows of a configurable SQL statement as a script tab. The constructor takes the
 * statement from the definition's version for the connection. Unless parameters were set
 * explicitly, they are built from the trl's schema, object and owner segments. Before execution
 * the schema can be switched, and Source joins one column of every row into a single text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Util;

// ReSharper disable once CheckNamespace
namespace Quest.Toad.Odbc.Scheme.ScriptTab
{
    /// <summary>
    /// A Dov that retrieves DDL from the database.
    /// </summary>
    public sealed class ScriptSqlTabTrl : ShowTrl,
        ITrlSchemeDefinition, ITrlSource
    {
        private readonly ScriptTabDefinition definition;
        /// <summary>
        /// The version matching this connection; it supplies the statement, the parameters and the
        /// SetSchemaFirst flag.
        /// </summary>
        private readonly DataVersion version;

        #region Constructors

        public ScriptSqlTabTrl(ScriptTabDefinition definition, string location, IConnection connection)
            : base(location, connection, CreateControl)
        {
            this.definition = definition;
            version = definition.Definition.GetVersion(connection);

            Statement = version.SqlOrSchema;
            Name = definition.Name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Parameters set explicitly take precedence. Otherwise the named trl values are handed to
        /// the version, which turns them into the statement's parameters.
        /// </summary>
        public override object[] Parameters
        {
            get
            {
                if (base.Parameters != null)
                    return base.Parameters;

                var dict = new Dictionary<string, object>();
                dict["Schema"] = Parser.Schema;
                dict["Object"] = Parser.DatabaseObject;
                // Owner is taken from the first extra trl part, or left null when that part is
                // absent.
                dict["Owner"] = Parser.Extra?.FirstOrDefault();
                return version.GetParameters(dict);
            }
            set { base.Parameters = value; }
        }

        #endregion

        protected override void PreExecuteCommand(IDbConnection dbconnection)
        {
            // Runs only when the version asks for it, so statements written against the trl's
            // schema resolve unqualified names.
            if (version.SetSchemaFirst)
            {
                Connection.ChangeSchema(dbconnection, Parser.Schema);
            }
        }

        private static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            return ScriptControl.CreateScriptViewer(trl, oldControl);
        }

        #region ISchemeTab Members

        public BaseTrlDefinition Definition => definition;

        /// <summary>
        /// Uses the configured source column, or the first column when none is set. With
        /// AddNewLines on, rows "a" and "b\n" give "a\nb\n"; a line already ending in "\n" is not
        /// given another.
        /// </summary>
        public string Source
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (FastRow row in FastTable.Rows)
                {
                    string line;
                    if (definition.SourceColumn != null)
                        line = BaseTrlDefinition.FindColumnString(row, definition.SourceColumn);
                    else
                        line = row[0].ToString();

                    sb.Append(line);
                    if (definition.AddNewLines && !line.EndsWith("\n"))
                        sb.Append("\n");
                }

                return sb.ToString();
            }
        }

        public string RecreateSource => Source;
        #endregion
    }
}
