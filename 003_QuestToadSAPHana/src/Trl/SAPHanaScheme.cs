/*
 * Turns reference strings for a database connection into handler objects and supplies the
 * identifier quoting rules that handlers and callers use. The part-based ImplementTrl unquotes
 * each part and packs the parts into a reference string. It then passes that string to the
 * string-based ImplementTrl, which parses it and picks a handler by its type and by which parts
 * are present. Quote, Unquote, NeedsQuoteInSql and GetObjectName work together so that a name is
 * wrapped in double quotes only when it is reserved, contains lower-case letters, or is not a
 * plain identifier. The reserved-word list is static and is built lazily under a lock on first
 * use, while the two code-insight XML documents are loaded once per instance and then reused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Constraints;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using Quest.Toad.SAPHana.Trl.SAPHana.ForeignKey;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Index;
using Quest.Toad.SAPHana.Trl.SAPHana.Language;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource;
using Quest.Toad.SAPHana.Trl.SAPHana.Role;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Trl
{
    /// <summary>
    /// Scheme for SAP HANA connections: reference dispatch, quoting, name building and display
    /// names, all layered over the TrlScheme defaults.
    /// </summary>
    public sealed class SAPHanaScheme : TrlScheme
    {
        #region Static Fields

        /// <summary>
        /// Accepts identifiers that start with a letter, underscore, # or @ and continue with
        /// letters, digits, $, _, # or @; IgnoreCase lets the leading [a-z] match upper case too.
        /// The same instance also serves as the lock object for building reservedWords.
        /// </summary>
        private static readonly Regex notNeedQuotes =
            new Regex("^[a-z_#@][a-zA-Z0-9$_#@]*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Shared by every instance and filled only once, from the lexical patterns of whichever
        /// connection first reaches NeedsQuoteInSql; it is kept sorted case-insensitively so
        /// BinarySearch can be used on it.
        /// </summary>
        private static List<string> reservedWords;

        #endregion

        #region Fields

        /// <summary>
        /// Generic code-insight template cached by CodeInsight; it is either null together with
        /// hanaDoc or loaded together with it.
        /// </summary>
        private XmlDocument doc;
        private XmlDocument hanaDoc;

        #endregion

        #region Properties

        public override string SchemaLabel => Global.GetString("Schema");

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Each part is unquoted as an object name before it goes into the reference string, so a
        /// dbName of "Sales" in double quotes becomes Sales. When both owners are given, only
        /// dbOwner is stored, as the single Extra entry.
        /// </summary>
        public override ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
        {
            TrlParser parser = new TrlParser(conn.TypeTrl);

            parser.Type = type;
            parser.Schema = Unquote(conn, dbName, true);
            parser.DatabaseObject = Unquote(conn, objName, true);
            if (!string.IsNullOrEmpty(dbOwner))
            {
                parser.Extra = new[] { Unquote(conn, dbOwner, true) };
            }
            else if (!string.IsNullOrEmpty(objOwner))
            {
                parser.Extra = new[] { Unquote(conn, objOwner, true) };
            }

            // Formatting the parts and re-parsing them sends both overloads through the same
            // dispatch.
            return ImplementTrl(parser.ToString(), conn);
        }

        /// <summary>
        /// Non-HANA connections get a BaseTrl, and a string with no type yields a type list. The
        /// type is matched with case-sensitive Equals in a fixed order, and any type not listed
        /// falls through to a BaseTrl at the end.
        /// </summary>
        public override ITrl ImplementTrl(string trl, IConnection conn)
        {
            if (!(conn is SAPHanaConnection)) return new BaseTrl(trl, conn);
            SAPHanaTrlParser parser = new SAPHanaTrlParser(trl);

            if (parser.Type == null) return new TypeListTrl(trl, conn);

            if (parser.Type.Equals("SCHEMA"))
            {
                // A named schema gives a single-schema handler; without a schema name the result
                // is the schema list.
                if (parser.Schema != null) return new SchemaTrl(conn, parser.Schema, parser.Owner, parser.ExtraData<SchemaData>());

                return new SchemaListTrl(conn);
            }

            if (parser.Type.Equals("USER"))
            {
                // Users are not tied to a schema, so only the object name and the user extra data
                // are passed.
                if (parser.DatabaseObject != null) return new UserTrl(parser.DatabaseObject, parser.ExtraData<UserData>(), conn);
                return new UserListTrl(conn);
            }

            if (parser.Type.Equals("TABLE"))
            {
                if (parser.DatabaseObject != null)
                {
                    // Extra[2] acts as a sub-view marker: FULLDEPENDENCES gives a dependency
                    // handler built from the whole string, COLUMNS gives the column list, and any
                    // other value falls through to the plain TableTrl.
                    if (parser.Extra != null && parser.Extra.Length >= 3 && !string.IsNullOrEmpty(parser.Extra[2]))
                    {
                        if (parser.Extra[2].Equals("FULLDEPENDENCES"))
                        {
                            return new TableDependencyTrl(trl, conn);
                        }

                        if (parser.Extra[2].Equals("COLUMNS"))
                        {
                            return new ColumnListTrl(null, parser.Schema, parser.DatabaseObject, parser.Owner, parser.Type, conn);
                        }
                    }

                    return new TableTrl(parser.Schema, parser.DatabaseObject, parser.Owner, parser.ExtraData<TableData>(), conn);
                }

                // A missing or empty schema falls back to the connection's default schema, so
                // "TABLE" with no schema lists the tables of that schema.
                if (string.IsNullOrEmpty(parser.Schema))
                    return new TableListTrl(conn.DefaultSchema, conn);

                return new TableListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("INDEX"))
            {
                if (parser.DatabaseObject != null)
                {
                    // Extra is indexed here only when it is present, so an index reference with an
                    // object name may omit extra data.
                    if (parser.Extra != null && parser.Extra.Length >= 2)
                    {
                        bool columns = parser.Extra[1].Equals("COLUMNS");
                    }

                    // IndexTrl receives the parsed extra data whether or not Extra was present.
                    return new IndexTrl(parser.Schema, parser.DatabaseObject, parser.ExtraData<IndexData>(), conn);
                }

                if (string.IsNullOrEmpty(parser.Schema))
                    return new IndexListTrl(conn.DefaultSchema, conn);

                return new IndexListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("FOREIGNKEY"))
            {
                // Extra[2] is passed when a foreign key reference with an object name has at
                // least three extra entries; otherwise null is passed in its place.
                if (parser.DatabaseObject != null)
                    return new ForeignKeyTrl(parser.Schema, parser.DatabaseObject, parser.Owner, parser.Extra != null && parser.Extra.Length >= 3 ? parser.Extra[2] : null, null, conn);

                if (string.IsNullOrEmpty(parser.Schema))
                    return new ForeignKeyListTrl(conn.DefaultSchema, conn);

                return new ForeignKeyListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("TRIGGER"))
            {
                if (parser.DatabaseObject != null)
                {
                    // The dependency check here matches the TABLE branch and applies when Extra[2]
                    // is FULLDEPENDENCES.
                    if (parser.Extra != null && parser.Extra.Length >= 3 && !string.IsNullOrEmpty(parser.Extra[2]) && parser.Extra[2].ToString().Equals("FULLDEPENDENCES"))
                    {
                        return new TriggerDependencyTrl(trl, conn);
                    }
                    // A trigger reference with an object name but fewer than two extra entries
                    // yields null rather than a handler, so callers must cope with a null result.
                    if (parser.Extra == null || parser.Extra.Length < 2) return null;
                    // TriggerTrl is given the schema and the trigger extra data but not
                    // parser.DatabaseObject.
                    return new TriggerTrl(parser.Schema, parser.ExtraData<TriggerData>(), conn);
                }
                if (string.IsNullOrEmpty(parser.Schema))
                    return new TriggerListTrl(conn.DefaultSchema, conn);
                return new TriggerListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("VIEW"))
            {
                if (parser.DatabaseObject != null)
                {
                    if (parser.Extra != null && parser.Extra.Length >= 3 && !string.IsNullOrEmpty(parser.Extra[2]) && parser.Extra[2].Equals("FULLDEPENDENCES"))
                    {
                        return new ViewDependencyTrl(trl, conn);
                    }

                    // Extra data is passed only when Extra exists and either has fewer than two
                    // entries or has something other than COLUMNS at Extra[1]. For example, Extra
                    // of [a] or [a, b] passes it, while a null Extra or [a, COLUMNS] reaches the
                    // next line.
                    if (parser.Extra != null && (parser.Extra.Length < 2 || !parser.Extra[1].Equals("COLUMNS")))
                    {
                        return new ViewTrl(parser.Schema, parser.DatabaseObject, parser.Owner, parser.ExtraData<ViewData>(), conn);
                    }

                    return new ViewTrl(parser.Schema, parser.DatabaseObject, parser.Owner, null, conn);
                }

                // The view list, like the function, procedure, sequence, synonym and role lists,
                // receives parser.Schema as it is, with no default-schema fallback.
                return new ViewListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("FUNCTION"))
            {
                if (parser.DatabaseObject != null)
                    return new FunctionTrl(parser.Schema, parser.DatabaseObject, parser.Owner, parser.ExtraData<FunctionData>(), conn);

                return new FunctionListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("STOREDPROC"))
            {
                if (parser.DatabaseObject != null)
                {
                    if (parser.Extra != null && parser.Extra.Length >= 3 && !string.IsNullOrEmpty(parser.Extra[2]) && parser.Extra[2].Equals("FULLDEPENDENCES"))
                    {
                        return new ProcedureDependencyTrl(trl, conn);
                    }

                    return new ProcedureTrl(parser.Schema, parser.DatabaseObject, parser.Owner, parser.ExtraData<ProcedureData>(), conn);
                }

                return new ProcedureListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("SEQUENCE"))
            {
                if (parser.DatabaseObject != null)
                    return new SequenceTrl(parser.Schema, parser.ExtraData<SequenceData>(), conn);

                return new SequenceListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("SYNONYM"))
            {
                if (parser.DatabaseObject != null)
                    return new SynonymTrl(parser.Schema, parser.DatabaseObject, parser.ExtraData<SynonymData>(), conn);

                return new SynonymListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("ROLE"))
            {
                // The role extra data is passed as an object, together with the schema and owner.
                if (parser.DatabaseObject != null)
                    return new RoleTrl(parser.Schema, parser.DatabaseObject, parser.Owner, (object)parser.ExtraData<RoleData>(), conn);

                return new RoleListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("STATISTICS"))
            {
                if (parser.DatabaseObject != null)
                    return new StatisticTrl(parser.Schema, parser.DatabaseObject, parser.ExtraData<StatisticData>(), conn);

                if (string.IsNullOrEmpty(parser.Schema))
                    return new StatisticListTrl(conn.DefaultSchema, conn);

                return new StatisticListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("REMOTESOURCE"))
            {
                // Remote sources and analysis languages are not schema-scoped, so only the object
                // name and extra data are passed, and their lists take just the connection.
                if (parser.DatabaseObject != null)
                    return new RemoteSourceTrl(parser.DatabaseObject, parser.ExtraData<RemoteSourceData>(), conn);

                return new RemoteSourceListTrl(conn);
            }

            if (parser.Type.Equals("TABLETYPE"))
            {
                // Table types receive no extra data, only the schema and the object name.
                if (parser.DatabaseObject != null)
                    return new TableTypeTrl(parser.Schema, parser.DatabaseObject, conn);

                return new TableTypeListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("FULLTEXTINDEX"))
            {
                if (parser.DatabaseObject != null)
                    return new FTIndexTrl(parser.Schema, parser.DatabaseObject, parser.ExtraData<FTIndexData>(), conn);

                return new FTIndexListTrl(parser.Schema, conn);
            }

            if (parser.Type.Equals("ANALYSISLANGUAGE"))
            {
                if (parser.DatabaseObject != null)
                    return new AnalysisLanguageTrl(parser.DatabaseObject, parser.ExtraData<AnalysisLanguageData>(), conn);

                return new AnalysisLanguageListTrl(conn);
            }

            if (parser.Type.Equals("COLUMN"))
            {
                // A column reference with four or more extra entries carries its column name at
                // Extra[2] and its data type at Extra[3]; a missing Extra uses the plain handler.
                if (parser.Extra != null && parser.Extra.Length >= 4)
                    return new ColumnTrl(parser.Schema, parser.DatabaseObject, parser.Owner, parser.Extra[2], (object)new ColumnData { Datatype = parser.Extra[3] }, conn);

                // With a null Extra or fewer than four entries, the column name and column data
                // are both null.
                return new ColumnTrl(parser.Schema, parser.DatabaseObject, parser.Owner, null, null, conn);
            }

            if (parser.Type.Equals("CONSTRAINT"))
            {
                // A constraint handler is built whether or not an object name is present.
                return new ConstraintTrl(parser.Schema, parser.DatabaseObject, parser.Owner, conn);
            }

            return new BaseTrl(trl, conn);
        }

        public override bool DoesListContainSendableObjects(ITrl listTrl)
        {
            // Synonym lists are always treated as holding sendable objects, and other types defer
            // to the base rule; IsObjectAbleToBeSent below applies the same rule to single
            // objects.
            return listTrl.Parser.Type == "SYNONYM" || base.DoesListContainSendableObjects(listTrl);
        }

        public override bool IsObjectAbleToBeSent(ITrl trl)
        {
            return trl.Parser.Type == "SYNONYM" || base.IsObjectAbleToBeSent(trl);
        }

        /// <summary>
        /// Object names are unquoted first so that an already quoted name is not wrapped twice; for
        /// example, "A" in double quotes is unquoted to A and then wrapped again as "A". For
        /// literals, single quotes and backslashes are doubled, so O'Brien becomes 'O''Brien'.
        /// </summary>
        public override string Quote(IConnection conn, string name, bool objectName)
        {
            if (objectName)
            {
                string tempName = Unquote(conn, name, objectName);
                return "\"" + tempName + "\"";
            }

            return "'" + name.Replace("'", "''").Replace("\\", "\\\\") + "'";
        }

        /// <summary>
        /// A null or empty name is returned unchanged. Object names may be wrapped in [ ] or in
        /// double quotes, and doubled double quotes inside are collapsed. Literals in single or
        /// double quotes are unwrapped, and their doubled quotes and doubled backslashes are
        /// collapsed, so 'O''Brien' becomes O'Brien. Any other name is returned as given.
        /// </summary>
        public override string Unquote(IConnection conn, string name, bool objectName)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (objectName)
                {
                    if (name.StartsWith("[") && name.EndsWith("]"))
                        return name.Substring(1, name.Length - 2);
                    if (name.StartsWith("\"") && name.EndsWith("\""))
                        return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
                }
                else
                {
                    if (name.StartsWith("'") && name.EndsWith("'"))
                        return name.Substring(1, name.Length - 2).Replace("''", "'").Replace("\\\\", "\\");
                    if (name.StartsWith("\"") && name.EndsWith("\""))
                        return name.Substring(1, name.Length - 2).Replace("\"\"", "\"").Replace("\\\\", "\\");
                }
            }

            return name;
        }

        /// <summary>
        /// Joins the schema (only when the connection supports schemas), Extra[0] and the object
        /// name with dots, adding a dot only after something is already present. For example,
        /// schema S, Extra [T] and object C give S.T.C. A handler that reports it is not in a
        /// schema yields just the schema.
        /// </summary>
        public override string GetObjectNameUnquoted(ITrl trl)
        {
            StringBuilder builder = new StringBuilder();

            ITrlType trlType = trl as ITrlType;
            if (trlType == null || trlType.InSchema)
            {
                if (trl.Connection.Capabilities.HasSchema)
                {
                    builder.Append(trl.Parser.Schema);
                }

                if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
                {
                    if (builder.Length > 0)
                        builder.Append(".");
                    builder.Append(trl.Parser.Extra[0]);
                }

                if (trl.Parser.DatabaseObject != null)
                {
                    if (builder.Length > 0)
                        builder.Append(".");
                    builder.Append(trl.Parser.DatabaseObject);
                }
            }
            else
                builder.Append(trl.Parser.Schema);

            return builder.ToString();
        }

        /// <summary>
        /// Checks run in this order: empty gives false, [bracketed] gives false, reserved gives
        /// true, lower-case letters give true, a regex match gives false, and anything else gives
        /// true. For example, ORDERS gives false, Orders gives true, MY-TABLE gives true because of
        /// the hyphen, and 1ABC gives true because of the leading digit.
        /// </summary>
        public override bool NeedsQuoteInSql(IConnection conn, string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            if (name.StartsWith("[") && name.EndsWith("]")) return false;

            // The lock stops two threads from building the shared list at once; it covers only the
            // lazy fill, not the search below.
            lock (notNeedQuotes)
            {
                if (reservedWords == null)
                {
                    reservedWords = new List<string>();
                    // The list combines reserved-word, operator and function tokens from the
                    // connection's editor language, so function names are quoted too.
                    foreach (string word in EditorLanguages.GetLexicalPatterns(conn, "ReservedWordToken")) reservedWords.Add(word);
                    foreach (string word in EditorLanguages.GetLexicalPatterns(conn, "OperatorToken")) reservedWords.Add(word);
                    foreach (string word in EditorLanguages.GetLexicalPatterns(conn, "FunctionToken")) reservedWords.Add(word);
                    // The sort must use the same comparer as the BinarySearch below, or the search
                    // results would be meaningless.
                    reservedWords.Sort(StringComparer.InvariantCultureIgnoreCase);
                }
            }

            // If word is an reserved words then they always should be quoted. HANA is very 
            // wonky with the identifier and if it's not quoted then it will append upper
            // case to the statement, which may or may not match what is stored in the database.
            if (reservedWords.BinarySearch(name, StringComparer.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }

            // Check to see if name has any mixed-case letters in it.  If there are no
            // lower case letters, then quoting it will cause case sensitive comparisons.
            if (!name.Equals(name.ToUpper(), StringComparison.InvariantCulture))
            {
                // name is mixed case, always quote it;
                return true;
            }

            // Only names that are all upper case and not reserved reach this point, so the regex
            // decides purely on which characters are used.
            if (notNeedQuotes.IsMatch(name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses quotingSchema's rules, so another scheme can control the quoting. The result is
        /// empty when there is no schema and is just the schema for DATABASE or SCHEMA types;
        /// otherwise the object name follows a dot. For example, schema Sales and table ORDERS give
        /// Sales in double quotes, then .ORDERS.
        /// </summary>
        public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
        {
            ITrlParser parser = trl.Parser;

            StringBuilder objectName = new StringBuilder();

            if (parser.Schema == null) return string.Empty;

            objectName.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, parser.Schema) ? quotingSchema.Quote(trl.Connection, parser.Schema, true) : parser.Schema);

            if (parser.Type.Equals("DATABASE") || parser.Type.Equals("SCHEMA")) return objectName.ToString();

            if (parser.DatabaseObject != null)
            {
                if (objectName.Length > 0)
                {
                    objectName.Append(".");
                }
                // For a procedure handler the object name is appended exactly as stored, without
                // any quoting check.
                if (trl is ProcedureTrl)
                {
                    objectName.Append(parser.DatabaseObject);
                }
                else
                {
                    objectName.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, parser.DatabaseObject) ? quotingSchema.Quote(trl.Connection, parser.DatabaseObject, true) : parser.DatabaseObject);
                }
            }

            return objectName.ToString();
        }

        /// <summary>
        /// Quotes a single name only when NeedsQuoteInSql requires it, using this scheme's own
        /// rules.
        /// </summary>
        public string GetQuotedObjectName(IConnection connection, string name)
        {
            if (!NeedsQuoteInSql(connection, name))
                return name;
            return Quote(connection, name, true);
        }

        /// <summary>
        /// Maps object kinds to reference type strings. Database and Schema both map to "DATABASE",
        /// and any kind not listed gives null.
        /// </summary>
        public override string ResolveTrlName(IConnection conn, ToadObjectType type)
        {
            switch (type)
            {
                case ToadObjectType.Database:
                case ToadObjectType.Schema:
                    return "DATABASE";
                case ToadObjectType.Table:
                    return "TABLE";
                case ToadObjectType.View:
                    return "VIEW";
                case ToadObjectType.Index:
                    return "INDEX";
                case ToadObjectType.Function:
                    return "FUNCTION";
                case ToadObjectType.Procedure:
                    return "STOREDPROC";
                case ToadObjectType.Trigger:
                    return "TRIGGER";
                case ToadObjectType.User:
                    return "USER";
                case ToadObjectType.Host:
                    return "HOST";
                case ToadObjectType.Session:
                    return "SESSION";
                case ToadObjectType.Variable:
                    return "VARIABLE";
                case ToadObjectType.Status:
                    return "STATUS";
                case ToadObjectType.Role:
                    return "ROLE";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps a reference type to its localized label. DATABASE and SCHEMA share the Database
        /// label, and a null or unknown type is returned unchanged.
        /// </summary>
        public override string ResolveDisplayName(IConnection conn, string type)
        {
            if (type != null)
            {
                switch (type)
                {
                    case "DATABASE":
                    case "SCHEMA":
                        return Global.GetString("Database");
                    case "TABLE":
                        return Global.GetString("Table");
                    case "VIEW":
                        return Global.GetString("View");
                    case "INDEX":
                        return Global.GetString("Index");
                    case "SYNONYM":
                        return Global.GetString("Synonym");
                    case "FUNCTION":
                        return Global.GetString("Function");
                    case "STOREDPROC":
                        return Global.GetString("Procedure");
                    case "TRIGGER":
                        return Global.GetString("Trigger");
                    case "USER":
                        return Global.GetString("User");
                    case "HOST":
                        return Global.GetString("Host");
                    case "SESSION":
                        return Global.GetString("Session");
                    case "VARIABLE":
                        return Global.GetString("Variable");
                    case "STATUS":
                        return Global.GetString("Status");
                    case "ROLE":
                        return Global.GetString("Role");
                }
            }

            return type;
        }

        /// <summary>
        /// Both XML templates are loaded from the application directory on the first call and kept
        /// for later calls. If either load fails, both are reset to null and the exception is
        /// rethrown, so the next call tries again.
        /// </summary>
        public override LanguageDialect CodeInsight(IConnection conn)
        {
            if (doc == null || hanaDoc == null)
            {
                try
                {
                    doc = new XmlDocument();
                    doc.Load(Path.Combine(Global.ApplicationDirectory, "Templates\\Insight\\Default.xml"));
                    hanaDoc = new XmlDocument();
                    hanaDoc.Load(Path.Combine(Global.ApplicationDirectory, "Templates\\Insight\\Hana.xml"));
                }
                catch
                {
                    doc = null;
                    hanaDoc = null;
                    throw;
                }
            }

            // Each call returns a new dialect, but every dialect shares the same cached XML
            // documents.
            return new SAPHanaLanguageDialect(doc, hanaDoc);
        }

        #endregion
    }
}
