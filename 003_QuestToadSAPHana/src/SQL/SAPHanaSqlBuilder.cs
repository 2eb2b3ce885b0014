/*
 * Builds SAP HANA DDL and administrative SQL text, and most statements are collected in one shared
 * StringBuilder that callers read with ToString and reset with Clear. Nearly every builder method
 * quotes identifiers through the scheme's NeedsQuoteInSql/Quote pair, appends one statement, adds
 * a semicolon when Batch is set and returns the builder so calls can be chained.
 * GetCreateIndexScript, CreateSequence, CreateSynonym, DropSynonym and CreateRole instead return a
 * standalone string and leave the shared buffer untouched. EnableSetSchema makes several methods
 * emit unqualified object names. The connection's version gates the version-specific clauses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Doe.Common.Enums;
using Quest.Toad.SAPHana.Doe.SAPHana.DataType;
using Quest.Toad.SAPHana.Doe.SAPHana.Function;
using Quest.Toad.SAPHana.Doe.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Doe.SAPHana.Role;
using Quest.Toad.SAPHana.Doe.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Language;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.SQL
{
    /// <summary>
    /// Each instance holds one buffer and the flags below. Text from successive calls is joined in
    /// call order, with no separator other than what each method writes itself.
    /// </summary>
    public sealed class SAPHanaSqlBuilder
    {
        /// <summary>
        /// This is the output buffer used by every chaining method. ToString reads it without
        /// clearing it, so reading it again returns all the text gathered so far.
        /// </summary>
        private StringBuilder _sb = new StringBuilder();

        /// <summary>
        /// Taken from the connection at construction. CreateSchema compares it with _imdbVersion to
        /// decide whether the inmemory, template and durability clauses are written.
        /// </summary>
        private readonly DatabaseVersion _dbVersion;

        private readonly IConnection _connection;

        /// <summary>
        /// Resolved once from the static handler for this key. Most methods quote through it, but
        /// DropTable and DropIndex use the connection's own Scheme instead. Several methods cast it
        /// to SAPHanaScheme, which throws InvalidCastException if the handler returns another type.
        /// </summary>
        readonly TrlScheme _scheme = TrlScheme.SchemeHandler("SAP Hana");

        /// <summary>
        /// Threshold for CreateSchema's version checks. A connection version equal to or above it
        /// turns those clauses on.
        /// </summary>
        readonly DatabaseVersion _imdbVersion = new DatabaseVersion("1.0.0");

        /// <summary>
        /// When true, most statement methods add a semicolon after their statement. Methods that
        /// already write their own terminator, and several drop methods, ignore it.
        /// </summary>
        public bool Batch { get; set; }

        /// <summary>
        /// When true, DropTable, DropView, DropProcedure, DropFunction, DropIndex, TruncateTable,
        /// DropTableConstraint and CreateView write the bare object name instead of schema.name.
        /// The statement then resolves against the session's current schema, for example one set
        /// earlier by Use.
        /// </summary>
        public bool EnableSetSchema { get; set; }

        public string Schema { get; set; }

        /// <summary>
        /// Reads connection.Version right away, so a null connection throws here rather than on
        /// first use.
        /// </summary>
        public SAPHanaSqlBuilder(IConnection connection)
        {

            _connection = connection;
            _dbVersion = connection.Version;
        }

        /// <summary>
        /// Throws away all gathered text. Batch, EnableSetSchema and Schema keep their values.
        /// </summary>
        public void Clear()
        {
            _sb = new StringBuilder();
        }

        public override string ToString()
        {
            return _sb.ToString();
        }

        /// <summary>
        /// Adds raw text with no quoting and no terminator, so callers can insert hand-written SQL
        /// between generated statements.
        /// </summary>
        public SAPHanaSqlBuilder Append(string text)
        {
            _sb.Append(text);
            return this;
        }

        public SAPHanaSqlBuilder AppendLine(string text)
        {
            _sb.AppendLine(text);
            return this;
        }

        /// <summary>
        /// Add a 'set schema' statement to the text.
        /// </summary>
        /// <param name="database">schema to use.</param>
        /// <returns></returns>
        public SAPHanaSqlBuilder Use(string database)
        {
            // Example: with Batch set and a name that needs no quoting, Use("S") writes SET SCHEMA
            // S; with no line break, so the next statement starts on the same line unless the
            // caller adds one.
            if (_scheme.NeedsQuoteInSql(_connection, database))
            {
                database = _scheme.Quote(_connection, database, true);
            }

            _sb.Append(string.Format("SET SCHEMA {0}", database));

            if (Batch)
                _sb.Append(";");
            return this;
        }

        public SAPHanaSqlBuilder SetDbOption(string database, string option, string value)
        {
            if (_scheme.NeedsQuoteInSql(_connection, database))
            {
                database = _scheme.Quote(_connection, database, true);
            }

            // The warning is written only for the pair single user/true, compared without case in
            // the current culture. It is a SQL comment line, so the script can still run.
            if (option.Equals("single user", StringComparison.CurrentCultureIgnoreCase) &&
                value.Equals("true", StringComparison.CurrentCultureIgnoreCase))
                _sb.AppendLine("--If there are more than one connection is opened, the alter will not work");

            // Only the option is wrapped in single quotes. The database (quoted as an identifier
            // if needed) and the value go in as given. The statement ends with a newline, so a
            // Batch semicolon lands at the start of the next line.
            _sb.AppendFormat("exec sp_dboption {0}, '{1}', {2}\n", database, option, value);

            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder SetConfigureOption(string option, string stringValue, float intValue)
        {
            // A non-empty stringValue takes priority and is sent as a quoted string. Otherwise
            // intValue is formatted with the current culture, so option x with 5 gives
            // sp_configure 'x', 5 followed by a newline.
            if (!string.IsNullOrEmpty(stringValue))
                _sb.AppendFormat("sp_configure '{0}', '{1}'\n", option, stringValue);
            else
                _sb.AppendFormat("sp_configure '{0}', {1}\n", option, intValue);

            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder SetColumnEncryptionPassword(string password, string table, string tableOwner, string column)
        {

            // Only the table name goes through quoting. tableOwner, column and password are
            // inserted as given.
            if (_scheme.NeedsQuoteInSql(_connection, table))
            {
                table = _scheme.Quote(_connection, table, true);
            }
            
            // With EnableSetSchema the owner is left out: owner O, table T and column C give
            // column T.C instead of O.T.C.
            string temp = EnableSetSchema ? string.Format("{0}", table) : string.Format("{0}.{1}", tableOwner, table);

            _sb.AppendFormat("set encryption passwd '{0}' for column {1}.{2}\n", password, temp, column);

            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder HelpText(string dbobject)
        {
            // dbobject is inserted exactly as given, with no identifier quoting.
            _sb.AppendFormat("sp_helptext {0}\n", dbobject);

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Writes three statements in order: create a helper procedure existsObject in the schema,
        /// optionally call it, then drop it, so the helper does not remain after the script. The
        /// procedure counts matching rows in PUBLIC.OBJECTS and runs a dynamic DROP of the given
        /// object type when a match exists. The call passes the raw schema name as a string
        /// literal, while the procedure is qualified with the quoted form. With addDrop false the
        /// helper is created and dropped without ever being called.
        /// </summary>
        public SAPHanaSqlBuilder IfExistObject(string shcema, string obj, string type, bool addDrop)
        {

            var quotedName = _scheme.NeedsQuoteInSql(_connection, shcema) ? _scheme.Quote(_connection, shcema, true) : shcema;
            // Generate the object creation procedure
            _sb.AppendLine(string.Format(@"create procedure {0}.existsObject 
                    ( IN schemaname varchar(30),IN name VARCHAR(30),IN objecttype VARCHAR(30)
                    ) LANGUAGE SQLSCRIPT AS myrowid integer;
                    BEGIN 
                    myrowid := 0;
                    select count(*) into myrowid from ""PUBLIC"".""OBJECTS"" where schema_name =:schemaname and object_name=:name and object_type =:objecttype;
                    IF (:myrowid > 0 ) then
                    exec 'DROP '||:objecttype||' '||:schemaname||'.'||:name;
                    END IF;
                    End;", quotedName));

            // Effective script 
            if (addDrop)
                _sb.AppendLine(string.Format("call {0}.existsObject('{1}','{2}','{3}');", quotedName, shcema, obj, type));

            // Drop create script procedure
            _sb.AppendLine(string.Format("drop procedure {0}.existsObject;", quotedName));

            if (Batch)
                _sb.Append(";");

            return this;
        }

        internal void AlterView()
        {
            // StringBuilder.Replace is case-sensitive and replaces every CREATE in the whole
            // buffer. That includes text added before the view and any CREATE inside the select
            // statement. Lowercase create is not changed.
            _sb.Replace("CREATE", "ALTER");
        }

        /// <summary>
        /// Create database.
        /// </summary>
        /// <param name="name">Name of database to create.</param>
        /// <param name="template"></param>
        /// <param name="temporary">If true, creating a temporary database</param>
        /// <param name="inmemory"></param>
        /// <param name="forload"></param>
        /// <param name="forproxy"></param>
        /// <param name="useDefault"></param>
        /// <param name="defaultLocation"></param>
        /// <param name="durability"></param>
        /// <returns></returns>
        public SAPHanaSqlBuilder CreateSchema(string name, string template, bool temporary, bool inmemory, bool forload,
                                              bool forproxy, bool useDefault, string defaultLocation, short durability)
        {
            // Only the name goes through quoting. template and defaultLocation are inserted as
            // given.
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            _sb.Append("create ");

            if (temporary)
                _sb.Append("temporary ");

            // inmemory takes effect only when the connection version is at least _imdbVersion.
            // Otherwise the keyword is left out without notice.
            if (inmemory && (_dbVersion >= _imdbVersion))
                _sb.Append("inmemory ");

            _sb.AppendFormat("database {0}\n", name);

            // A template clause needs three things: a non-empty template, inmemory set and a
            // qualifying version.
            if (!string.IsNullOrEmpty(template) && (_dbVersion >= _imdbVersion) & inmemory)
                _sb.AppendFormat("use {0} as template\n", template);

            // Durability clauses apply only on a qualifying version and when forproxy is false. 0
            // maps to full, 1 to no_recovery and 2 to at_shutdown; any other value writes nothing.
            if ((_dbVersion >= _imdbVersion) && !forproxy)
            {

                if (durability == 0)
                    _sb.AppendLine("with durability=full");

                if (durability == 1)
                    _sb.AppendLine("with durability=no_recovery");

                if (durability == 2)
                    _sb.AppendLine("with durability=at_shutdown");
            }
            
            if (forproxy)
                _sb.AppendFormat("with default_location '{0}'\n", defaultLocation);

            // Both for load and for proxy_update are left out whenever a template is given. With
            // forproxy and no template, the default_location clause is followed by for
            // proxy_update.
            if (forload && string.IsNullOrEmpty(template))
                 _sb.AppendLine("for load");

            if (forproxy && string.IsNullOrEmpty(template))
                _sb.AppendLine("for proxy_update");

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// A variant of Drop Schema </summary>
        /// <param name="schema"></param>
        /// <param name="cascade">Value of true specifies Cascade</param>
        /// <returns></returns>
        public SAPHanaSqlBuilder DropSchema(string schema, bool cascade)
        {

            // Example: schema S with cascade false gives DROP SCHEMA S RESTRICT, with a semicolon
            // under Batch. This overload always writes either CASCADE or RESTRICT.
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            
            _sb.AppendFormat("DROP SCHEMA {0} ", schema);

            _sb.Append(cascade ? "CASCADE" : "RESTRICT");

            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder DropSchema(string schema)
        {
            // Leaves dependency handling to the server default. The output keeps a trailing space
            // after the name.
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }

            _sb.AppendFormat("DROP SCHEMA {0} ", schema);

            if (Batch)
                _sb.Append(";");

            return this;
        }
       
        /// <summary>
        /// Schema and object name come from the ITrl's parser and are quoted through the
        /// connection's Scheme rather than the cached _scheme. No semicolon is added even when
        /// Batch is set.
        /// </summary>
        public SAPHanaSqlBuilder DropTable(Quest.Toad.Trl.ITrl table)
        {
            string schema = table.Parser.Schema;
            string tableName = table.Parser.DatabaseObject;

            if (_connection.Scheme.NeedsQuoteInSql(_connection, schema))
                schema = _connection.Scheme.Quote(_connection, schema, true);

            if (_connection.Scheme.NeedsQuoteInSql(_connection, tableName))
                tableName = _connection.Scheme.Quote(_connection, tableName, true);

            string temp = EnableSetSchema ? string.Format("{0}", tableName) : string.Format("{0}.{1}", schema, tableName);

            _sb.AppendFormat("DROP TABLE {0}", temp);
            
            return this;
        }

        /// <summary>
        /// constraintName is inserted as given, without quoting.
        /// </summary>
        public SAPHanaSqlBuilder DropTableConstraint(ITrl table, string constraintName)
        {
            string schema = table.Parser.Schema;
            string tableName = table.Parser.DatabaseObject;

            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, tableName))
            {
                tableName = _scheme.Quote(_connection, tableName, true);
            }

            string temp = EnableSetSchema ? string.Format("{0}", tableName) : string.Format("{0}.{1}", schema, tableName);

            _sb.AppendFormat("ALTER TABLE {0} DROP CONSTRAINT {1}", temp, constraintName);
            
            if (Batch)
                _sb.Append(";");

            return this;
        }

    
        /// <summary>
        /// Parameters come as name, then schema. The statement keeps a trailing space before any
        /// Batch semicolon.
        /// </summary>
        public SAPHanaSqlBuilder TruncateTable(string name, string schema)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string temp = EnableSetSchema ? string.Format("{0}", name) : string.Format("{0}.{1}", schema, name);

            _sb.Append(string.Format("TRUNCATE TABLE {0} ", temp));

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// The old name is always schema-qualified whatever EnableSetSchema says, and the new name
        /// is written bare. For example, (T, S, U) gives RENAME TABLE S.T TO U.
        /// </summary>
        public SAPHanaSqlBuilder RenameTable(string tableName, string schema, string newtableName)
        {

            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, newtableName))
            {
                newtableName = _scheme.Quote(_connection, newtableName, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, tableName))
            {
                tableName = _scheme.Quote(_connection, tableName, true);
            }
            
            _sb.Append(string.Format("RENAME TABLE {0}.{1} TO {2}", schema,tableName, newtableName));
            
            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder CommentColumn(String schema, string table, ColumnTrl columnTrl)
        {

            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, table))
            {
                table = _scheme.Quote(_connection, table, true);
            }

            var name = columnTrl.Name;
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            // Single quotes in the comment are doubled and a null comment becomes empty: it's
            // becomes 'it''s' and null becomes ''. AppendLine ends the statement with a newline
            // before any Batch semicolon.
            const string sqlComment = "COMMENT ON COLUMN {0}.{1}.{2} is '{3}'";

            _sb.AppendLine(String.Format(sqlComment, schema, table, name, (columnTrl.Comment ?? string.Empty).Replace("'", "''")));

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Gives the same output as the ColumnTrl overload, for callers with plain strings. The
        /// column name is quoted here as well.
        /// </summary>
        public SAPHanaSqlBuilder CommentColumn(string schema, string table, string column, string comment)
        {

            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, table))
            {
                table = _scheme.Quote(_connection, table, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, column))
            {
                column = _scheme.Quote(_connection, column, true);
            }

            const string sqlComment = "COMMENT ON COLUMN {0}.{1}.{2} is '{3}'";

            _sb.AppendLine(String.Format(sqlComment, schema, table, column, (comment ?? string.Empty).Replace("'", "''")));

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Table version of CommentColumn, with the same quote doubling and null-to-empty rule for
        /// the comment.
        /// </summary>
        public SAPHanaSqlBuilder CommentTable(string schema, string table, string comment)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, table))
            {
                table = _scheme.Quote(_connection, table, true);
            }

            const string sqlComment = "COMMENT ON TABLE {0}.{1} is '{2}'";

            _sb.AppendLine(String.Format(sqlComment, schema, table, (comment ?? string.Empty).Replace("'", "''")));

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// All six parts go through SAPHanaScheme.GetQuotedObjectName instead of the
        /// NeedsQuoteInSql/Quote pair. The remote part is the four-part path source.db.owner.table,
        /// and EnableSetSchema is not checked.
        /// </summary>
        public SAPHanaSqlBuilder CreateVirtualTable(string schema, string tableName, string remoteSource, string remoteDb, string remoteOwner, string remoteTableName)
        {
            var tempScheme = (SAPHanaScheme)_scheme;
            _sb.AppendFormat("CREATE VIRTUAL TABLE {0}.{1} AT {2}.{3}.{4}.{5}", tempScheme.GetQuotedObjectName(_connection, schema), tempScheme.GetQuotedObjectName(_connection, tableName), 
                tempScheme.GetQuotedObjectName(_connection, remoteSource), tempScheme.GetQuotedObjectName(_connection, remoteDb),
                tempScheme.GetQuotedObjectName(_connection, remoteOwner), tempScheme.GetQuotedObjectName(_connection, remoteTableName));

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Takes the view name from view.Name but the schema from the parser, whereas DropTable
        /// reads both from the parser. No Batch terminator is added.
        /// </summary>
        public SAPHanaSqlBuilder DropView(Quest.Toad.Trl.ITrl view)
        {
            string scheme = view.Parser.Schema;
            string viewName = view.Name;

            if (_scheme.NeedsQuoteInSql(_connection, scheme))
            {
                scheme = _scheme.Quote(_connection, scheme, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, viewName))
            {
                viewName = _scheme.Quote(_connection, viewName, true);
            }

            string temp = EnableSetSchema ? string.Format("{0}", viewName) : string.Format("{0}.{1}", scheme, viewName);
            _sb.Append(string.Format("DROP VIEW {0}", temp));
            
            return this;
        }

        /// <summary>
        /// String-based version of the ITrl overload, with the same quoting and EnableSetSchema
        /// handling.
        /// </summary>
        public SAPHanaSqlBuilder DropView(string owner, string name)
        {
            string scheme = owner;
            string viewName = name;

            if (_scheme.NeedsQuoteInSql(_connection, scheme))
            {
                scheme = _scheme.Quote(_connection, scheme, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, viewName))
            {
                viewName = _scheme.Quote(_connection, viewName, true);
            }
            string temp = EnableSetSchema ? string.Format("{0}", viewName) : string.Format("{0}.{1}", scheme, viewName);

            _sb.AppendFormat("DROP VIEW {0}", temp);
            
            return this;
        }

        /// <summary>
        /// ver is passed in rather than read from _dbVersion. Only the WITH clauses below depend on
        /// it.
        /// </summary>
        public SAPHanaSqlBuilder CreateView(string schema, string name,
            string selectStatement, string columns, ViewData viewData, bool isAlter, DatabaseVersion ver)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string temp = EnableSetSchema ? string.Format("{0}", name) : string.Format("{0}.{1}", schema, name);

            // Example: "ID, NAME ," splits into ID, NAME and an empty entry. Entries that are
            // empty after trimming are skipped, and each kept name is quoted if needed, giving "
            // (ID, NAME)". A list of only empty entries still gives " ()".
            if (!string.IsNullOrEmpty(columns))
            {
                var sb = new StringBuilder();
                var values = columns.Split(',');
                foreach (var v in values)
                {
                    var value = v.Trim();
                    if (string.IsNullOrEmpty(value))
                        continue;

                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(_scheme.NeedsQuoteInSql(_connection, value) ? _scheme.Quote(_connection, value, true) : value);
                }
                columns = " (" + sb + ")";
            }

            // The select statement sits on its own line between AS and a trailing newline, so the
            // WITH clauses below start on a new line.
            _sb.Append(string.Format("CREATE VIEW {0}{1} AS \n{2}\n", temp, columns, selectStatement));

            // Needs both viewData and ver, with ver strictly greater than 1.0.110.0. At exactly
            // that version nothing is added.
            if (viewData != null && ver != null && ver > new DatabaseVersion("1.0.110.0"))
            {
                if (viewData.WithStructuredPrivileges)
                    _sb.Append("WITH STRUCTURED PRIVILEGE CHECK \n");

                // Cache retention and its filter are skipped when isAlter is true, even on a
                // qualifying version. Retention also needs a positive value.
                if (viewData.CacheRetention > 0 && !isAlter)
                    _sb.Append(string.Format("WITH CACHE RETENTION {0} \n", viewData.CacheRetention.ToString()));

                if (viewData.CacheFilter != null && viewData.CacheFilter != string.Empty && !isAlter)
                    _sb.Append(string.Format("FILTER {0} \n", viewData.CacheFilter));
            }

            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder CreateUser(string name, string password, string samlProvider,
            string samlExternalIdentity, string externalIdentity, object[] issue, bool isRestricted = false)
        {
            // User names and identity values are inserted without quoting or escaping; double
            // quotes in a password are doubled inside its quoted form.
            string doRestrict = isRestricted ? " RESTRICTED" : string.Empty;
            // The statement starts with a space. RESTRICTED goes between CREATE and USER only when
            // isRestricted is true.
            _sb.AppendFormat(" CREATE{0} USER {1}", doRestrict, name);

            if (!string.IsNullOrEmpty(password))
                _sb.AppendFormat(" PASSWORD \"{0}\"", password.Replace("\"", "\"\""));

            // Identity clauses follow one another, and only the first one present starts with WITH
            // IDENTITY. Example: SAML provider P with no SAML external identity gives WITH
            // IDENTITY ANY FOR SAML PROVIDER P. The format string places argument 1 before
            // argument 0.
            if (!string.IsNullOrEmpty(samlProvider))
                _sb.AppendFormat(" WITH IDENTITY {1} FOR SAML PROVIDER {0}", samlProvider, string.IsNullOrEmpty(samlExternalIdentity) ? "ANY" : "'" + samlExternalIdentity + "'");

            if (!string.IsNullOrEmpty(externalIdentity))
            {
                if (string.IsNullOrEmpty(samlProvider))
                    _sb.AppendFormat(" WITH IDENTITY '{0}' FOR KERBEROS", externalIdentity);
                else
                    _sb.AppendFormat(" '{0}' FOR KERBEROS", externalIdentity);
            }

            // issue needs at least two elements: the first goes before ISSUE and the second after
            // it, each formatted with ToString. A shorter array throws IndexOutOfRangeException.
            if (issue != null)
            {
                if (string.IsNullOrEmpty(samlProvider) && string.IsNullOrEmpty(externalIdentity))
                    _sb.AppendFormat(" WITH IDENTITY {0} ISSUE {1} FOR X509", issue[0].ToString(), issue[1].ToString());
                else
                    _sb.AppendFormat(" {0} ISSUE {1} FOR X509", issue[0].ToString(), issue[1].ToString());
            }

            // User statements under Batch end with a newline as well as the semicolon.
            if (Batch)
                _sb.AppendLine(";");

            return this;
        }

        /// <summary>
        /// userName is not passed through quoting here, unlike most of the ALTER USER methods
        /// below.
        /// </summary>
        public SAPHanaSqlBuilder ForceUserChangePassword(string userName)
        {
            _sb.AppendFormat("ALTER USER {0} FORCE PASSWORD CHANGE", userName);

            if (Batch)
                _sb.AppendLine(";");

            return this;
        }

        /// <summary>
        /// Double quotes in the password are doubled so it stays inside its quoted form. A null
        /// password throws NullReferenceException from Replace.
        /// </summary>
        public SAPHanaSqlBuilder ChangeUserPassword(string userName, string password)
        {
            _sb.AppendFormat("ALTER USER {0} PASSWORD \"{1}\"", userName, password.Replace("\"", "\"\""));

            if (Batch)
                _sb.AppendLine(";");

            return this;
        }

        /// <summary>
        /// Writes its own semicolon and ignores Batch. samlProvider is inserted as given.
        /// </summary>
        public SAPHanaSqlBuilder DropSamlProvider(string userName, string samlProvider)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat(" ALTER USER {0} Drop IDENTITY FOR SAML PROVIDER {1};", userName, samlProvider);

            return this;
        }

        /// <summary>
        /// Writes two statements, each with its own semicolon: add the Kerberos identity, then
        /// enable Kerberos for the user. They are separated by a newline plus the leading spaces of
        /// the verbatim string.
        /// </summary>
        public SAPHanaSqlBuilder AddExtenralIdentity(string userName, string externalId)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat(
                @"ALTER USER {0} ADD IDENTITY '{1}' FOR KERBEROS;
                         ALTER USER {0} ENABLE KERBEROS;",
                userName, externalId);

            return this;
        }

        /// <summary>
        /// Like the ALTER USER methods around it, this writes its own semicolon and ignores Batch.
        /// </summary>
        public SAPHanaSqlBuilder ResetConnectAttemptsToZero(string userName)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat("ALTER USER {0} RESET CONNECT ATTEMPTS;", userName);

            return this;
        }

        /// <summary>
        /// Starts with a space before ALTER, like DropSamlProvider and DeactivateUser.
        /// </summary>
        public SAPHanaSqlBuilder DisableSamlProvider(string userName)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat(" ALTER USER {0} DISABLE SAML;", userName);

            return this;
        }

        public SAPHanaSqlBuilder DeactivateUser(string userName)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat(" ALTER USER {0} DEACTIVATE;", userName);

            return this;
        }

        /// <summary>
        /// Writes no CASCADE or RESTRICT and no Batch terminator, and leaves a trailing space.
        /// </summary>
        public SAPHanaSqlBuilder DropUser(string userName)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat("DROP USER {0} ", userName);

            return this;
        }

        /// <summary>
        /// restrict true gives RESTRICT, otherwise CASCADE. DropSchema's flag works the other way
        /// round: there true means CASCADE.
        /// </summary>
        public SAPHanaSqlBuilder DropUser(string userName, bool restrict)
        {
            if (_scheme.NeedsQuoteInSql(_connection, userName))
            {
                userName = _scheme.Quote(_connection, userName, true);
            }

            _sb.AppendFormat("DROP USER {0} ", userName);

            _sb.Append(restrict ? "RESTRICT" : "CASCADE");

            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Parameters come as name, then schema. No Batch terminator is added.
        /// </summary>
        public SAPHanaSqlBuilder DropProcedure(string name, string schema)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string temp = EnableSetSchema  ? string.Format("{0}", name) : string.Format("{0}.{1}", schema, name);

            _sb.AppendFormat("DROP PROCEDURE {0}", temp);
            
            return this;
        }

        /// <summary>
        /// Short form: lang and the body are inserted exactly as given, and the body is wrapped in
        /// BEGIN and END on separate lines.
        /// </summary>
        public SAPHanaSqlBuilder CreateProcedure(string schema, string name, string lang,
                                                 string sqlstatement)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            _sb.AppendFormat("CREATE PROCEDURE {0}.{1} ", schema, name);
            _sb.AppendFormat("LANGUAGE {0}\n", lang);
            _sb.AppendFormat("AS\nBEGIN\n{0}\nEND", sqlstatement);
            
            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Long form. Clauses always come in this order: parameters, LANGUAGE, SQL SECURITY,
        /// DEFAULT SCHEMA, READS SQL DATA, WITH RESULT VIEW. Each one is skipped when its input is
        /// empty.
        /// </summary>
        public SAPHanaSqlBuilder CreateProcedure(string schema, string name, string lang, string security, string defaultSchema,
            bool reads, string viewName, string parameters, string sqlstatement)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, defaultSchema))
            {
                defaultSchema = _scheme.Quote(_connection, defaultSchema, true);
            }

            // Makes sure the body's last statement is terminated before END. The check ignores
            // trailing whitespace, but the semicolon goes after it, so "SELECT 1 " becomes "SELECT
            // 1 ;". A null body throws here.
            if (!sqlstatement.Trim().EndsWith(";"))
                sqlstatement = sqlstatement + ";";

            if (_scheme.NeedsQuoteInSql(_connection, viewName))
            {
                viewName = _scheme.Quote(_connection, viewName, true);
            }

            _sb.AppendFormat("CREATE PROCEDURE {0}.{1} ", schema, name);
            
            if (!string.IsNullOrEmpty(parameters))
            {
                _sb.AppendLine(parameters);
            }

            if (!string.IsNullOrEmpty(lang))
            {
                _sb.AppendFormat("LANGUAGE {0}\n", lang);
            }

            if (!string.IsNullOrEmpty(security))
            {
                _sb.AppendLine(string.Format("SQL SECURITY {0}", security));
            }

            if (!string.IsNullOrEmpty(defaultSchema))
            {
                _sb.AppendLine(string.Format("DEFAULT SCHEMA  {0}", defaultSchema));
            }

            // A result view is written only together with READS SQL DATA. viewName is ignored when
            // reads is false.
            if (reads)
            {
                _sb.AppendLine("READS SQL DATA ");

                if (!string.IsNullOrEmpty(viewName))
                {
                    _sb.AppendLine(string.Format("WITH RESULT VIEW {0} ", viewName));
                }
             
            }
           _sb.AppendFormat("AS\nBEGIN\n{0}\nEND", sqlstatement);
            
            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Same shape as DropProcedure: name before schema, and no Batch terminator.
        /// </summary>
        public SAPHanaSqlBuilder DropFunction(string name, string schema)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string temp = EnableSetSchema ?  string.Format("{0}", name) : string.Format("{0}.{1}", schema, name);

            _sb.AppendFormat("DROP FUNCTION {0}", temp);
            
            return this;
        }

        public SAPHanaSqlBuilder CreateFunction(string schemaName, string functionName, List<FunctionParameterProperties> parameters,
            List<FunctionReturnParameterProperties> returnParameters, string lang, string security,
            string functionBodyScript)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schemaName))
            {
                schemaName = _scheme.Quote(_connection, schemaName, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, functionName))
            {
                functionName = _scheme.Quote(_connection, functionName, true);
            }

            // Always writes a SET SCHEMA statement first, with its own semicolon and a blank line,
            // yet still qualifies the function with the schema. Batch is not checked, and the
            // output ends with END;.
            _sb.AppendFormat("SET SCHEMA {0};\n\n", schemaName);
            _sb.AppendLine(string.Format("CREATE FUNCTION {0}.{1}(", schemaName, functionName));

            // A comma and newline follow every parameter except the last, so three parameters give
            // p1, p2, p3 on separate lines. With an empty list the parentheses contain only a
            // newline.
            int i = 0;
            foreach (FunctionParameterProperties parameterProp in parameters)
            {
                _sb.Append(string.Format("{0}", parameterProp.ParameterSQL()));

                if (i + 1 < parameters.Count)
                    _sb.AppendLine(",");

                i++;
            }

            _sb.AppendLine(")");
            _sb.Append("RETURNS ");

            i = 0;
            // Return parameters use the same comma rule. Each ParameterSQL fragment is written
            // exactly as returned.
            foreach (FunctionReturnParameterProperties returnParameterprop in returnParameters)
            {
                _sb.Append(string.Format("{0}", returnParameterprop.ParameterSQL()));

                if (i + 1 < returnParameters.Count)
                    _sb.AppendLine(",");

                i++;
            }

            _sb.AppendLine();

            _sb.AppendLine(string.Format("LANGUAGE {0}", lang));

            // A security value of none, in any casing, leaves out the SQL SECURITY clause. A null
            // security value does not equal none, so it writes SQL SECURITY followed by nothing.
            if (!"none".Equals(security, StringComparison.InvariantCultureIgnoreCase))
                _sb.AppendLine(string.Format("SQL SECURITY {0}", security));

            _sb.AppendLine("AS");
            _sb.AppendLine("BEGIN");
            _sb.AppendLine(functionBodyScript);
            _sb.Append("END;");

            return this;
        }

        /// <summary>
        /// Like DropTable, this reads schema and name from the parser and quotes through the
        /// connection's Scheme. Unlike DropTable, it adds the Batch semicolon.
        /// </summary>
        public SAPHanaSqlBuilder DropIndex(Quest.Toad.Trl.ITrl index)
        {
            string schema =index.Parser.Schema;
            string indexName = index.Parser.DatabaseObject;

            if (_connection.Scheme.NeedsQuoteInSql(_connection, schema))
                schema = _connection.Scheme.Quote(_connection, schema, true);
            
            if (_connection.Scheme.NeedsQuoteInSql(_connection, indexName))
                indexName = _connection.Scheme.Quote(_connection, indexName, true);
            
            string temp = EnableSetSchema ? string.Format("{0}", indexName) : string.Format("{0}.{1}", schema, indexName);

            _sb.AppendFormat("DROP INDEX {0}", temp);
            
            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Arguments come as schema, new name, old name, but the output lists old before new: (S,
        /// N, O) gives RENAME INDEX S.O TO N.
        /// </summary>
        public SAPHanaSqlBuilder RenameIndex(string schema, string newIndexName, string indexName)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, newIndexName))
            {
                newIndexName = _scheme.Quote(_connection, newIndexName, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, indexName))
            {
                indexName = _scheme.Quote(_connection, indexName, true);
            }

            _sb.AppendFormat("RENAME INDEX {0}.{1} TO {2}",
                                        schema,indexName, newIndexName);
            
            if (Batch)
                _sb.Append(";");

            return this;
        }

        /// <summary>
        /// Shared ending for both public overloads. It wraps a prebuilt column list in CREATE TYPE
        /// ... AS TABLE( and puts the closing parenthesis on its own line. The column text is
        /// inserted as given, and no Batch terminator is added.
        /// </summary>
        SAPHanaSqlBuilder CreateTableType(string schema, string name, string columns)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            _sb.AppendLine(string.Format("CREATE TYPE {0}.{1} AS TABLE(", schema, name));
            _sb.Append(columns);
            _sb.AppendLine(")");
            return this;
        }
        
        /// <summary>
        /// Builds the column list from ColumnProperties, quoting names as needed and writing
        /// DataType.Name unquoted. A comma and newline separate entries, so A and B give "A t1,"
        /// and "B t2" on two lines.
        /// </summary>
        public SAPHanaSqlBuilder CreateTableType(string schema, string name, List<ColumnProperties> columns)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            foreach (ColumnProperties property in columns)
            {
                string columnName = property.ColumnName;
                if (_scheme.NeedsQuoteInSql(_connection, columnName))
                {
                    columnName = _scheme.Quote(_connection, columnName, true);
                }

                sb.Append(string.Format("{0} {1}", columnName , property.DataType.Name));

                if (i + 1 < columns.Count)
                    sb.AppendLine(",");

                i++;
            }
         
            return CreateTableType(schema, name, sb.ToString());

        }

        /// <summary>
        /// Gives the same layout from ColumnTrl values, using RawDatatype. The top flag puts a
        /// separator before every entry after the first, which matches the counter-based overload.
        /// </summary>
        public SAPHanaSqlBuilder CreateTableType( string schema, string name, List<ColumnTrl> columns )
        {
            StringBuilder sb = new StringBuilder();
            var top = true;
            foreach (var property in columns)
            {
                if (!top)
                    sb.AppendLine(",");
                else
                    top = false;

                var columnName = (_scheme.NeedsQuoteInSql(_connection, property.Name)) ? _scheme.Quote(_connection, property.Name, true) : property.Name;

                sb.AppendFormat("{0} {1}", columnName, property.RawDatatype);
            }

            return CreateTableType(schema, name, sb.ToString());
        }

        /// <summary>
        /// Always schema-qualified and ended with a newline. Batch and EnableSetSchema are not
        /// checked.
        /// </summary>
        public SAPHanaSqlBuilder DropTableType(string schema, string name)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            _sb.AppendLine(string.Format("DROP TYPE {0}.{1}", schema, name));

            return this;
        }

        /// <summary>
        /// Ends with a semicolon and newline whatever Batch says. The owner name is added as given.
        /// </summary>
        public SAPHanaSqlBuilder CreateSchema(string schemaName, string userName)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schemaName))
            {
                schemaName = _scheme.Quote(_connection, schemaName, true);
            }

            _sb.Append(string.Format("CREATE SCHEMA {0}", schemaName));

            if (!string.IsNullOrEmpty(userName))
                _sb.Append(string.Format(" OWNED BY {0}", userName));

            _sb.AppendLine(";");


            return this;
        }

        /// <summary>
        /// Drops using only the trl's name, with no CASCADE or RESTRICT and no terminator.
        /// </summary>
        public SAPHanaSqlBuilder DropSchema(SchemaTrl trl)
        {
            string schemaName = trl.Name;
            if (_scheme.NeedsQuoteInSql(_connection, schemaName))
            {
                schemaName = _scheme.Quote(_connection, schemaName, true);
            }

            _sb.Append(string.Format("DROP SCHEMA {0}", schemaName));

            return this;
        }

        /// <summary>
        /// trl.Name is written as the object part after the dot, with the parser's schema before
        /// it, so schemaName here holds the index name.
        /// </summary>
        public SAPHanaSqlBuilder DropFullTextIndex(FTIndexTrl trl)
        {
            string schemaName = trl.Name;
            string objectSchemaName = trl.Parser.Schema;

            if (_scheme.NeedsQuoteInSql(_connection, schemaName))
            {
                schemaName = _scheme.Quote(_connection, schemaName, true);
            }

            if (_scheme.NeedsQuoteInSql(_connection, objectSchemaName))
            {
                objectSchemaName = _scheme.Quote(_connection, objectSchemaName, true);
            }

            _sb.Append(string.Format("DROP FULLTEXT INDEX {0}.{1}", objectSchemaName, schemaName));

            return this;
        }

        /// <summary>
        /// Returns the statement instead of adding it to the shared buffer. Schema, index and table
        /// names are wrapped in literal double quotes directly, without the scheme's quoting.
        /// </summary>
        public string GetCreateIndexScript(IndexProperties properties)
        {
            var tbl = properties.Trl;
            var sb = new StringBuilder();

            sb.AppendFormat("CREATE FULLTEXT INDEX \"{0}\".\"{1}\"", properties.ObjectSchema, properties.IndexName);
            sb.AppendFormat(" ON \"{0}\".\"{1}\"", tbl.Parser.Schema, tbl.Name);

            // IndexColumns supplies its own script fragment, placed after a single space.
            sb.Append(" " + properties.IndexColumns.GetScript());

            // Each optional clause starts on a new line. Enum-valued clauses print the enum
            // member's name through string formatting.
            if (properties.LanguageColumn != null)
                sb.AppendFormat("\nLANGUAGE COLUMN {0}", properties.LanguageColumn.Name);
            
            sb.AppendFormat("\nFUZZY SEARCH INDEX {0}", properties.FuzzySearch);
            if (!String.IsNullOrEmpty(properties.MimeType))
                sb.AppendFormat("\nMIME TYPE '{0}'", properties.MimeType);
            // TEXT MINING and TEXT ANALYSIS are written only when On; any other value leaves the
            // clause out.
            if (properties.TextMining == EnumOnOff.On)
                sb.AppendFormat("\nTEXT MINING {0}", properties.TextMining);
            if (!String.IsNullOrEmpty(properties.TextMiningConfiguration))
                sb.AppendFormat("\nTEXT MINING CONFIGURATION '{0}'", properties.TextMiningConfiguration);
            if (!String.IsNullOrEmpty(properties.TextMiningConfigurationOverlay))
                sb.AppendFormat("\nTEXT MINING CONFIGURATION OVERLAY '{0}'", properties.TextMiningConfigurationOverlay);
            if (!String.IsNullOrEmpty(properties.Configuration))
                sb.AppendFormat("\nCONFIGURATION '{0}'", properties.Configuration);
            if (!String.IsNullOrEmpty(properties.TokenSeparators))
                sb.AppendFormat("\nTOKEN SEPARATORS '{0}'", properties.TokenSeparators);
            if (properties.TextAnalysis == EnumOnOff.On)
                sb.AppendFormat("\nTEXT ANALYSIS {0}", properties.TextAnalysis);

            // Invariant culture keeps a period as the decimal separator, so 0.2 prints as 0.2 even
            // where the current culture uses a comma.
            sb.AppendFormat("\nPHRASE INDEX RATIO {0}", properties.PhraseRatio.ToString(CultureInfo.InvariantCulture));
            sb.AppendFormat("\nSEARCH ONLY {0}", properties.SearchOnly);
            sb.AppendFormat("\nFAST PREPROCESS {0}", properties.FastPreprocess);

            // Language codes are listed in single quotes, separated by commas: entries en and de
            // give LANGUAGE DETECTION('en','de'). Each entry is cast to AnalysisLanguageTrl, so
            // any other element type throws InvalidCastException.
            if (properties.LanguageDetection.GetTrls().Count > 0)
            {
                sb.Append("\nLANGUAGE DETECTION(");
                for (int i = 0; i < properties.LanguageDetection.GetTrls().Count; i++)
                {
                    sb.AppendFormat("'{0}'", ((AnalysisLanguageTrl)properties.LanguageDetection.GetTrls()[i]).ExtraData.LanguageCode);
                    if ((i + 1) < properties.LanguageDetection.GetTrls().Count)
                        sb.Append(",");
                }
                sb.Append(")");
            }

            if (properties.MimeTypeColumn != null)
                sb.AppendFormat("\nMIME TYPE COLUMN {0}", properties.MimeTypeColumn.Name);

            return sb.ToString();
        }
        
        /// <summary>
        /// Compares the stored index state in trl.ExtraData with the requested properties. It adds
        /// one ALTER FULLTEXT INDEX statement for each group that changed, each ending in its own
        /// semicolon. Groups that did not change write nothing, so identical inputs leave the
        /// buffer as it was.
        /// </summary>
        public SAPHanaSqlBuilder AlterFullTextIndex(Quest.Toad.SAPHana.Trl.SAPHana.FTIndex.FTIndexTrl trl, IndexProperties properties)
        {
            string name = trl.Name;
            EnumOnOff fuzzySearchOld = trl.ExtraData.FuzzySearch;
            float phraseRatioOld = trl.ExtraData.PhraseRatio;
            EnumQueueCommand queueCommandOld = trl.ExtraData.QueueCommand;
            EnumOnOff textMiningOld = trl.ExtraData.TextMining;
            string oldTextMiningConfig = trl.ExtraData.TextMiningConfiguration;
            string oldTextMiningConfigOverlay = trl.ExtraData.TextMiningConfigurationOverlay;

            EnumOnOff fuzzySearchNew = properties.FuzzySearch;
            float phraseRatioNew = properties.PhraseRatio;
            EnumQueueCommand queueCommandNew = properties.QueueCommand;
            EnumOnOff textMiningNew = properties.TextMining;
            string newTextMiningConfig = properties.TextMiningConfiguration;
            string newTextMiningConfigOverlay = properties.TextMiningConfigurationOverlay;

            string alterFullTextIndexScript = string.Format("ALTER FULLTEXT INDEX \"{0}\".\"{1}\" ", trl.Parser.Schema, name);
           
            // Fuzzy search and phrase ratio share one statement. Example: fuzzy search changed and
            // ratio 0.2 to 0.5 give one ALTER with FUZZY SEARCH INDEX and PHRASE INDEX RATIO 0.5.
            // Ratios are compared with exact float equality.
            if ( (fuzzySearchOld != fuzzySearchNew) || !phraseRatioOld.Equals(phraseRatioNew) )
            {
                _sb.Append(alterFullTextIndexScript);

                if (fuzzySearchOld != fuzzySearchNew)
                    _sb.Append(string.Format("FUZZY SEARCH INDEX {0} ", fuzzySearchNew));
                if (!phraseRatioOld.Equals(phraseRatioNew))
                    _sb.Append(string.Format(CultureInfo.InvariantCulture, "PHRASE INDEX RATIO {0} ", phraseRatioNew));

                _sb.Append(";");
            }

            // Queue, text mining and configuration changes each get their own statement. The
            // newline check looks at the whole buffer, so a separator is also added when earlier
            // calls left text there.
            if (!queueCommandOld.Equals(queueCommandNew))
            {
                if(!string.IsNullOrEmpty(_sb.ToString()))
                    _sb.AppendLine();

                _sb.Append(alterFullTextIndexScript);
                _sb.Append(string.Format("{0} QUEUE;",queueCommandNew));
            }

            if (!textMiningOld.Equals(textMiningNew))
            {
                if (!string.IsNullOrEmpty(_sb.ToString()))
                    _sb.AppendLine();

                _sb.Append(alterFullTextIndexScript);
                _sb.Append(string.Format("TEXT MINING {0};", textMiningNew));
            }

            // A null new configuration means "leave unchanged" and emits nothing; a non-null value
            // is compared against the old one, which may be null.
            if (newTextMiningConfig != null)
            {
                if (!string.Equals(oldTextMiningConfig, newTextMiningConfig))
                {
                    if (!string.IsNullOrEmpty(_sb.ToString()))
                        _sb.AppendLine();

                    _sb.Append(alterFullTextIndexScript);
                    _sb.Append(string.Format("TEXT MINING CONFIGURATION '{0}';", newTextMiningConfig));
                } 
            }

            if (newTextMiningConfigOverlay != null)
            {
                if (!string.Equals(oldTextMiningConfigOverlay, newTextMiningConfigOverlay))
                {
                    if (!string.IsNullOrEmpty(_sb.ToString()))
                        _sb.AppendLine();

                    _sb.Append(alterFullTextIndexScript);
                    _sb.Append(string.Format("TEXT MINING CONFIGURATION OVERLAY '{0}';", newTextMiningConfigOverlay));
                }
            }
            
            return this;
        }

        /// <summary>
        /// Only schema and trigger name are quoted; table, events, transition, except and body are
        /// inserted as given. EXCEPT OF is used only when except is non-empty and events is exactly
        /// UPDATE, compared case-sensitively.
        /// </summary>
        public SAPHanaSqlBuilder CreateTrigger(string schema, string name, string table, string actionTime, string events, 
            string transition, TriggerLevelCalling level, string body, string except)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            _sb.AppendLine(string.Format("CREATE TRIGGER {0}.{1}", schema, name));
            if (except != null && except != String.Empty && events.Equals("UPDATE"))
                _sb.AppendLine(string.Format("{0} {1} EXCEPT OF {2} ON {3}", actionTime, events, except, table));
            else
                _sb.AppendLine(string.Format("{0} {1} ON {2}", actionTime, events, table));

            if (!string.IsNullOrEmpty(transition))
                _sb.AppendLine(string.Format("REFERENCING {0}", transition));

            // DEFAULT leaves out the FOR EACH clause. Any other level prints its enum member's
            // name.
            if (level != TriggerLevelCalling.DEFAULT)
                _sb.AppendLine(string.Format("FOR EACH {0}", level.ToString()));

            // The body sits on its own lines between BEGIN and END;. The closing semicolon is
            // written whatever Batch says.
            _sb.AppendLine("BEGIN");
            _sb.AppendLine(body);
            _sb.AppendLine("END;");

            return this;
        }

        /// <summary>
        /// Always schema-qualified and ended with a semicolon and CRLF, whatever Batch says.
        /// </summary>
        public SAPHanaSqlBuilder DropTrigger(string schema, string name)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            _sb.AppendFormat("DROP TRIGGER {0}.{1};\r\n", schema, name);

            return this;
        }

        /// <summary>
        /// Returns a standalone string instead of adding to the buffer. isAlter switches the verb,
        /// so the same parameter block serves both CREATE and ALTER.
        /// properties.SequenceParameterSql goes on its own line as given.
        /// </summary>
        public string CreateSequence(string schema, string name, string resetByQuerySql, SequenceProperties properties, bool isAlter)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            StringBuilder createSqlBuilder = new StringBuilder();
            string alterVerb = isAlter ? "ALTER" : "CREATE";
            createSqlBuilder.AppendLine(string.Format("{0} SEQUENCE {1}.{2}", alterVerb, schema, name));
            createSqlBuilder.AppendLine(properties.SequenceParameterSql);
            
            // A reset query of only whitespace is treated like null and left out.
            if (resetByQuerySql != null && (!string.IsNullOrEmpty(resetByQuerySql.Trim())))
                createSqlBuilder.AppendLine("RESET BY " + resetByQuerySql);

            return createSqlBuilder.ToString();
        }

        /// <summary>
        /// All four names are quoted as needed. For a public synonym the format string skips
        /// argument 0, so ownerSchema does not appear. The output always ends with a semicolon.
        /// </summary>
        public string CreateSynonym(string ownerSchema, string synonymName, string objectschema, string forObjectName, bool isPublic)
        {
            if (_scheme.NeedsQuoteInSql(_connection, ownerSchema))
            {
                ownerSchema = _scheme.Quote(_connection, ownerSchema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, synonymName))
            {
                synonymName = _scheme.Quote(_connection, synonymName, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, objectschema))
            {
                objectschema = _scheme.Quote(_connection, objectschema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, forObjectName))
            {
                forObjectName = _scheme.Quote(_connection, forObjectName, true);
            }

            return string.Format(isPublic? "CREATE PUBLIC SYNONYM {1} FOR {2}.{3};": "CREATE SYNONYM {0}.{1} FOR {2}.{3};", ownerSchema, synonymName, objectschema, forObjectName);
        }

        /// <summary>
        /// Public synonyms are dropped by bare name and private ones as schema.name. Unlike
        /// CreateSynonym, no semicolon is added.
        /// </summary>
        public string DropSynonym(string schema, string name, bool isPublic)
        {
            if (_scheme.NeedsQuoteInSql(_connection, schema))
            {
                schema = _scheme.Quote(_connection, schema, true);
            }
            if (_scheme.NeedsQuoteInSql(_connection, name))
            {
                name = _scheme.Quote(_connection, name, true);
            }

            string isPub = isPublic ? "PUBLIC " : string.Empty;
            return isPublic ? string.Format("DROP {0}SYNONYM {1}", isPub, name) : string.Format("DROP {0}SYNONYM {1}.{2}", isPub, schema, name);
        }

        /// <summary>
        /// roleName is not quoted. The grantee collection builds its own SQL for the role, called
        /// with true, and that text follows the CREATE ROLE statement on the next line.
        /// </summary>
        public string CreateRole(string roleName, RoleGranteeCollection grantees)
        {
            StringBuilder createSqlBuilder = new StringBuilder();

            createSqlBuilder.AppendLine(string.Format("CREATE ROLE {0};", roleName));
            createSqlBuilder.AppendLine(grantees.GetRoleGranteeSql(roleName, true));

            return createSqlBuilder.ToString();
        }

        public SAPHanaSqlBuilder CreateStatistics(string statisticsName, StatisticData statisticData, List<string> columns)
        {
            // A null statisticData produces no output at all.
            if (statisticData == null)
                return this;

            var scheme = (SAPHanaScheme)_scheme;
            
            // The name part carries its own trailing space, so an empty name still gives single
            // spacing: CREATE STATISTICS ON S.T.
            var statisticsNamePart = string.Empty;
            if (!string.IsNullOrEmpty(statisticsName))
                statisticsNamePart = string.Format("{0} ", scheme.GetQuotedObjectName(_connection, statisticsName));

            _sb.AppendFormat("CREATE STATISTICS {0}ON {1}.{2}", statisticsNamePart, scheme.GetQuotedObjectName(_connection, statisticData.DataSourceObjectSchema), scheme.GetQuotedObjectName(_connection, statisticData.DataSourceObjectName));

            var insideSb = new StringBuilder();
            
            // An explicit column list takes priority: columns A and B give (A, B) after quoting.
            // DataSourceColumnName is used only when the list is null or empty. With neither, the
            // ON clause has no parentheses.
            if (columns != null && columns.Count > 0)
            {
                insideSb.Append("(");
                insideSb.Append(string.Join(", ", columns.Select(s => scheme.GetQuotedObjectName(_connection, s))));
                insideSb.Append(")");
            }

            if (insideSb.Length == 0 && !string.IsNullOrEmpty(statisticData.DataSourceColumnName))
                insideSb.AppendFormat("({0})", scheme.GetQuotedObjectName(_connection, statisticData.DataSourceColumnName));

            _sb.AppendLine(insideSb.ToString());

            _sb.AppendFormat("\tTYPE {0}\n", statisticData.Type);

            if (!string.IsNullOrEmpty(statisticData.Constraint))
                _sb.AppendFormat("\tCONSTRAINT '{0}'\n", statisticData.Constraint);

            // For Buckets, QError, QTheta, MemoryPercent and Memory, a value of zero means the
            // clause is left out.
            if (statisticData.Buckets != 0)
                _sb.AppendFormat("\tBUCKETS {0}\n", statisticData.Buckets);

            // QError uses invariant culture and a pattern with at least one and up to eleven
            // decimals, so 1.25 prints 1.25 and 3 prints 3.0. The other numeric clauses use the
            // current culture.
            if (statisticData.QError != 0)
                _sb.AppendFormat(CultureInfo.InvariantCulture, "\tQERROR {0:.0##########}\n", statisticData.QError);

            if (statisticData.QTheta != 0)
                _sb.AppendFormat("\tQTHETA {0}\n", statisticData.QTheta);

            if (statisticData.MemoryPercent != 0)
                _sb.AppendFormat("\tMEMORY PERCENT {0}\n", statisticData.MemoryPercent);

            if (statisticData.Memory != 0)
                _sb.AppendFormat("\tMEMORY {0}\n", statisticData.Memory);

            // PERSISTENT is always written, as ON or OFF.
            _sb.AppendFormat("\tPERSISTENT {0}\n", statisticData.IsPersistent ? "ON" : "OFF");

            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder CreateRemoteSource(string sourceName, string adapterName, Dictionary<string, string> connectionProperties, 
                                Dictionary<string, string> credentialProperties, bool isAlter, bool dropCredential)
        {
            // Returns without output when sourceName is empty or connectionProperties is null.
            // Later steps remove keys from the caller's connectionProperties dictionary, so
            // passing the same dictionary twice gives different output.
            if (string.IsNullOrEmpty(sourceName))
                return this;

            if (connectionProperties == null)
                return this;

            var scheme = (SAPHanaScheme)_scheme;
            
            var sourceNameQuoted = scheme.GetQuotedObjectName(_connection, sourceName);
            var adapterNameQuoted = scheme.GetQuotedObjectName(_connection, adapterName);

            if (isAlter)
                _sb.Append("ALTER ");
            else
                _sb.Append("CREATE ");

            _sb.AppendFormat("REMOTE SOURCE {0}", sourceNameQuoted);
            
            if (!string.IsNullOrEmpty(adapterName))
                _sb.AppendFormat( " ADAPTER {0}", adapterNameQuoted);

            _sb.AppendLine();

            // A configuration file entry becomes its own CONFIGURATION FILE line. It is removed
            // before the general CONFIGURATION string is built.
            if (connectionProperties.ContainsKey("adapter_config_file"))
            {
                _sb.AppendFormat("CONFIGURATION FILE '{0}'", connectionProperties["adapter_config_file"]);
                _sb.AppendLine();
                connectionProperties.Remove("adapter_config_file");
            }
            
            if (connectionProperties.Count > 0)
            {
                 _sb.Append("CONFIGURATION '");

                // adapterName must not be null whenever properties remain, because ToLower is
                // called on it. For hanaodbc the server and port keys are joined into one
                // ServerNode entry (server h and port p give ServerNode=h:p;) and then removed.
                if (adapterName.ToLower() == "hanaodbc")
                {
                    if (connectionProperties.ContainsKey("server"))
                        _sb.AppendFormat("ServerNode={0}", connectionProperties["server"]);
                    
                    if (connectionProperties.ContainsKey("port"))
                        _sb.AppendFormat(":{0};", connectionProperties["port"]);

                    connectionProperties.Remove("server");
                    connectionProperties.Remove("port");
                }
                
                // The remaining pairs are written as key=value; in the dictionary's enumeration
                // order. The exception is extraadapterproperties, whose value is added raw,
                // followed by a semicolon.
                foreach (var indProperty in connectionProperties)
                {
                    if (indProperty.Key == "extraadapterproperties")
                        _sb.AppendFormat("{0};", indProperty.Value);
                    else
                        _sb.AppendFormat("{0}={1};", indProperty.Key, indProperty.Value);
                }
                
                _sb.Append("'");
                _sb.AppendLine();
            }

            // Credential pairs go inside one single-quoted string, so single quotes in values are
            // doubled and null values become empty. dropCredential turns this clause off and
            // writes DROP CREDENTIAL TYPE 'PASSWORD' instead.
            if (credentialProperties != null && credentialProperties.Count > 0 && !dropCredential)
            {
                _sb.Append("WITH CREDENTIAL TYPE 'PASSWORD' USING '");

                foreach( var credProperty in credentialProperties)
                    _sb.AppendFormat("{0}={1};", credProperty.Key, (credProperty.Value ?? string.Empty).Replace("'", "''"));

                _sb.Append("'");
            }
            
            if (dropCredential)
                _sb.AppendLine("DROP CREDENTIAL TYPE 'PASSWORD'");
           
            if (Batch)
                _sb.Append(";");

            return this;
        }

        public SAPHanaSqlBuilder DropRemoteSource(string remoteSourceName)
        {
            // Quotes with GetQuotedObjectName like CreateRemoteSource and adds the Batch
            // semicolon.
            var scheme = (SAPHanaScheme)_scheme;

            _sb.AppendFormat("DROP REMOTE SOURCE {0}", scheme.GetQuotedObjectName(_connection, remoteSourceName));

            if (Batch)
                _sb.Append(";");

            return this;
        }
    }
}
