/*
 * Builds a SQL script as text by appending DDL statements to one shared buffer; nothing here runs
 * the text. Each builder method writes one kind of statement (indexes, text and join indexes,
 * views, procedures, functions, triggers, login policies, users, domains, dbspaces, external
 * logins, comments) and returns the builder so calls can be chained, with statements landing in
 * call order. ToString reads the script and Clear starts a new one. The connection supplies the
 * batch terminator and is passed to the "IQ" quoting scheme, which some methods use to decide
 * whether owner and object names get quoted. Other methods wrap names in double quotes directly or
 * insert them verbatim.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DevExpress.XtraEditors;
using Quest.Toad.Trl;
using OleDbConnection = Sybase.Data.AseClient.AseConnection;
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.SA.Procedure;
using Quest.Toad.SAP.Doe.SA.Function;
using Quest.Toad.Db;
using Quest.Common.Util.Extensions;

namespace Quest.Toad.SAP.SQL
{
    /// <summary>
    /// Every call appends to the same buffer. For example, DropView(v).CreateView(...) yields the
    /// drop text followed by the create text. No statement is ever removed except by Clear.
    /// </summary>
    public sealed class SASqlBuilder
    {
        /// <summary>
        /// When true, most builder methods append the connection's batch terminator after their
        /// statement. Index rebuild and validate, AlterIQOrSAIndex and the trigger methods append
        /// it regardless of this flag. The text-configuration, text-index, join-index, view,
        /// DropIQOrSAIndex and CreateSAUser methods never append it.
        /// </summary>
        public bool Batch { get; set; }
        /// <summary>
        /// Not readonly because Clear swaps in a fresh instance. A string already taken through
        /// ToString keeps its text.
        /// </summary>
        private StringBuilder _sb = new StringBuilder();
        /// <summary>
        /// The scheme is fixed to "IQ" when the builder is created. NeedsQuoteInSql and Quote are
        /// always called with this builder's connection.
        /// </summary>
        private readonly TrlScheme _scheme = TrlScheme.SchemeHandler("IQ");
        /// <summary>
        /// Read for BatchTerminator and handed to the quoting scheme. A null connection throws as
        /// soon as a method reads BatchTerminator.
        /// </summary>
        private readonly IConnection _connection;

        public SASqlBuilder(IConnection connection) { _connection = connection; }

        /// <summary>
        /// Starts a new script on the same builder; the Batch setting is kept.
        /// </summary>
        public void Clear() { _sb = new StringBuilder(); }

        /// <summary>
        /// Returns everything appended since construction or the last Clear, without emptying the
        /// buffer.
        /// </summary>
        public override string ToString() { return _sb.ToString(); }

        /// <summary>
        /// Raw passthrough with no quoting and no terminator, for caller-built text placed between
        /// generated statements.
        /// </summary>
        public SASqlBuilder Append(string text)
        {
            _sb.Append(text);
            return this;
        }

        /// <summary>
        /// Same as Append but ends with Environment.NewLine.
        /// </summary>
        public SASqlBuilder AppendLine(string text)
        {
            _sb.AppendLine(text);
            return this;
        }

        /// <summary>
        /// Emits a CREATE statement followed by ALTER statements on the same object. The
        /// term-breaker name is matched case-insensitively: "generic" adds the minimum-length
        /// clause, "ngram" switches the term breaker, and any other value adds neither. The
        /// maximum-length ALTER is always written. For example, GENERIC with 3 and 20 gives three
        /// lines: CREATE, ALTER MINIMUM TERM LENGTH 3, ALTER MAXIMUM TERM LENGTH 20.
        /// </summary>
        public SASqlBuilder CreateTextConfigurationObject(string name, string owner, string databaseCollaction, string termBreaker, int minimumTermLength, int maximumTermLength)
        {
            _sb.AppendLine(String.Format("CREATE TEXT CONFIGURATION \"{0}\".\"{1}\" FROM \"SYS\".\"{2}\" ", owner, name, databaseCollaction));

            if ("GENERIC".Equals(termBreaker, StringComparison.InvariantCultureIgnoreCase))
            {
                _sb.AppendLine(String.Format("ALTER TEXT CONFIGURATION \"{0}\".\"{1}\" MINIMUM TERM LENGTH {2} ", owner, name, minimumTermLength));
            }
            else if ("NGRAM".Equals(termBreaker, StringComparison.InvariantCultureIgnoreCase))
            {
                _sb.AppendLine(String.Format("ALTER TEXT CONFIGURATION \"{0}\".\"{1}\" TERM BREAKER NGRAM ", owner, name));
            }

            _sb.AppendLine(String.Format("ALTER TEXT CONFIGURATION \"{0}\".\"{1}\" MAXIMUM TERM LENGTH {2} ", owner, name, maximumTermLength));

            return this;
        }

        /// <summary>
        /// Names are written owner first, each in double quotes, with no terminator.
        /// </summary>
        public SASqlBuilder DropTextConfigurationObject(string name, string owner)
        {
            _sb.AppendLine(String.Format("DROP TEXT CONFIGURATION \"{0}\".\"{1}\" ", owner, name));
            return this;
        }

        /// <summary>
        /// Column text is inserted as given inside the parentheses, joined by ", ". An empty array
        /// gives "( ) ". The refresh clause depends on the string codes checked below.
        /// </summary>
        public SASqlBuilder CreateIQOrSATextIndex(string name, string table, string owner, string[] columns, string dbspace, string configurationObjectName, string configuationObjectOwner, string refreshType, int refreshInterval, string refreshIntervalType)
        {
            _sb.Append(String.Format("CREATE TEXT INDEX \"{0}\" ", name));
            _sb.AppendLine(String.Format("ON \"{0}\".\"{1}\" ", owner, table));
            _sb.Append("( ");

            int count = 0;                        // the number of column is current
            foreach (string column in columns)
            {
                _sb.Append(column);
                count++;
                if (count != columns.Length)     // if it's not the last column, then add a comma(,) after the column
                {
                    _sb.Append(", ");
                }
            }

            _sb.AppendLine(") ");

            _sb.AppendLine(String.Format("IN \"{0}\" CONFIGURATION \"{1}\".\"{2}\" ", dbspace, configuationObjectOwner, configurationObjectName));


            // "1" writes no refresh clause, "2" writes an AUTO REFRESH form and "3" writes
            // IMMEDIATE REFRESH. Null or any other value also writes nothing, because neither
            // inner branch matches.
            if (!"1".Equals(refreshType))
            {
                if ("2".Equals(refreshType))
                {
                    // A null or empty interval type defaults to minutes, so an interval of 15
                    // gives AUTO REFRESH EVERY 15 MINUTES.
                    if (String.IsNullOrEmpty(refreshIntervalType))
                    {
                        _sb.AppendLine(String.Format("AUTO REFRESH EVERY {0} MINUTES", refreshInterval.ToString()));
                    }
                    else if ("HOURS".Equals(refreshIntervalType) || "MINUTES".Equals(refreshIntervalType))
                    {
                        // Matching is case-sensitive, and any type other than HOURS or MINUTES
                        // writes no clause. For example, 1 HOURS gives a bare AUTO REFRESH, while
                        // 2 HOURS gives AUTO REFRESH EVERY 2 HOURS.
                        if (refreshInterval == 1 && "HOURS".Equals(refreshIntervalType))
                        {
                            _sb.AppendLine("AUTO REFRESH");
                        }
                        else
                        {
                            _sb.AppendLine(String.Format("AUTO REFRESH EVERY {0} {1}", refreshInterval, refreshIntervalType));
                        }
                    }
                }
                else if ("3".Equals(refreshType))
                {
                    _sb.AppendLine("IMMEDIATE REFRESH");
                }
            }

            return this;
        }

        public SASqlBuilder DropTextIndex(string indexName, string tableName, string tableOwner)
        {
            // The format already ends in "\n" and AppendLine adds another line break, so a blank
            // line follows the statement.
            _sb.AppendLine(String.Format("DROP TEXT INDEX \"{0}\" ON \"{1}\".\"{2}\"\n", indexName, tableOwner, tableName));

            return this;
        }

        /// <summary>
        /// Any type other than the exact string "NATURAL" builds an explicit FULL JOIN with the
        /// given ON conditions. With an empty condition array the text stops after "ON ".
        /// </summary>
        public SASqlBuilder CreateJoinIndex(string indexOwner, string indexName, string indexType, string leftTableName, string leftTableOwner, string rightTableName, string rightTableOwner, string[] joinIndexColumns)
        {
            // The comparison is case-sensitive, so "natural" takes this explicit-join branch.
            if (!("NATURAL".Equals(indexType)))
            {
                _sb.AppendLine(string.Format("CREATE JOIN INDEX \"{0}\".\"{1}\" ", indexOwner, indexName));
                _sb.AppendLine(string.Format("FOR \"{0}\".\"{1}\" FULL JOIN \"{2}\".\"{3}\" ", leftTableOwner, leftTableName, rightTableOwner, rightTableName));
                _sb.Append("ON ");

                int count = 0;
                foreach (string joinIndexColumn in joinIndexColumns)
                {
                    // Conditions after the first are prefixed with AND on a new line, so three
                    // columns give "c1\nAND c2\nAND c3". The caller supplies
                    // each condition whole.
                    if (count != 0)
                    {
                        _sb.AppendLine();
                        _sb.Append("AND ");
                    }
                    _sb.Append(joinIndexColumn);
                    count++;
                }
            }
            else // for NATURAL JOIN
            {
                // The natural form writes the index name without its owner, ignores the condition
                // array and closes the statement with a semicolon.
                _sb.AppendLine(string.Format("CREATE JOIN INDEX \"{0}\" ", indexName));
                _sb.AppendLine(string.Format("FOR \"{0}\".\"{1}\" NATURAL FULL JOIN \"{2}\".\"{3}\"; ", leftTableOwner, leftTableName, rightTableOwner, rightTableName));
            }
            return this;
        }


        public SASqlBuilder DropJoinIndex(string indexName, string indexOwner)
        {
            // Owner precedes name, and the statement ends with a semicolon instead of a
            // terminator.
            _sb.AppendLine(string.Format("DROP JOIN INDEX \"{0}\".\"{1}\"; ", indexOwner, indexName));
            return this;
        }


        /// <summary>
        /// Emits one CREATE INDEX. The optional type text goes between "create [unique]" and
        /// "index", and columns are joined by ", " as given. NOTIFY and the word clauses are added
        /// only when their conditions hold.
        /// </summary>
        public SASqlBuilder CreateIQOrSAIndex(ITrl trl, string name, string type, int notifyCount, string owner, string table, string[] columns, string dbspace, string wordSeparator, int maximumWordLenght, bool unique)
        {
            #region create index
            _sb.Append("create ");
            if (unique)
            {
                _sb.Append("unique ");
            }
            // A null or empty type gives a plain "create index".
            if ((type != null) && !(string.Empty.Equals(type)))
            {
                _sb.Append(string.Format("{0} ", type));
            }

            _sb.AppendFormat("index \"{0}\" on \"{1}\".\"{2}\" (", name, owner, table);

            int count = 0;                        // the number of column is current
            foreach (string sColumn in columns)
            {
                string column = sColumn;
                _sb.Append(column);
                count++;
                if (count != columns.Length)     // if it's not the last column, then add a comma(,) after the column
                {
                    _sb.Append(", ");
                }
            }

            _sb.AppendLine(") ");


            _sb.AppendLine(string.Format("IN \"{0}\" ", dbspace));


            // Zero or negative counts omit NOTIFY entirely.
            if (notifyCount > 0)
            {
                _sb.AppendLine(string.Format("NOTIFY {0} ", notifyCount));
            }


            // Both word clauses apply only when the type is exactly "WD". DELIMITED BY is added
            // with Append, so a following LIMIT clause lands on the same line.
            if ("WD".Equals(type) && (!(string.Empty.Equals(wordSeparator))))
            {
                _sb.Append(String.Format("DELIMITED BY '{0} '", wordSeparator));
            }

            if ("WD".Equals(type) && (maximumWordLenght > 0))
            {
                _sb.AppendLine(String.Format("LIMIT {0} ", maximumWordLenght));
            }

            #endregion

            // A blank line is written before the terminator.
            if (Batch)
                _sb.AppendLine("\n" + _connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// Builds an index with optional per-column order words. When orders is not null it must
        /// hold at least as many entries as columns, since it is indexed by column position.
        /// </summary>
        public SASqlBuilder CreateIQOrSAIndexOnCatalogTable(string name, bool unique, bool clustered, string table, string owner, string[] columns, string[] orders, string dbspace)
        {
            #region create index
            _sb.Append("create ");
            if (unique)
            {
                _sb.Append("unique ");
            }

            if (clustered)
            {
                _sb.Append("clustered ");
            }

            _sb.AppendFormat("index \"{0}\" on \"{1}\".\"{2}\" (", name, owner, table);

            int count = 0;                        // the number of column is current
            foreach (string column in columns)
            {
                _sb.Append(column);

                // With columns [a,b] and orders [ASC,DESC] the list becomes "(a ASC, b DESC) ".
                if (orders != null)
                {
                    _sb.Append(" ");
                    _sb.Append(orders[count]);
                }

                // The post-increment compares the current position before advancing it. Position 0
                // of 2 gets a comma, while position 1 equals Length-1 and does not.
                if ((count++) != (columns.Length - 1))       // if it's not the last column, then add a comma(,) after the column
                {
                    _sb.Append(", ");
                }
            }

            _sb.AppendLine(") ");

            _sb.AppendLine(String.Format("IN \"{0}\" ", dbspace));
            #endregion

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder DropIQOrSAIndex(string indexName, string indexTableName, string indexTableOwner)
        {
            // Writes a three-part owner.table.index name with no terminator, whatever Batch is.
            _sb.Append(string.Format("DROP INDEX \"{0}\".\"{1}\".\"{2}\"\n", indexTableOwner, indexTableName, indexName));
            return this;
        }

        public SASqlBuilder RebuildIQOrSAIndex(string indexName, string indexTableName, string indexTableOwner)
        {
            // Writes a semicolon, then the terminator on its own line, whatever Batch is.
            _sb.Append(string.Format("ALTER INDEX \"{0}\" ON \"{1}\".\"{2}\" REBUILD; \n{3}\n", indexName, indexTableOwner, indexTableName, _connection.BatchTerminator));
            return this;
        }

        public SASqlBuilder RebuildIQStoreIndex(string indexName, string indexTableName, string indexTableOwner, string[] columns)
        {
            // Calls a system procedure with two single-quoted arguments: the owner.table pair and
            // the text "index" plus the index name. The terminator follows whatever Batch is.
            _sb.Append(string.Format("sp_iqrebuildindex '{0}.{1}', 'index {2}'\n", indexTableOwner, indexTableName, indexName));
            _sb.AppendLine(_connection.BatchTerminator);
            return this;
        }

        public SASqlBuilder ValidateIQOrSAIndex(string indexName, string indexTableName, string indexTableOwner)
        {
            // Same layout as the rebuild statement: a semicolon, then the terminator on the next
            // line.
            _sb.Append(string.Format("VALIDATE INDEX \"{0}\" ON \"{1}\".\"{2}\"; \n{3}\n", indexName, indexTableOwner, indexTableName, _connection.BatchTerminator));
            return this;
        }

        /// <summary>
        /// Emits up to three statements, each followed by the terminator: move to a new dbspace,
        /// set the comment, then rename. The rename comes last so that the move and comment
        /// statements can still refer to the index by its original name.
        /// </summary>
        public SASqlBuilder AlterIQOrSAIndex(string originalIndexName, string newIndexName, string originalDBSpaceName, string newDBSpaceName, string tableOwner, string tableName, string comment)
        {
            // Calling Equals on a null original dbspace name throws NullReferenceException. Equal
            // names skip the move.
            if (!(originalDBSpaceName.Equals(newDBSpaceName)))
            {
                _sb.Append(String.Format("ALTER INDEX \"{0}\" ON \"{1}\".\"{2}\" ", originalIndexName, tableOwner, tableName));
                _sb.AppendLine(String.Format("MOVE TO \"{0}\"; ", newDBSpaceName));
                _sb.AppendLine(_connection.BatchTerminator);
            }

            // Any non-null comment, including an empty one, writes a COMMENT statement; an empty
            // one gives IS ''.
            if (!(comment == null))
            {
                // The comment is placed inside single quotes, with embedded quotes doubled.
                _sb.AppendLine(String.Format("COMMENT ON INDEX \"{0}\".\"{1}\".\"{2}\" IS '{3}'", tableOwner, tableName, originalIndexName, comment.Replace("'", "''")));
                _sb.AppendLine(_connection.BatchTerminator);
            }

            // Null, empty or unchanged new names write no rename.
            if (!String.IsNullOrEmpty(newIndexName))
            {
                if (!(newIndexName.Equals(originalIndexName)))
                {
                    _sb.Append(String.Format("ALTER INDEX \"{0}\" ON \"{1}\".\"{2}\" ", originalIndexName, tableOwner, tableName));
                    _sb.AppendLine(String.Format("RENAME TO \"{0}\"; ", newIndexName));
                    _sb.AppendLine(_connection.BatchTerminator);
                }
            }

            return this;
        }


        /// <summary>
        /// Drops a view whose owner comes from the first Extra entry of the parser, so that list
        /// must have at least one entry. The statement ends with ";\n" and never adds a terminator.
        /// </summary>
        public SASqlBuilder DropView(ITrl view)
        {
            string owner = view.Parser.Extra[0];
            string name = view.Name;

            // Each part is quoted separately and only when the scheme says it needs it, then the
            // two parts are joined with a dot.
            if (_scheme.NeedsQuoteInSql(_connection, owner)) owner = _scheme.Quote(_connection, owner, true);
            if (_scheme.NeedsQuoteInSql(_connection, name)) name = _scheme.Quote(_connection, name, true);

            string viewName = string.Format("{0}.{1}", owner, name);
            _sb.AppendFormat("drop view {0};\n", viewName);

            return this;
        }

        /// <summary>
        /// Writes a CREATE VIEW ending in a semicolon, with the select text on the next line; no
        /// terminator is added.
        /// </summary>
        public SASqlBuilder CreateView(string owner, string name, string selectStatement, string aliasColumns)
        {
            if (_scheme.NeedsQuoteInSql(_connection, owner)) owner = _scheme.Quote(_connection, owner, true);
            if (_scheme.NeedsQuoteInSql(_connection, name)) name = _scheme.Quote(_connection, name, true);

            string viewName = string.Format("{0}.{1}", owner, name);

            if (!String.IsNullOrEmpty(aliasColumns))
            {
                // Placeholder {2} comes before {1}. For example, aliases "a, b" give "create view
                // o.v(a, b) as" and then the select on the next line.
                _sb.AppendFormat("create view {0}({2}) as\n{1};\n", viewName, selectStatement, aliasColumns);
            }
            else
            {
                _sb.AppendFormat("create view {0} as\n{1};\n", viewName, selectStatement);
            }

            return this;
        }

        /// <summary>
        /// Same output shape as CreateView, but with the ALTER keyword.
        /// </summary>
        public SASqlBuilder AlterView(string owner, string name, string selectStatement, string aliasColumns)
        {
            if (_scheme.NeedsQuoteInSql(_connection, owner)) owner = _scheme.Quote(_connection, owner, true);
            if (_scheme.NeedsQuoteInSql(_connection, name)) name = _scheme.Quote(_connection, name, true);

            string viewName = string.Format("{0}.{1}", owner, name);

            if (!String.IsNullOrEmpty(aliasColumns))
            {
                _sb.AppendFormat("alter view {0}({2}) as\n{1};\n", viewName, selectStatement, aliasColumns);
            }
            else
            {
                _sb.AppendFormat("alter view {0} as\n{1};\n", viewName, selectStatement);
            }

            return this;
        }

        /// <summary>
        /// Without isConstraint this writes a CREATE INDEX. With it, this writes one ALTER TABLE
        /// ADD CONSTRAINT chosen by the flags in priority order: primary key, then foreign key,
        /// then unique. If none of those three flags is set, nothing is written.
        /// </summary>
        public SASqlBuilder CreateSAIndex(string name, string dbSpace, string owner, string table, string[] columns, bool isConstraint, bool isPrimaryKey, bool isForeignKey, bool unique, bool clustered, string constraintName, string foreignKeyTableOwner, string foreignKeyTableName, string primaryKeyTableOwner, string primaryKeyTableName, string f_columns)
        {
            // Only the owner, name, dbspace and table go through the quoting check. The constraint
            // name and the foreign-key table names are inserted as given.
            if (_scheme.NeedsQuoteInSql(_connection, owner))
            {
                owner = _scheme.Quote(_connection, owner, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, dbSpace))
            {
                dbSpace = _scheme.Quote(_connection, dbSpace, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, table))
            {
                table = _scheme.Quote(_connection, table, true);
            }

            if (!isConstraint)
            {
                // Every column is trimmed, wrapped in double quotes and given ASC, so " id "
                // becomes "id" ASC. The clustered flag picks clustered or nonclustered.
                _sb.Append("create ");
                if (unique) _sb.Append("unique ");
                _sb.Append(clustered ? "clustered " : "nonclustered ");
                _sb.AppendFormat("index {0} on {1}.{2} (", name, owner, table);

                int count = 0;
                foreach (string column in columns)
                {
                    _sb.Append("\"" + column.Trim() + "\" ASC");
                    count++;
                    if (count != columns.Length) _sb.Append(", ");
                }
                _sb.Append(")");
                _sb.AppendLine(string.Format("IN \"{0}\" ", dbSpace));


                if (Batch)
                    _sb.AppendLine("\n" + _connection.BatchTerminator);
            }
            else
            {
                if (isPrimaryKey)
                {
                    // Each key column is placed inside its own pair of quotes, so ["a","b"]
                    // gives primary key("a","b").
                    StringBuilder key = new StringBuilder();
                    int count = 0;
                    foreach (string s in columns)
                    {
                        key.Append(s);
                        count++;
                        if (count < columns.Length) key.Append("\",\"");
                    }

                    _sb.AppendLine(string.Format("alter table {0}.{1} add constraint \"{2}\" primary key(\"{3}\")",
                        owner, table, constraintName, key
                    ));


                    if (Batch)
                        _sb.AppendLine(_connection.BatchTerminator);
                }
                else if (isForeignKey)
                {
                    // The column pair is split at the last " IS ": the text before it is the
                    // referencing column and the text after it is the referenced column. For
                    // example, "cust_id IS id" gives cust_id and id. Text without " IS " makes
                    // LastIndexOf return -1, and Substring(0, -1) then throws
                    // ArgumentOutOfRangeException.
                    string c1 = f_columns.Substring(0, f_columns.LastIndexOf(" IS "));
                    string c2 = f_columns.Substring(f_columns.LastIndexOf(" IS ") + 4, f_columns.Length - f_columns.LastIndexOf(" IS ") - 4);

                    // This branch uses the foreign-key table owner and name, not the owner and
                    // table parameters quoted above.
                    _sb.AppendLine(string.Format("alter table {0}.{1} add constraint \"{2}\" foreign key(\"{3}\") references {4}.{5}(\"{6}\")",
                        foreignKeyTableOwner, foreignKeyTableName, constraintName, c1, primaryKeyTableOwner, primaryKeyTableName, c2
                    ));
                    if (Batch)
                        _sb.AppendLine(_connection.BatchTerminator);
                }

                else if (unique)
                {
                    // Columns are wrapped in quotes exactly as for the primary key, so ["a","b"]
                    // gives unique("a","b").
                    StringBuilder u = new StringBuilder();
                    int count = 0;

                    foreach (string s in columns)
                    {
                        u.Append(s);
                        count++;
                        if (count < columns.Length) u.Append("\",\"");
                    }

                    _sb.AppendLine(string.Format("alter table {0}.{1} add constraint \"{2}\" unique(\"{3}\")",
                        owner, table, constraintName, u
                    ));

                    if (Batch)
                        _sb.AppendLine(_connection.BatchTerminator);
                }
            }

            return this;
        }

        /// <summary>
        /// The alter flag switches the statement to create-or-replace. The comment text, when
        /// present, is written on its own line between the keyword and owner.name. Parameters
        /// follow in parentheses, then the optional recompile clause, then "as" and the body.
        /// </summary>
        public SASqlBuilder CreateProcedureTSQL(string name, string owner, ProcedureProperties properties, ProcedureParameterCollection parametersCol, string sqlstatement, bool alter)
        {
            if (alter)
            {
                _sb.Append("create or replace procedure ");
            }
            else
            {
                _sb.Append("create procedure ");
            }

            // Only the procedure name is checked for quoting; the owner is written as given.
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            if (!String.IsNullOrEmpty(properties.ProcedureComments))
            {
                _sb.AppendLine("\n" + properties.GetComment());
            }

            // The buffer starts with "(", so a length above 1 means a parameter is already written
            // and the next one needs a comma. With zero parameters the list is just "()".
            StringBuilder parameter = new StringBuilder();
            parameter.Append("(");

            foreach (ProcedureParameterProperties prop in parametersCol)
            {
                if (parameter.Length > 1)
                {
                    parameter.AppendLine(",");
                }
                else
                {
                    parameter.AppendLine();
                }
                string paramName = prop.ParameterName;
                string type = prop.DataType.Name;

                // A visible length takes precedence. Precision and scale are written only when
                // both are visible. For example, varchar with length 10 gives "@p varchar (10)"
                // and decimal with 8 and 2 gives "@p decimal (8, 2)".
                if (prop.LengthVisible)
                {
                    parameter.AppendFormat("{0} {1} ({2})", paramName, type, prop.Length);
                }
                else
                {
                    if (prop.PrecisionVisible && prop.ScaleVisible)
                    {
                        parameter.AppendFormat("{0} {1} ({2}, {3})", paramName, type, prop.Precision, prop.Scale);
                    }
                    else
                    {
                        parameter.AppendFormat("{0} {1}", paramName, type);
                    }
                }

                // The default is written after "=" as given, and output parameters get the suffix
                // " output".
                if (!String.IsNullOrEmpty(prop.DefaultValue))
                {
                    parameter.AppendFormat(" = {0}", prop.DefaultValue);
                }

                if (prop.IsOutput)
                {
                    parameter.Append(" output");
                }
            }

            parameter.AppendLine(")");

            _sb.AppendFormat("{0}.{1} {2}",
                owner, name, parameter.ToString()
            );

            // The recompile clause sits after the parameter list, before "as".
            if (properties.Recompile)
            {
                _sb.AppendLine("with recompile");
            }

            _sb.AppendFormat("as\n{0}\n", sqlstatement);


            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// Same header, comment and parameter handling as the T-SQL form. Each parameter gets a
        /// mode word, defaults use the DEFAULT keyword and the body is wrapped in begin and end.
        /// </summary>
        public SASqlBuilder CreateProcedureWatcom(string name, string owner, ProcedureProperties properties, ProcedureParameterCollection parametersCol, string sqlstatement, bool alter)
        {
            if (alter)
            {
                _sb.Append("create or replace procedure ");
            }
            else
            {
                _sb.Append("create procedure ");
            }

            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            if (!String.IsNullOrEmpty(properties.ProcedureComments))
            {
                _sb.AppendLine("\n" + properties.GetComment());
            }

            StringBuilder parameter = new StringBuilder();
            parameter.Append("(");

            foreach (ProcedureParameterProperties prop in parametersCol)
            {
                if (parameter.Length > 1)
                {
                    parameter.AppendLine(",");
                }
                else
                {
                    parameter.AppendLine();
                }

                // Input and output together give inout, and output alone gives out. Every other
                // case, including neither flag set, gives in.
                if (prop.IsInput && prop.IsOutput)
                {
                    parameter.Append("inout ");
                }
                else if (!prop.IsInput && prop.IsOutput)
                {
                    parameter.Append("out ");
                }
                else
                {
                    parameter.Append("in ");
                }

                string paramName = prop.ParameterName;
                string type = prop.DataType.Name;

                if (prop.LengthVisible)
                {
                    parameter.AppendFormat("{0} {1} ({2})", paramName, type, prop.Length);
                }
                else
                {
                    if (prop.PrecisionVisible && prop.ScaleVisible)
                    {
                        parameter.AppendFormat("{0} {1} ({2}, {3})", paramName, type, prop.Precision, prop.Scale);
                    }
                    else
                    {
                        parameter.AppendFormat("{0} {1}", paramName, type);
                    }
                }

                if (!String.IsNullOrEmpty(prop.DefaultValue))
                {
                    parameter.AppendFormat(" DEFAULT {0}", prop.DefaultValue);
                }
            }

            parameter.AppendLine(")");

            _sb.AppendFormat("{0}.{1} {2}",
                owner, name, parameter.ToString()
            );

            // The body is inserted verbatim and followed by "end;".
            _sb.AppendFormat("begin\n{0}\nend;\n", sqlstatement);


            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }


        /// <summary>
        /// Owner and name are each quoted only if the scheme requires it, then joined with a dot.
        /// </summary>
        public SASqlBuilder DropProcedure(string name, string owner)
        {
            if (_scheme.NeedsQuoteInSql(_connection, owner))
            {
                owner = _scheme.Quote(_connection, owner, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string fullName = string.Format("{0}.{1}",
                owner, name);

            _sb.AppendFormat("drop procedure {0}\n",
                            fullName
                        );

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// Same quoting and layout as DropProcedure, but with the function keyword.
        /// </summary>
        public SASqlBuilder DropFunction(string name, string owner)
        {
            if (_scheme.NeedsQuoteInSql(_connection, owner))
            {
                owner = _scheme.Quote(_connection, owner, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string fullName = string.Format("{0}.{1}",
                owner, name);

            _sb.AppendFormat("drop function {0}\n",
                            fullName
                        );

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// Builds the parameter list with the same type rules as the procedures, then a RETURNS
        /// clause, then "AS" with the body indented.
        /// </summary>
        public SASqlBuilder CreateFunctionT(string name, string owner, List<FunctionParameterProperties> parameters, string sqlstatement, FunctionProperties returnType, bool alter)
        {
            if (_scheme.NeedsQuoteInSql(_connection, owner))
            {
                owner = _scheme.Quote(_connection, owner, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string fname = string.Format("{0}.{1}",
                owner, name);

            // Unlike the procedure builders, this buffer starts empty, and the parentheses come
            // from the format string below. The first parameter is preceded by a line break.
            StringBuilder fparameter = new StringBuilder();

            foreach (FunctionParameterProperties prop in parameters)
            {
                if (fparameter.Length > 1)
                {
                    fparameter.AppendLine(",");
                }
                else
                {
                    fparameter.AppendLine();
                }

                string paramName = prop.ParameterName;
                string type = prop.DataType.Name;

                if (prop.LengthVisible)
                {
                    fparameter.AppendFormat("{0} {1} ({2})", paramName, type, prop.Length);
                }
                else
                {
                    if (prop.PrecisionVisible && prop.ScaleVisible)
                    {
                        fparameter.AppendFormat("{0} {1} ({2}, {3})", paramName, type, prop.Precision, prop.Scale);
                    }
                    else
                    {
                        fparameter.AppendFormat("{0} {1}", paramName, type);
                    }
                }

                if (!String.IsNullOrEmpty(prop.DefaultValue))
                {
                    fparameter.AppendFormat(" DEFAULT {0}", prop.DefaultValue);
                }
            }

            // The replace form has a space before "(" and the plain form does not, so with no
            // parameters the output is "... f ()" or "...f()".
            if (alter)
            {
                _sb.AppendFormat("CREATE OR REPLACE FUNCTION {0} ({1})",
                fname, fparameter.ToString());
            }
            else
            {
                _sb.AppendFormat("CREATE FUNCTION {0}({1})",
                fname, fparameter.ToString());
            }

            _sb.AppendLine();

            _sb.Append("RETURNS ");

            // The return type follows the same precedence as parameters: length first, then
            // precision with scale only when both are visible, otherwise the bare type name.
            if (returnType.LengthVisible)
            {
                _sb.AppendFormat("{0} ({1})", returnType.ReturnType.Name, returnType.Length);
            }
            else
            {
                if (returnType.PrecisionVisible && returnType.ScaleVisible)
                {
                    _sb.AppendFormat("{0}({1}, {2})", returnType.ReturnType.Name, returnType.Precision, returnType.Scale);
                }
                else
                {
                    _sb.AppendFormat("{0}", returnType.ReturnType.Name);
                }
            }

            _sb.AppendLine().AppendLine("AS");
            // Every line break in the body gains a tab. For example, "select 1\nfrom t" becomes
            // "\tselect 1\n\tfrom t".
            _sb.AppendLine("\t" + sqlstatement.Replace("\n", "\n\t"));


            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// Same as CreateFunctionT except that the body is wrapped in BEGIN and "END;" instead of
        /// following "AS".
        /// </summary>
        public SASqlBuilder CreateFunctionW(string name, string owner, List<FunctionParameterProperties> parameters, string sqlstatement, FunctionProperties returnType, bool alter)
        {
            if (_scheme.NeedsQuoteInSql(_connection, owner))
            {
                owner = _scheme.Quote(_connection, owner, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string fname = string.Format("{0}.{1}",
                owner, name);

            StringBuilder fparameter = new StringBuilder();

            foreach (FunctionParameterProperties prop in parameters)
            {
                // Here the buffer starts empty, so any written parameter makes the length positive
                // and triggers the comma.
                if (fparameter.Length > 0)
                {
                    fparameter.AppendLine(",");
                }
                else
                {
                    fparameter.AppendLine();
                }

                string paramName = prop.ParameterName;
                string type = prop.DataType.Name;

                if (prop.LengthVisible)
                {
                    fparameter.AppendFormat("{0} {1} ({2})", paramName, type, prop.Length);
                }
                else
                {
                    if (prop.PrecisionVisible && prop.ScaleVisible)
                    {
                        fparameter.AppendFormat("{0} {1} ({2}, {3})", paramName, type, prop.Precision, prop.Scale);
                    }
                    else
                    {
                        fparameter.AppendFormat("{0} {1}", paramName, type);
                    }
                }

                if (!String.IsNullOrEmpty(prop.DefaultValue))
                {
                    fparameter.AppendFormat(" DEFAULT {0}", prop.DefaultValue);
                }
            }

            if (alter)
            {
                _sb.AppendFormat("CREATE OR REPLACE FUNCTION {0} ({1})",
                fname, fparameter.ToString());
            }
            else
            {
                _sb.AppendFormat("CREATE FUNCTION {0}({1})",
                fname, fparameter.ToString());
            }

            _sb.AppendLine();

            _sb.Append("RETURNS ");

            if (returnType.LengthVisible)
            {
                _sb.AppendFormat("{0} ({1})", returnType.ReturnType.Name, returnType.Length);
            }
            else
            {
                if (returnType.PrecisionVisible && returnType.ScaleVisible)
                {
                    _sb.AppendFormat("{0}({1}, {2})", returnType.ReturnType.Name, returnType.Precision, returnType.Scale);
                }
                else
                {
                    _sb.AppendFormat("{0}", returnType.ReturnType.Name);
                }
            }

            _sb.AppendLine().AppendLine("BEGIN");
            _sb.AppendLine("\t" + sqlstatement.Replace("\n", "\n\t"));
            _sb.AppendLine("END;");


            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder CreateLoginPolicy(string name, string options)
        {
            // The name is quoted only when the scheme requires it. The options text is inserted
            // verbatim on the next line.
            name = _scheme.NeedsQuoteInSql(_connection, name) ? _scheme.Quote(_connection, name, true) : name;
            _sb.AppendFormat("CREATE LOGIN POLICY {0}\n{1}\n", name, options);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }
        public SASqlBuilder AlterLoginPolicy(string name, string options)
        {
            name = _scheme.NeedsQuoteInSql(_connection, name) ? _scheme.Quote(_connection, name, true) : name;
            _sb.AppendFormat("ALTER LOGIN POLICY {0}\n{1}\n", name, options);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }
        public SASqlBuilder DropLoginPolicy(string name)
        {
            // Unlike create and alter, the name is not passed through the quoting check.
            _sb.AppendFormat("DROP LOGIN POLICY {0}\n", name);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// Writes a trigger with a placeholder body, always closed by "END;" and the terminator. A
        /// COMMENT statement follows whenever the comment is not exactly empty.
        /// </summary>
        public SASqlBuilder CreateIQOrSATrigger(string triggerName, string triggerFiringWhen, string[] triggerFiringEvents, string triggerLevel,
            string tableName, string tableOwner, string triggerComment)
        {
            _sb.AppendLine(String.Format("CREATE TRIGGER \"{0}\" ", triggerName));
            _sb.AppendLine(String.Format("{0} ", triggerFiringWhen));

            int count = 0;
            // Each event is followed by a space and separated by ", ", so INSERT and UPDATE give
            // "INSERT , UPDATE ".
            foreach (string s in triggerFiringEvents)
            {
                _sb.Append(String.Format("{0} ", s));
                count++;
                if (count < triggerFiringEvents.Length)
                {
                    _sb.Append(", ");
                }
            }

            _sb.AppendLine("");

            _sb.AppendLine(String.Format("ON \"{0}\".\"{1}\" ", tableOwner, tableName));
            _sb.AppendLine(String.Format("FOR {0} ", triggerLevel));
            _sb.AppendLine("BEGIN ");
            _sb.AppendLine("\t\t/* Type the trigger statements here */ ");
            _sb.AppendLine("END;\n" + _connection.BatchTerminator);

            // A null comment is not equal to the empty string, so it still calls
            // CommentIQOrSATrigger. Since Replace is skipped on null, that call writes IS ''.
            if (!String.Empty.Equals(triggerComment))
            {
                CommentIQOrSATrigger(triggerName, tableName, tableOwner, triggerComment);
            }

            return this;
        }

        /// <summary>
        /// Same layout as the placeholder overload, but it can carry a body and a column-specific
        /// UPDATE OF event list.
        /// </summary>
        public SASqlBuilder CreateIQOrSATrigger(string triggerName, string triggerFiringWhen, string[] triggerFiringEvents, string triggerLevel,
            string tableName, string tableOwner, string triggerComment, string triggerBody, bool updateColumns, string[] updateColumnList)
        {
            _sb.AppendLine(String.Format("CREATE TRIGGER \"{0}\" ", triggerName));
            _sb.AppendLine(String.Format("{0} ", triggerFiringWhen));

            // When column updates are chosen, the event list is replaced by UPDATE OF with each
            // column double-quoted. For example, [a,b] gives UPDATE OF "a", "b" and
            // triggerFiringEvents is ignored.
            if (updateColumns)
            {
                _sb.AppendFormat("UPDATE OF {0}", String.Join(", ", updateColumnList.Select(s => "\"" + s + "\"")));
            }
            else
            {
                _sb.Append(String.Join(", ", triggerFiringEvents));
            }

            _sb.AppendLine("");

            _sb.AppendLine(String.Format("ON \"{0}\".\"{1}\" ", tableOwner, tableName));
            _sb.AppendLine(String.Format("FOR {0} ", triggerLevel));
            _sb.AppendLine("BEGIN ");
            // Only the first line of the body is indented with a tab; an empty body gets the
            // placeholder comment.
            _sb.AppendLine(String.IsNullOrEmpty(triggerBody) ? "\t\t/* Type the trigger statements here */ " : "\t" + triggerBody);
            _sb.AppendLine("END;\n" + _connection.BatchTerminator);

            if (!String.Empty.Equals(triggerComment))
            {
                CommentIQOrSATrigger(triggerName, tableName, tableOwner, triggerComment);
            }

            return this;
        }

        public SASqlBuilder DropIQOrSATrigger(string name, string tableName, string tableOwner)
        {
            // Writes a three-part owner.table.trigger name, with the terminator on the next line
            // whatever Batch is.
            _sb.AppendLine(String.Format("DROP TRIGGER \"{0}\".\"{1}\".\"{2}\" \n{3}", tableOwner, tableName, name, _connection.BatchTerminator));
            return this;
        }

        /// <summary>
        /// The comment is placed inside single quotes with embedded quotes doubled, and the
        /// statement is closed with a semicolon and the batch terminator.
        /// </summary>
        public SASqlBuilder CommentIQOrSATrigger(string triggerName, string tableName, string tableOwner, string comment)
        {
            _sb.AppendLine(String.Format("COMMENT ON TRIGGER \"{0}\".\"{1}\".\"{2}\" IS '{3}';\n{4}",
                            tableOwner, tableName, triggerName, comment?.Replace("'", "''"), _connection.BatchTerminator));

            return this;
        }

        /// <summary>
        /// Writes no line break and no terminator, so text appended next continues on the same
        /// line. The password is placed in single quotes as given.
        /// </summary>
        public SASqlBuilder CreateSAUser(string name, string password, bool forcePasswordChange)
        {
            _sb.AppendFormat("create user {0}", name);

            if (!String.IsNullOrEmpty(password))
                _sb.AppendFormat(" identified by '{0}'", password);

            if (forcePasswordChange)
                _sb.AppendFormat(" force password change on");

            return this;
        }

        /// <summary>
        /// Writes the same user statement as CreateSAUser plus a line break, the terminator only
        /// when Batch is set, and then the grant. The grant line itself never gets a terminator.
        /// </summary>
        public SASqlBuilder CreateSAGroup(string name, string password, bool forcePasswordChange)
        {
            _sb.AppendFormat("create user {0}", name);

            if (!String.IsNullOrEmpty(password))
                _sb.AppendFormat(" identified by '{0}'", password);

            if (forcePasswordChange)
                _sb.AppendFormat(" force password change on");

            _sb.AppendLine();

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            // The grant wraps the name in double quotes, while the create statement above uses it
            // as given.
            _sb.AppendLine(string.Format("grant group to \"{0}\"", name));

            return this;
        }

        /// <summary>
        /// Sizes are added to the type name by category: a listed character or binary type gets
        /// (size), while decimal and numeric get (precision, scale). For example, varchar with 20
        /// gives varchar(20) and numeric with 10 and 2 gives numeric(10, 2). The other arguments
        /// are written verbatim on the next line.
        /// </summary>
        public SASqlBuilder CreateDomain(string name, string datatype, decimal size, decimal precision, decimal scale, String others)
        {
            if (datatype.In(new[] { "binary", "char", "nchar", "nvarchar", "univarchar", "unichar", "varbinary", "varchar" }, StringComparison.InvariantCultureIgnoreCase))
            {
                datatype = datatype + string.Format("({0})", size.ToString());
            }
            else if (datatype.In(new[] { "decimal", "numeric" }, StringComparison.InvariantCultureIgnoreCase))
            {
                datatype = datatype + string.Format("({0}, {1})", precision.ToString(), scale.ToString());
            }

            _sb.AppendFormat("CREATE DOMAIN {0} {1}\n{2}\n", name, datatype, others);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder RenameDomain(String oldName, String newName)
        {
            // Both names are written verbatim, with no quoting check.
            _sb.AppendFormat("ALTER DOMAIN {0}\nRENAME {1}\n", oldName, newName);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder DropDomain(String name)
        {
            // The name is inserted verbatim.
            _sb.AppendFormat("DROP DOMAIN {0}\n", name);
            
            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }


        /// <summary>
        /// The store text decides the layout. A case-insensitive "IQ STORE" lists FILE entries
        /// separated by commas; anything else lists each entry single-quoted on its own line. The
        /// store text is then written unless isSQLAnywhere is set, followed by the striping text.
        /// </summary>
        public SASqlBuilder CreateDBSpace(String name, string store, string stripingInfo, List<string> fileInfo, bool isSQLAnywhere)
        {
            name = _scheme.NeedsQuoteInSql(_connection, name) ? _scheme.Quote(_connection, name, true) : name;

            if (store.Equals("IQ STORE", StringComparison.InvariantCultureIgnoreCase))
            {
                _sb.AppendFormat("CREATE DBSPACE {0} USING\n", name);

                // Every entry but the last gets a trailing comma. The last entry is read at
                // Count-1, so an empty list throws ArgumentOutOfRangeException here. For example,
                // two entries give "FILE a, " then "FILE b ".
                for (int i = 0; i < fileInfo.Count - 1; i++)
                {
                    _sb.AppendFormat("FILE {0}, \n", fileInfo[i]);
                }

                _sb.AppendFormat("FILE {0} \n", fileInfo[fileInfo.Count - 1]);
            }
            else
            {
                _sb.AppendFormat("CREATE DBSPACE {0} AS\n", name);

                // On this path an empty list writes no file lines.
                foreach (string str in fileInfo)
                {
                    _sb.AppendFormat("'{0}' \n", str);
                }
            }

            if (!isSQLAnywhere)
            {
                _sb.AppendLine(store);
            }

            _sb.AppendLine(stripingInfo);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder AlterDBSpace(String name, string newOption)
        {
            // The option text is appended verbatim after the possibly quoted name.
            name = _scheme.NeedsQuoteInSql(_connection, name) ? _scheme.Quote(_connection, name, true) : name;

            _sb.AppendFormat("ALTER DBSPACE {0} {1} \n", name, newOption);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder DropDBSpace(string name)
        {
            // The name is always wrapped in double quotes instead of going through the quoting
            // check.
            _sb.AppendFormat("DROP DBSPACE \"{0}\"\n", name);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder CreateExternalLogin(String localuser, string login, String password, String server)
        {
            // The server comes before the remote login in the statement even though the parameter
            // order is login first. The password is placed in single quotes as given.
            _sb.AppendFormat("create externlogin \"{0}\" to \"{1}\" remote login \"{2}\" identified by '{3}'\n", localuser, server, login, password);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        public SASqlBuilder DropExternalLogin(string localuser, string server)
        {
            // Both names are wrapped in double quotes, and the statement ends with a line break.
            _sb.AppendFormat("drop externlogin \"{0}\" to \"{1}\"\n", localuser, server);

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }

        /// <summary>
        /// The object type and name are inserted verbatim, and the comment is placed inside single
        /// quotes with embedded quotes doubled.
        /// </summary>
        public SASqlBuilder CreateComment(string dbType, string name, string commment)
        {
            // A null comment skips Replace and formats as empty, giving IS ''.
            _sb.AppendFormat("COMMENT ON {0} {1} IS '{2}'\n", dbType, name, commment?.Replace("'", "''"));

            if (Batch)
                _sb.AppendLine(_connection.BatchTerminator);

            return this;
        }
    }
}
