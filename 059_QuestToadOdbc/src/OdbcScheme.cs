/*
 * Turns TRL paths into TRL objects for ODBC connections and supplies the ODBC rules for quoting,
 * unquoting and qualifying names, and for the code-insight dialect. The parts-based ImplementTrl
 * unquotes each name and swaps in its exact-case spelling from the live listings. It then hands
 * the built path to the string overload, which fills in a missing owner through OwnerCheck and
 * picks a TRL class by type. GetObjectName uses NumSchemaArgs and NeedsQuoteInSql to build dotted
 * names. Native connections are borrowed with Db(ConnectionType.Trl) and released in finally
 * blocks, and the static Schemaless and reservedWords collections are shared by every connection.
 * HeterogeneousOdbcScheme prefixes the connection name and quotes identifiers with backticks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Quest.Toad;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Odbc.Trl.DataTypes;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Odbc.Scheme.IndexTab;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Odbc.Scheme.SchemaList;
using Quest.Toad.Odbc.Scheme.SynonymList;
using Quest.Toad.Odbc.Scheme.TableList;
using Quest.Toad.Odbc.Scheme.ViewList;
using Quest.Toad.Odbc.Scheme.ProjectionList;
using Quest.Toad.Odbc.Scheme.QueryList;
using Quest.Toad.Odbc.Scheme.OwnerList;
using Quest.Toad.QueryBuilder.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db.DAO;
using Quest.Toad.SchemaCompare;

namespace Quest.Toad.Odbc {
	  public class OdbcScheme : TrlScheme {

#region Servers that don't use schemas
        /// <summary>
        /// Keys are compared against OdbcDBType ignoring case in the current culture, and
        /// NumSchemaArgs returns 1 for any key. The values repeat the keys and are never read.
        /// </summary>
        private static readonly Dictionary<string, string> Schemaless = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
        #endregion


        /// <summary>
        /// Runs once before first use. Dictionary.Add throws on a duplicate key under this
        /// comparer, so adding a key that differs only in case would make type initialization fail.
        /// </summary>
        static OdbcScheme() {
            Schemaless.Add("XML", "XML");
            Schemaless.Add("TEXT", "TEXT");
            Schemaless.Add("EXCEL", "EXCEL");
            Schemaless.Add("PARADOX", "PARADOX");
            Schemaless.Add("FIREBIRD", "FIREBIRD");
            Schemaless.Add("SQLITE", "SQLITE");
        }


        public override ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
        {
            // Each name is unquoted and then replaced by its spelling in the live listing, so
            // later lookups match exactly. For example, "\"Sales\"" becomes Sales, and if the
            // listing holds SALES it becomes SALES.
            var dbNameUnquoted = Unquote(conn, dbName, true);

            if (conn.Capabilities.HasSchema)
            {
                foreach (ITrl trl in conn.SchemaTrl.GetTrls())
                {
		            if (String.Compare(trl.Name, dbNameUnquoted, /* ignorecase = */ true) == 0)
                    {
                        dbNameUnquoted = trl.Name;
			            break;
		            }
	            }
	        }
            // Type and Schema are set before the object lookup so that parser.Trl names the object
            // list of that type in that schema.
            var parser = new TrlParser(conn.TypeTrl) { Type = type, Schema = dbNameUnquoted };

		    if (!String.IsNullOrEmpty(objName)) 
            {
			    var objNameUnquoted = Unquote(conn, objName, true);
			    // Recurses into the string overload with the partial path to list the candidates,
			    // and keeps the first case-insensitive match. With no match the unquoted name is
			    // used as is.
			    foreach (ITrl trl in ImplementTrl(parser.Trl, conn).GetTrls()) {
				    if (String.Compare(trl.Name, objNameUnquoted, /* ignorecase = */ true) == 0) {
					    objNameUnquoted = trl.Name;
					    break;
				    }
			    }
			    parser.DatabaseObject = objNameUnquoted;
		    }

            // dbOwner takes precedence over objOwner, and only one of them goes into Extra. If
            // both are empty, OwnerCheck may supply an owner later.
            if (!String.IsNullOrEmpty(dbOwner))
            {
                parser.Extra = new[] { Unquote(conn, dbOwner, true) };
            }
            else
            if (!String.IsNullOrEmpty(objOwner)) {
                parser.Extra = new[] { Unquote(conn, objOwner, true) };
            }

            return ImplementTrl(parser.ToString(), conn);
        }


        /// <summary>
        /// Checks run in order and the first type that matches wins. Types matched nowhere go to
        /// the scheme definition, and failing that to a plain BaseTrl.
        /// </summary>
        public override ITrl ImplementTrl(string trl, IConnection conn) {
            if (!(conn is OdbcToadConnection))
                return new BaseTrl(trl, conn);

            var parser = new TrlParser(trl);
            // When Extra is null or its first entry is empty, this may fill in a default owner
            // before the path is serialized again.
            parser.Extra = OwnerCheck(parser.Extra, conn, parser.Schema);

            // do not just use the original TRL, but the normalized version.
            trl = parser.ToString();

            var sd = ((OdbcToadConnection)conn).SchemeDefinition;

            // A path with no type is the connection root, so the scheme definition builds its type
            // list.
            if (parser.Type == null)
            {
                return sd.CreateTypeTrl(conn);
            }
            # region DataTypes
            // Only DATATYPES and COLUMNDATA ignore case. The checks below use case-sensitive
            // Equals, so "table" falls through to the generic lookup.
            if (parser.Type.Equals("DATATYPES", StringComparison.InvariantCultureIgnoreCase))
            {
                return new DataTypeListTrl(trl, conn);
            }
            if (parser.Type.Equals("COLUMNDATA", StringComparison.InvariantCultureIgnoreCase))
            {
                return new BaseTrl(trl, conn);
            }
            #endregion
            # region Database
            if (parser.Type.Equals("DATABASE"))
            {
                if (parser.Schema != null)
                {
                    return new SchemaTrl(trl, null, conn);
                }
                return new SchemaListTrl(trl, conn);
            }
            #endregion
            # region Table [Select]
            if (parser.Type.Equals("TABLE"))
            {
                if (parser.DatabaseObject == null)
                {
                    return new TableListTrl(trl, conn);
                }
                // With three or more Extra entries, Extra[2] is passed as both the third and the
                // fourth argument. With exactly two, a ColumnTrl is built only if Extra[1] is
                // non-empty; otherwise control falls through to the table.
                if (parser.Extra != null && parser.Extra.Length >= 2) // When Table Trl is calling Column List
                {
                    if (parser.Extra.Length >= 3)
                    {
                        return new ColumnTrl(trl, parser.Extra[1], parser.Extra[2], parser.Extra[2], string.Empty, false, false, 0, 0, 0, null, null, conn);
                    }
                    else if(parser.Extra.Length >= 2 && !string.IsNullOrEmpty(parser.Extra[1]))
                    {
                        return new ColumnTrl(trl, parser.Extra[1], string.Empty, string.Empty, string.Empty, false, false, 0, 0, 0, null, null, conn);
                    }
                }
                //To Support PostgreSql no-schema option(default 'public')
                OdbcToadConnection odbcConn = (OdbcToadConnection)conn;
                // Only an empty schema is forced to "public". parser.Trl is passed instead of trl
                // so the TableTrl carries the explicit schema.
                if (odbcConn.IsPostgreSql || odbcConn.IsRedShift)
                {
                    if (string.IsNullOrEmpty(parser.Schema))
                    {
                        parser.Schema = "public";
                        return new TableTrl(parser.Trl, (string)null, (string)null, conn);
                    }
                }
                return new TableTrl(trl, (string)null, (string)null, conn);
            }
            #endregion
            # region Synonym
            if (parser.Type.Equals("SYNONYM"))
            {
                if (parser.DatabaseObject == null)
                {
                    return new SynonymListTrl(trl, conn);
                }
                return new SynonymTrl(trl, null, null, conn);
            }
            #endregion
            # region Column
            if (parser.Type.Equals("COLUMN"))
            {
                // Unlike the TABLE branch, two entries with an empty Extra[1] still give a
                // ColumnTrl. With a null Extra or one entry, the name argument is null.
                if (parser.Extra != null)
                {
                    if (parser.Extra.Length >= 3)
                    {
                        return new ColumnTrl(trl, parser.Extra[1], parser.Extra[2], parser.Extra[2], string.Empty, false, false, 0, 0, 0, null, null, conn);
                    }
                    else if (parser.Extra.Length >= 2)
                    {
                        return new ColumnTrl(trl, parser.Extra[1], string.Empty, string.Empty, string.Empty, false, false, 0, 0, 0, null, null, conn); //When Explain Tree opened from Query
                    }
                }
                return new ColumnTrl(trl, null, string.Empty, string.Empty, string.Empty, false, false, 0, 0, 0, null, null, conn);
            }
            #endregion
            # region View [Select]
            if (parser.Type.Equals("VIEW"))
            {
                if (parser.DatabaseObject == null)
                {
                    return new ViewListTrl(trl, conn);
                }
                // Both inner branches build the same ColumnTrl from Extra[1]; Extra[2] is only
                // tested, never passed.
                if (parser.Extra != null && parser.Extra.Length >= 2 && !string.IsNullOrEmpty(parser.Extra[1]))
                {
                    if (parser.Extra.Length >= 3 && !string.IsNullOrEmpty(parser.Extra[2]))
                    {
                        return new ColumnTrl(trl, parser.Extra[1], string.Empty, string.Empty, string.Empty, false, false, 0, 0, 0, null, null, conn);
                        
                    }
                    else
                    {
                        return new ColumnTrl(trl, parser.Extra[1], string.Empty, string.Empty, string.Empty, false, false, 0, 0, 0, null, null, conn);
                    }
                }
                return new ViewTrl(trl, null, null, conn);
            }
            #endregion
            # region Query
            if (parser.Type.Equals("QUERY")) {
                if (parser.DatabaseObject == null)
				    return new QueryListTrl(trl, conn);
	            return new QueryTrl(trl, null, QueryTrl.QueryTypeEnum.View, conn);
            }
            #endregion
            # region Package or Stored Procedures
            // On Netezza, STOREDPROC skips this branch and reaches the generic definition lookup.
            // PROCEDURE is handled here on every connection.
            if ((parser.Type.Equals("STOREDPROC") && !((OdbcToadConnection)conn).IsNetezza) || parser.Type.Equals("PROCEDURE")) 
            {
                if (parser.DatabaseObject != null)
                {
                    return new ProcedureTrl(trl, (string)null, (string)null, conn);
                }
                return new ProcedureListTrl(trl, conn);
            }
            #endregion

            # region Netezza
            if (parser.Type.Equals("PROJECTION"))
            {
                if (parser.DatabaseObject != null)
                {
                    // Reads Extra[0], so a PROJECTION path naming an object needs at least one
                    // Extra entry.
                    return new ProjectionTrl(trl, parser.DatabaseObject, parser.Extra[0], conn);
                }
                return new ProjectionListTrl(trl, conn);
            }
            #endregion

            # region INDEXTAB
            if (parser.Type.Equals("INDEXTAB")) 
            {
                // With one Extra entry (the owner), this returns the table's index list through
                // TableTrl. With two or more, it returns the index named by Extra[1]. A null Extra
                // gives null.
                if (parser.Extra != null && parser.Extra.Length <= 1)
                {
                    //Return the list of Indexes
                    return new TableTrl(trl, parser.DatabaseObject, parser.Extra[0], conn);
                }
                else if (parser.Extra != null && parser.Extra.Length >= 2)
                {
                    //Return the Individual Index
                    return new IndexTrl(false, trl, parser.Extra[1], conn);
                }
                return null;
            }
            #endregion
            # region USER
            if (parser.Type.Equals("USER")) {
                if (parser.DatabaseObject != null)
                {
                    return new OwnerTrl(trl, conn);
                }
                return new OwnerListTrl(trl, conn);
            }
            #endregion

            /// GENERIC imlementation

            TypeTrlDefinition def;
            // Any exception from GetType counts as an unknown type, which leads to BaseTrl.
            try {

                def = sd.GetType(parser.Type);
            } catch {
                def = null;
            }
            if (def != null) {
                // Types that live in a schema are built only when Extra holds at most the owner.
                // Types outside a schema need an object name.
                if (def.InSchema) {
                    if (parser.Extra == null || parser.Extra.Length <= 1) {
                        return def.BaseTrlImplementation.CreateTrl(conn, trl, def);
                    }
                }
                else 
                if (parser.DatabaseObject != null) {
                    return def.BaseTrlImplementation.CreateTrl(conn, trl, def);
                }
            }
            return new BaseTrl(trl, conn);
        }

        public override bool DoesListContainSendableObjects(ITrl listTrl) {
            // QUERY and SYNONYM lists always count as sendable, compared case-sensitively;
            // anything else is left to the base scheme.
            return (listTrl.Parser.Type == "QUERY") || (listTrl.Parser.Type == "SYNONYM") || base.DoesListContainSendableObjects(listTrl);
		}

        public override bool IsObjectAbleToBeSent(ITrl trl) {
            return (trl.Parser.Type == "QUERY") || (trl.Parser.Type == "SYNONYM") || base.IsObjectAbleToBeSent(trl);
		}

        /// <summary>
        /// Fills the owner slot in Extra and returns it. On Netezza the owner is the server's
        /// default owner for the schema when one exists; otherwise it is
        /// DataSourceInformation.UserName. The owner is filled only when the native connection
        /// reports HasOwner. A non-null array is changed in place, for example {"", "C1"} becomes
        /// {"u1", "C1"}. The native connection is released on every path.
        /// </summary>
        private string[] OwnerCheck(string[] extra, IConnection connection, string schema) {
            var conn = (NativeOdbcConnection)connection.Db(ConnectionType.Trl);
            try
            {
                var HasOwner = false;
                var defaultOwner = String.Empty;
                // User not defined on IBM Netezza Databases.
                if (conn.IsNetezza)
                {
                    // Locks the native connection so no other caller runs GetDefaultOwner on it at
                    // the same time.
                    lock (conn)
                    {
                        defaultOwner = conn.GetDefaultOwner(schema);
                        HasOwner = String.IsNullOrEmpty(defaultOwner) ? false : true;
                    }
                }
                // With no Extra, the result is a new one-element array that holds only the owner.
                if (conn.HasOwner && extra == null)
                    return new string[] { HasOwner ? defaultOwner : conn.DataSourceInformation.UserName };
                if (conn.HasOwner && extra != null && String.IsNullOrEmpty(extra[0])) 
                {
                    extra[0] = HasOwner ? defaultOwner : conn.DataSourceInformation.UserName;
                    return extra;
                }
                return extra;
            }
            finally {
                connection.Release(conn);
            }
        }


        public override string SchemaLabel {
		    get {
			    // The localized "Database" text is used as the label for the schema level on ODBC.
			    return Global.GetString("Database");
		    }
	    }

        /// <summary>
        /// For identifiers, wraps the name in the driver's quote character, or a double quote if
        /// the driver reports none. Connections that are not ODBC get a backtick. Inner quote
        /// characters are not escaped. For values, see below.
        /// </summary>
        public override string Quote(IConnection conn, string name, bool objectName) {
		    if (objectName) {
                string quoteChar;
                if (conn is OdbcToadConnection) {
                    var cconn = (NativeOdbcConnection)conn.Db(ConnectionType.Trl);
                    try {
                    quoteChar = cconn.SupportedSQLInformation.IdentifierQuoteChar;
                    if (string.IsNullOrEmpty(quoteChar))
                        quoteChar = "\"";
                    }
                    finally {
                        conn.Release(cconn);
                    }
                }
                else
                    quoteChar = "`";
				return new StringBuilder().Append(quoteChar).Append(name).Append(quoteChar).ToString().Trim();
			}
			// Unquoting first means an already quoted value comes back unchanged: 'a''b' becomes
			// a'b and then 'a''b' again. This branch casts to OdbcToadConnection, so it needs an
			// ODBC connection.
			name = Unquote(conn, name, objectName);
			//ODBC format for date value is '{d'YYYY-MM-DD'}' - we need to use this format for all data sources
			//some data sources support other formats - let's leave them as is
            var db = (OdbcToadConnection)conn;
            string dbType = db.OdbcDBType;
			if (dbType == "EXCEL" || dbType == "ACCESS") {
				DateTime dt;
				// On Excel and Access, any text that parses as a date becomes #yyyy-MM-dd
				// HH.mm.ss#. Any other value is single-quoted with inner quotes doubled, so it's
				// becomes 'it''s'.
				if (DateTime.TryParse(name, out dt))
					return "#" + dt.ToString("yyyy-MM-dd HH.mm.ss") + "#";
			}
			return "'" + name.Replace("'", "''") + "'";
		}

        public override string Unquote(IConnection conn, string name, bool objectName) {
            if (objectName) {
                //Object names in OPENQUERY(<linked_server>)cannot be both quoted and unquoted...
                var quoteChar = "\"";
                // Strips a matching pair of ", ' or ` in that order. TrimStart and TrimEnd remove
                // every repeated quote at each end, so ""x"" becomes x, and doubled quotes inside
                // the name are left as they are.
                if (name.StartsWith(quoteChar) && name.EndsWith(quoteChar)) {
                    return name.TrimStart(quoteChar[0]).TrimEnd(quoteChar[0]);
                }

                quoteChar = "'";
                if (name.StartsWith(quoteChar) && name.EndsWith(quoteChar))
				    return name.TrimStart(quoteChar[0]).TrimEnd(quoteChar[0]);

                quoteChar = "`";
                if (name.StartsWith(quoteChar) && name.EndsWith(quoteChar))
				    return name.TrimStart(quoteChar[0]).TrimEnd(quoteChar[0]);
                return name;
            }
		    
		    //Dates
		    //ODBC format for date value is '{d'YYYY-MM-DD'}' - we need to use this format for all data sources
            var db = (OdbcToadConnection)conn;
            string dbType = db.OdbcDBType;
			// some data sources support other formats - let's leave them as is
			if (dbType == "EXCEL" || dbType == "ACCESS") {
				DateTime dt;
				// Strips the # pair only when the whole text parses as a date and is wrapped in #.
				if (DateTime.TryParse(name, out dt))
					if (name.Length > 1 && name.StartsWith("#") && name.EndsWith("#"))
						return name.Substring(1, name.Length - 2);
			}
			// Strips single quotes from a value and undoes doubling: 'a''b' becomes a'b, and a
			// doubled backslash becomes one backslash.
			if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'"))
				return name.Substring(1, name.Length - 2).Replace("''","'").Replace("\\\\","\\");
		    return name;
 	    }
 	
	    public override string ResolveDisplayName(IConnection conn, string type) {
		    // Unlike the generic path in ImplementTrl, exceptions from GetType are not caught
		    // here. A list definition supplies its ObjectDescription instead of Description.
		    var def = ((OdbcToadConnection)conn).SchemeDefinition.GetType(type);
		    if (def == null)
			    return null;

		    var objdef = def as ObjectListDefinition;
		    if (objdef != null)
			    return objdef.ObjectDescription;
		    return def.Description;
	    }
	
	    public override string ResolveTrlName(IConnection conn, ToadObjectType type) {
		    // The upper-cased enum name is matched exactly against type ids in definition order.
		    // On Access, a VIEW request returns the first QUERY id, even if a VIEW id comes later
		    // in the list. Null means there is no match.
		    string typeName = Enum.GetName(typeof(ToadObjectType), type).ToUpper();
		    var sd = ((OdbcToadConnection)conn).SchemeDefinition;
		
		    foreach (TypeTrlDefinition c in sd.Types) {
			    if (c.Id == typeName) 
				    return c.Id;
                //ODBC ADO.NET providers for ACCESS exposes VIEWs as QUERIEs
                if (((OdbcToadConnection)conn).OdbcDBType.Equals("ACCESS", StringComparison.InvariantCultureIgnoreCase) && typeName.Equals("VIEW", StringComparison.InvariantCultureIgnoreCase) && c.Id.Equals("QUERY", StringComparison.InvariantCultureIgnoreCase))
                    return c.Id;
            }
		    return null;
	    }

	    /// <summary>
	    /// Static and built only once, from the first connection that asks. Keywords reported by
	    /// later connections are never added.
	    /// </summary>
	    private static List<string> reservedWords;


        public override bool NeedsQuoteInSql(IConnection conn, string name) {
            if (String.IsNullOrEmpty(name)) 
                return false;

            var quoteIden = "\"";
            string keywords = null; // LexCfg ReservedWord Token values

            var db = conn as OdbcToadConnection;
            if (db != null) {
                var cconn = (NativeOdbcConnection) conn.Db(ConnectionType.Trl);
                try {
                    quoteIden = cconn.SupportedSQLInformation.IdentifierQuoteChar;
                    keywords = cconn.SupportedSQLInformation.Keywords;
                }
                finally {
                    conn.Release(cconn);
                }
                // A blank quote character leaves nothing to quote with, so quoting is never
                // requested.
                if (string.IsNullOrEmpty(quoteIden.Trim()))
                    return false;
            }

            if (reservedWords == null) {
                reservedWords = new List<string>();

                foreach (var word in EditorLanguages.GetLexicalPatterns(conn, "ReservedWordToken")) {
                    reservedWords.Add(word);
                }
                // Adding keyword or words together with LexCfg TOKENS
                if (!string.IsNullOrEmpty(keywords)) {
                    var words = keywords.Split(',');
                    foreach (var word in words) {
                        reservedWords.Add(word);
                    }
                }
                // The list is sorted with the same comparer BinarySearch uses below; the search
                // needs this. Comma-split keywords are not trimmed, so entries with spaces around
                // them do not match.
                reservedWords.Sort(StringComparer.InvariantCultureIgnoreCase);
            }

            // Reserved words need quoting only on ODBC connections. The one exception is "public"
            // on PostgreSQL or Redshift.
            if (reservedWords.BinarySearch(name, StringComparer.InvariantCultureIgnoreCase) >= 0 && db != null) {
                if (!db.IsPostgreSql && !db.IsRedShift || !string.Equals(name, "public", StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }

            // A name already wrapped in the quote character needs no further quoting.
            if (name[0] == quoteIden[0] && name[name.Length-1] == quoteIden[0])
                return false;

            // allLower starts true as a pending check on the first character: that character must
            // be a letter, and its case sets allUpper. An underscore clears the flag, so "_Abc"
            // skips the check and never sets allUpper. A leading digit, as in "1abc", returns
            // true.
            var allLower = true;
            var allUpper = false;
            foreach (var nameChar in name) {
                if (nameChar == '_') {
                    allLower = false;
                    continue;
                }

                if (!Char.IsLetterOrDigit(nameChar)) 
                    return true;

                if (allLower) {
                    if (!Char.IsLetter(nameChar))
                        return true;
                    allUpper = Char.IsUpper(nameChar);
                    allLower = false;
                }

                // && binds tighter than ||. On Oracle, a name that starts lowercase and later has
                // an uppercase letter is quoted ("myTable" at T). On PostgreSQL or Redshift, a
                // name whose first letter is uppercase is quoted ("Name").
                if (allUpper != Char.IsUpper(nameChar) && db != null && db.OdbcDBType.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0 && !allUpper ||
                    db != null && (db.IsPostgreSql || db.IsRedShift) && allUpper) 
                    return true;

                // On Netezza, any character that is not uppercase forces quoting, digits included,
                // so "ABC1" returns true.
                if (db != null && db.OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0 && !Char.IsUpper(nameChar))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds schema[.owner].object, quoting each part as quotingSchema decides. When
        /// NumSchemaArgs gives 1, or the connection is not ODBC, only the object is emitted. For
        /// example, 3 arguments with schema db1, Extra {"dbo"} and object T give db1.dbo.T.
        /// </summary>
        public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
        {
		    var parsedTrl = new TrlParser(trl);
            var sb = new StringBuilder();

            var conn = trl.Connection as OdbcToadConnection;
            if (conn != null) {
		        var nativeConn = (NativeOdbcConnection)conn.Db(ConnectionType.Trl);
                try {
                int numArgs = NumSchemaArgs(conn, parsedTrl.Schema, parsedTrl.Extra);
                if (numArgs > 1) {
                    var schema = parsedTrl.Schema;
                    if (parsedTrl.Extra != null && !string.IsNullOrEmpty(parsedTrl.Extra[0])) {
                        if (nativeConn.IsInformix)
                            schema = parsedTrl.Extra[0];
                    }
                    // Force a schema like public
                    if (nativeConn.IsPostgreSQL && string.IsNullOrEmpty(schema))
                        schema = "public";
                    if (quotingSchema.NeedsQuoteInSql(conn, schema))
                        sb.Append(quotingSchema.Quote(conn, schema, true));
                    else
                        sb.Append(schema);
                    // The owner is added only when three arguments apply and it differs from the
                    // schema in a case-sensitive compare. A dot follows only if an object name
                    // comes next.
                    if (numArgs > 2 && parsedTrl.Extra != null && parsedTrl.Extra[0] != parsedTrl.Schema) {
                        sb.Append(".");
                        if (quotingSchema.NeedsQuoteInSql(conn, parsedTrl.Extra[0]))
                            sb.Append(quotingSchema.Quote(conn, parsedTrl.Extra[0], true));
                        else
                            sb.Append(parsedTrl.Extra[0]);
                    }
                    if (!string.IsNullOrEmpty(parsedTrl.DatabaseObject))
                        sb.Append(".");
                }
                }
                finally {
                    conn.Release(nativeConn);
                }
            }


            if (!string.IsNullOrEmpty(parsedTrl.DatabaseObject)) {
                if (quotingSchema.NeedsQuoteInSql(conn, parsedTrl.DatabaseObject))
                    sb.Append(quotingSchema.Quote(conn, parsedTrl.DatabaseObject, true));
                else
                    sb.Append(parsedTrl.DatabaseObject);
            }
            return sb.ToString();
        }
		
        /// <summary>
        /// True when the server description starts with "PostgreSQL", or when the query builder
        /// reports ODBC row-limit support.
        /// </summary>
        public static bool SupportsLimit(IConnection connection) {
            if (connection.ServerDescription.StartsWith("PostgreSQL"))
                return true;

            if (QueryBuilderUtils.IsOdbcSupportRowLimit(connection))
                return true;

            return false;
        }

#region NumSchemaArgs
        /// <summary>
        /// Determines how many schema args a trl generator should be using on this connection.
        /// 1 = Objects listed are instance wide (ex: Oracle)
        /// 2 = Objects listed are catalog level (ex: Some SQL Servers)
        /// 3 = Objects are listed with schema then catalog level (ex: DB2, DB2 UniVerse)
        /// </summary>
        /// <param name="conn">OdbcToadConnection to determine number of schema args needed</param>
        /// <param name="schema">the current schema</param>
        /// <param name="extra">the extra items from the TRL</param>
        /// <returns>The number of Schema Args</returns>
        public static int NumSchemaArgs(OdbcToadConnection conn, string schema, string[] extra = null) {
            // Server-type checks return 1 before Extra is looked at, so an owner in Extra never
            // raises those servers to 3. A schema of "<None>" also gives 1.
            var c = (NativeOdbcConnection)conn.Db(ConnectionType.Trl);
            try {
                // Hack since these do not support schemas but they support catalogs and we want to use only catalogs for these servers
                if (c.IsUniVerse || c.IsInformix || c.IsSSPS)
                    return 1;

                if (c.IsJetEngineConnection || c.IsVisualFoxPro || c.DBMSInformation.DBMSName.IndexOf("Firebird", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return 1;

                if (schema != null && schema.Equals("<None>", StringComparison.InvariantCultureIgnoreCase))
                    return 1;

                //Hack: Because some driver report false positive
                if (Schemaless.ContainsKey(conn.OdbcDBType))
                    return 1;

                // An owner present in Extra, or catalog support combined with a reported schema
                // term, gives 3. Anything else gives 2.
                if (extra != null && extra.Length > 0 && !string.IsNullOrEmpty(extra[0]))
                    return 3;
            
                if (c.HasCatalogSupport && !string.IsNullOrEmpty(c.DataSourceInformation.SchemaTerm)) 
                    return 3;

                return 2;
            }
            finally {
                conn.Release(c);
            }
        }
#endregion

        public override LanguageDialect CodeInsight(IConnection conn) {
            // Loads Default.xml once per connection and caches it in a separate field for
            // heterogeneous and plain dialects; both read the same file. If the load throws,
            // nothing is cached and the next call tries again.
            if (conn.Capabilities.Heterogeneous) {
                var doc = ((OdbcToadConnection)conn).docHeterogeneous;
                if (doc == null) {
                    doc = new XmlDocument();
                    doc.Load(Path.Combine(Global.ApplicationDirectory,
                                          @"Templates\Insight\Default.xml"));
                    ((OdbcToadConnection) conn).docHeterogeneous = doc;
                }
                return new HeterogeneousOdbcLanguageDialect(doc);
            }
            else {
                var doc = ((OdbcToadConnection)conn).doc;
                if (doc == null) {
                    doc = new XmlDocument();
                    doc.Load(Path.Combine(Global.ApplicationDirectory,
                                          @"Templates\Insight\Default.xml"));
                    ((OdbcToadConnection) conn).doc = doc;
                }
                return new OdbcLanguageDialect(doc);
            }
        }
    } //OdbcScheme

    /// <summary>
    /// Scheme for heterogeneous ODBC connections
    /// </summary>
    public class HeterogeneousOdbcScheme : OdbcScheme {
        

        public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema) {
            // Prefixes the connection's configured name, quoted if needed. It then delegates the
            // rest to the scheme that owns the TRL, found by SchemeHandler, so the result looks
            // like name.schema.object.
            var dbName = trl.Connection.ConnectOptions.Name;
            var sb = new StringBuilder();
            if (quotingSchema.NeedsQuoteInSql(trl.Connection, dbName))
                sb.Append(quotingSchema.Quote(trl.Connection, dbName, true));
            else
                sb.Append(dbName);

            sb.Append(".");
            var scheme = SchemeHandler(TrlParser.GetScheme(trl));
            sb.Append(scheme.GetObjectName(trl, quotingSchema));
            return sb.ToString();
        }


        public override string Quote(IConnection conn, string name, bool objectName) {
            // Backticks are used for every identifier and inner backticks are doubled, so a`b
            // becomes `a``b`. The name is not unquoted first, so an already quoted name is wrapped
            // again.
            if(objectName) {
                string esc = "`";
                string esc2 = "``";
	
                string baseQuote = esc+name.Replace(esc, esc2)+esc;
                return baseQuote;
            }
            return base.Quote(conn, name, objectName);
        }


        public override bool IsHeterogeneous {
            get {
                // Always true for this class, unlike the base ODBC scheme.
                return true;
            }
        }
    }
}
