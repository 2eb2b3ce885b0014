/*
 * Maps Oracle object-type names and TRL strings to concrete TRL objects, and supplies Oracle rules
 * for quoting, unquoting and formatting identifiers and SQL text. The type/name overload of
 * ImplementTrl turns user-facing type aliases and raw names into a TRL string, then hands it to
 * the string overload, which parses it and picks a TRL class from the type and the parts that are
 * filled in. GetObjectName, Quote and NeedsQuoteInSql work together to build schema-qualified
 * names, sharing a reserved-word list loaded on first use. CodeInsight loads the insight template
 * once per scheme instance and passes it to each new OracleLanguageDialect.
 */
using Quest.Toad.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Trl.Procedures;
using System.IO;

namespace Quest.Toad.Oracle
{
    /// <summary>
    /// OracleScheme handles knowledge concerning TRLs residing in the ToadOracle assembly
    /// </summary>
    public sealed class OracleScheme : TrlScheme
    {
        #region overridden implementation methods

        /// <summary>
        /// Implement TRL with input parameters
        /// </summary>
        /// <param name="type">TRL type</param>
        /// <param name="dbName">database name</param>
        /// <param name="objName">database object name</param>
        /// <param name="dbOwner">object owner where we should look for</param>
        /// <param name="objOwner">database object owner</param>
        /// <param name="conn">connection info</param>
        /// <returns>TRL interface</returns>
        override public ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
        {
            // The parser starts from the connection's TRL prefix; type, schema and object are
            // filled in below, and parser.Trl is read only after all three are set.
            TrlParser parser = new TrlParser(conn.TypeTrl);

            // Each case accepts a display-style spelling and the scheme constant, and stores only
            // the constant, so the later dispatch sees one spelling per type. Both "Type" and
            // "TYPE" map to ColumunAndColumnTypes; unlisted types pass through unchanged.
            switch (type)
            {
                case "Package":
                case Type.Package:
                    parser.Type = Type.Package;
                    break;
                case "Function":
                case Type.Function:
                    parser.Type = Type.Function;
                    break;
                case "Trigger":
                case Type.Trigger:
                    parser.Type = Type.Trigger;
                    break;
                case "Type":
                case "TYPE":
                    parser.Type = Type.ColumunAndColumnTypes;
                    break;
                case "Table":
                case Type.Table:
                    parser.Type = Type.Table;
                    break;
                case "View":
                case Type.View:
                    parser.Type = Type.View;
                    break;
                case "Public Synonym":
                case Type.PublicSynonym:
                    parser.Type = Type.PublicSynonym;
                    break;
                case "Synonym":
                case Type.Synonim:
                    parser.Type = Type.Synonim;
                    break;
                case "Schema":
                case Type.Schema:
                    parser.Type = Type.Schema;
                    break;
                default:
                    parser.Type = type;
                    break;
            }

            // Unquote strips surrounding double quotes, so a quoted name comes back two characters
            // shorter; the length checks below use this to tell quoted from unquoted input.
            string schemaName = Unquote(conn, dbName, true);
            string objectName = Unquote(conn, objName, true);
            // Unquoted names are upper-cased and quoted ones keep their case: Emp stays 3 long and
            // becomes EMP, while "Emp" (5 long) unquotes to Emp (3 long) and is kept as Emp. A
            // null result skips this step.
            if (schemaName != null && schemaName.Length == dbName.Length)
                schemaName = dbName.ToUpper();

            if (objectName != null && objectName.Length == objName.Length)
                objectName = objName.ToUpper();

            parser.Schema = schemaName;  // database name (user name in Oracle)
            parser.DatabaseObject = objectName;  // database object name (user can use double quotes or not)
            // Re-enters through the string overload so that both entry points share one dispatch
            // path.
            return ImplementTrl(parser.Trl, conn);
        }


        /// <summary>
        /// Implement specific TRL interface, trl contains all necessary information
        /// </summary>
        /// <param name="trl">TRL</param>
        /// <param name="conn">connection info</param>
        /// <returns>TRL interface</returns>
        override public ITrl ImplementTrl(string trl, IConnection conn)
        {
            // Every branch below returns; a type no case matches ends at the BaseTrl fallback
            // after the switch.
            TrlParser p = new TrlParser(trl);
            switch (p.Type)
            {
                    #region Table, Table Column TRL implementation

                // A non-null DatabaseObject means a single table; a null one means the table list
                // for the schema.
                case Type.Table:
                    if (p.DatabaseObject != null)
                    {
                        // drop down node? table columns or indexes?
                        if (p.Extra != null && p.Extra.Length > 0)
                        {
                            // Only a Column extra selects a column TRL; any other extra value
                            // falls through to a plain TableTrl.
                            switch (p.Extra[0])
                            {
                                case TrlScheme.Type.Column:

                                    // With a column name present (two or more extras) a ColumnTrl
                                    // is built, and the third extra, when present, is passed as
                                    // its type suffix; with only the Column marker, the column
                                    // view control builds the TRL for the whole column set.
                                    if (p.Extra.Length > 1)
                                    {
                                        if (p.Extra.Length >= 3)  //column type subfix
                                            return new Trl.ColumnTrl(trl, null, p.Extra[2], false, conn);
                                        else
                                            return new Trl.ColumnTrl(trl, null, null, false, conn);
                                    }

                                    return Dov.ColumnViewControl.CreateTrl(trl, conn, null);

                            }
                        }

                        return new Trl.Tables.TableTrl(trl, conn, string.Empty);
                    }
                    return new Trl.Tables.TableListTrl(trl, conn);

                #endregion


                #region View, Index TRL implementation


                // Views use the same column rules as tables, ending in ViewTrl for one view or
                // ViewListTrl for the list.
                case Type.View:
                    if (p.DatabaseObject != null)
                    {
                        // drop down node? table columns or indexes?
                        if (p.Extra != null && p.Extra.Length > 0)
                        {
                            switch (p.Extra[0])
                            {
                                case TrlScheme.Type.Column:

                                    if (p.Extra.Length > 1)
                                    {
                                        if (p.Extra.Length >= 3)  //column type subfix
                                            return new Trl.ColumnTrl(trl, null, p.Extra[2], false, conn);
                                        else
                                            return new Trl.ColumnTrl(trl, null, null, false, conn);
                                    }

                                    return Dov.ColumnViewControl.CreateTrl(trl, conn, null);

                            }
                        }

                        return new Trl.Views.ViewTrl(trl, conn);
                    }
                    return new Trl.Views.ViewListTrl(trl, conn);


                case Type.Index:
                    if (p.DatabaseObject != null)
                        return new Trl.Indexes.IndexTrl(trl, conn);

                    return new Trl.Indexes.IndexListTrl(trl, conn);

                #endregion


                // This type has no single-object form; it always yields the list TRL.
                case Type.ColumunAndColumnTypes:
                    return new Trl.ColumnTypeListTrl(trl, conn);

                case Type.Sequence:
                    if (p.DatabaseObject != null)
                        return new Trl.Sequences.SequenceTrl(trl, conn);

                    return new Trl.Sequences.SequenceListTrl(trl, conn);

                // Schemas and tablespaces are selected by p.Schema rather than DatabaseObject,
                // since here the schema part carries the object's own name.
                case Type.Schema:
                    if (p.Schema != null)
                        return new Trl.Users.SchemaTrl(trl, conn);

                    return new Trl.Users.SchemaListTrl(trl, conn);


                case Type.TableSpace:
                    if (p.Schema != null)
                        return new Trl.Tablespace.TablespaceTrl(trl, conn);

                    return new Trl.Tablespace.TablespaceListTrl(trl, conn);

                #region SYNONYM TRL IMPLEMENTATION


                // Order matters: the db-link check, which needs schema, object and a non-empty
                // third extra, must run before the plain synonym check, which needs only the
                // object and would otherwise catch db-link synonyms too.
                case Type.Synonim:
                    try
                    {
                        if (!string.IsNullOrEmpty(p.Schema) &&
                            !string.IsNullOrEmpty(p.DatabaseObject) &&
                            p.Extra != null && p.Extra.Length > 2 &&
                            !string.IsNullOrEmpty(p.Extra[2]))
                        {
                            return new Trl.Synonyms.SynonymOnDbLink.SynonymDBLinkTrl(trl, conn);
                        }

                        if (!string.IsNullOrEmpty(p.DatabaseObject))
                            return new Trl.Synonyms.SynonymTrl(trl, conn);

                        return new Trl.Synonyms.SynonymListTrl(trl, conn);
                    }
                    catch (BaseException)
                    {
                        // A BaseException from any synonym constructor is swallowed and a generic
                        // BaseTrl is returned in its place, so callers still get a TRL.
                        return new BaseTrl(trl, conn);
                    }
                // Unlike private synonyms, a single public synonym needs both schema and object;
                // with either missing the result is the public-synonym list.
                case Type.PublicSynonym:
                    try
                    {
                        if (!string.IsNullOrEmpty(p.Schema) &&
                            !string.IsNullOrEmpty(p.DatabaseObject) &&
                            p.Extra != null && p.Extra.Length > 2 &&
                            !string.IsNullOrEmpty(p.Extra[2]))
                        {
                            return new Trl.Synonyms.SynonymOnDbLink.SynonymDBLinkTrl(trl, conn);
                        }

                        if (!string.IsNullOrEmpty(p.Schema) && !string.IsNullOrEmpty(p.DatabaseObject))
                            return new Trl.Synonyms.SynonymTrl(trl, conn);

                        return new Trl.Synonyms.PublicSynonymListTrl(trl, conn);
                    }
                    catch (BaseException)
                    {
                        return new BaseTrl(trl, conn);
                    }
                #endregion

                case Type.Procedure:
                    if (p.DatabaseObject != null)
                        return new ProcedureTrl(trl, conn);
                    return new Trl.Procedures.ProcedureListTrl(trl, conn);

                // Package extras choose a dependency view (uses or used by) or the source script;
                // any other extra, or none, gives the package itself.
                case Type.Package:
                    if (p.DatabaseObject != null)
                    {
                        if (p.Extra != null && p.Extra.Length > 0)
                        {
                            switch (p.Extra[0])
                            {
                                case TrlScheme.Type.DependenciesUses:
                                    return new Trl.Procedures.PackageDepsUsesTrl(trl, conn);

                                case TrlScheme.Type.DependenciesUsedBy:
                                    return new Trl.Procedures.PackageDepsUsedByTrl(trl, conn);

                                case "SCRIPT":
                                    return new Trl.Procedures.PackageSourceTrl(trl, conn);
                            }
                        }
                        return new Trl.Procedures.PackageTrl(trl, conn);
                    }
                    return new Trl.Procedures.PackageListTrl(trl, conn);

                case Type.Function:
                    if (p.DatabaseObject != null)
                        return new Trl.Procedures.FunctionTrl(trl, conn);

                    return new Trl.Procedures.FunctionListTrl(trl, conn);

                case Type.Trigger:
                    if (p.DatabaseObject != null)
                        return new Trl.Triggers.TriggerTrl(trl, conn);

                    return new Trl.Triggers.TriggerListTrl(trl, conn);

                case Type.ViewWithNestedTable:
                    if (p.DatabaseObject != null)
                        return new Trl.Views.ViewNestedTablesColumnsTrl(trl, conn);

                    return new Trl.Views.ViewNestedTablesListTrl(trl, conn);

                case Type.Cluster:
                    if (p.DatabaseObject != null)
                        return new Trl.Clusters.ClusterTrl(trl, conn);

                    return new Trl.Clusters.ClusterListTrl(trl, conn);

                case Type.SchemaWithCluster:
                    return new Trl.Clusters.SchemasWithClustersListTrl(trl, conn);

                case Type.IndexType:
                    if (p.DatabaseObject != null)
                        return new Trl.Indexes.IndexTypeTrl(trl, conn);

                    return new Trl.Indexes.IndexTypeListTrl(trl, conn);

                case Type.SchemaWithIndexType:
                    return new Trl.Indexes.SchemasWithIndexTypesListTrl(trl, conn);

                case Type.Directory:
                    if (p.DatabaseObject != null)
                        return new Trl.Directories.DirectoryTrl(trl, conn);

                    return new Trl.Directories.DirectoryListTrl(trl, conn);

                case Type.DbLink:
                    if (p.DatabaseObject != null)
                        return new Trl.DBLinks.DbLinkTrl(trl, conn);

                    return new Trl.DBLinks.DBLinkListTrl(trl, conn);

                // Both the user and DBA recycle-bin types use RecycleBinTrl for a single entry and
                // differ only in the list TRL they build.
                case Type.RecycleBin:
                    if (p.DatabaseObject != null)
                        return new Trl.RecycleBin.RecycleBinTrl(trl, conn);

                    return new Trl.RecycleBin.RecyclebinUserListTrl(trl, conn);

                case Type.RecycleBinDBA:
                    if (p.DatabaseObject != null)
                        return new Trl.RecycleBin.RecycleBinTrl(trl, conn);

                    return new Trl.RecycleBin.RecycleBinDbaListTrl(trl, conn);

                #region Materialized View implementation

                case Type.MaterializedView:
                    if (p.DatabaseObject != null)
                        return new Trl.MaterializedViews.MaterializedViewTrl(trl, conn);

                    return new Trl.MaterializedViews.MaterializedViewListTrl(trl, conn);

                case Type.MaterializedViewLog:
                    if (p.DatabaseObject != null)
                        return new Trl.MaterializedViewLogs.MaterializedViewLogTrl(trl, conn);

                    return new Trl.MaterializedViewLogs.MaterializedViewLogListTrl(trl, conn);
                #endregion

                #region User Defined Types implementation

                case Type.UserDefinedType:
                    if (p.DatabaseObject != null)
                        return new Trl.UserDefinedTypes.UserDefinedTypeTrl(trl, conn);

                    return new Trl.UserDefinedTypes.UserDefinedTypesListTrl(trl, conn);

                #endregion
            }

            // Fallback for types the switch does not list, for example "PACKAGE BODY" from
            // ResolveTrlName.
            return new BaseTrl(trl, conn);
        }

        /// <summary>
        /// Adds materialized views, synonyms and public synonyms to the list types the base scheme
        /// treats as sendable; everything else is left to the base.
        /// </summary>
        public override bool DoesListContainSendableObjects(ITrl listTrl)
        {
            return listTrl.Parser.Type == Type.MaterializedView || listTrl.Parser.Type == Type.Synonim
                    || listTrl.Parser.Type == Type.PublicSynonym || base.DoesListContainSendableObjects(listTrl);
        }

        /// <summary>
        /// Same three types as DoesListContainSendableObjects, applied to a single object's TRL.
        /// </summary>
        public override bool IsObjectAbleToBeSent(ITrl trl)
        {
            return trl.Parser.Type == Type.MaterializedView || trl.Parser.Type == Type.Synonim
                    || trl.Parser.Type == Type.PublicSynonym || base.IsObjectAbleToBeSent(trl);
        }
        #endregion


        #region overridden Functions

        /// <summary>
        /// Null or empty names, and names enclosed in double quotes, are accepted at once; the rest
        /// must match standardName. Emp_1 passes; 1abc and my-tab fail.
        /// </summary>
        public static bool MayNameBeUsedWithoutQuoting(string name)
        {
            if (string.IsNullOrEmpty(name))
                return true;

            //double-quoted names may contain all kind of characters counted blank
            if (name.StartsWith("\"") && name.EndsWith("\""))
                return true;

            return standardName.IsMatch(name);
        }

        /// <summary>
        /// Shows a localized Yes/No warning with the offending name and returns the button the user
        /// chose; it does not change the name.
        /// </summary>
        public static DialogResult WarnUserAboutQuoting(string name)
        {
            string sMsg = Global.GetString("Character(s) {0} may not be considered standard and can not be used in SQL statement without quoting.{1}Would you like to fix it?", name, Environment.NewLine);
            return ConfirmationForm.Show(Confirmations.DoYouWantToCompleteTheQuoting, ConfirmationButtons.YesNoCustomized, SystemIcons.Warning, Global.ApplicationTitle, sMsg);
        }

        /// <summary>
        /// Empty input: an object name gives an empty string; a text value gives the SQL literal
        /// NULL for null and '' for an empty string.
        /// </summary>
        public override string Quote(IConnection conn, string name, bool objectName)
        {
            if (string.IsNullOrEmpty(name))
                return objectName ? string.Empty : (name == null) ? "NULL" : "''";

            // Unquoting first keeps input that is already quoted from being wrapped twice:
            // 'O''Brien' unquotes to O'Brien and is re-quoted as 'O''Brien'.
            name = Unquote(conn, name, objectName);
            // Text values become single-quoted literals with doubled single quotes; object names
            // become double-quoted identifiers with doubled double quotes, so a"b gives "a""b".
            return !objectName ? "'" + name.Replace("'", "''") + "'" : "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public override bool NeedsQuoteInSql(IConnection conn, string name)
        {
            return NeedsQuoteInSql(conn, name, false);
        }

        /// <summary>
        /// A reserved word always needs quoting. Otherwise, with userText the name may be any case;
        /// without it only upper case passes, so emp needs quoting while EMP does not.
        /// </summary>
        public override bool NeedsQuoteInSql(IConnection conn, string name, bool userText)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // The list is static, so it is filled from the first connection that reaches this
                // point and reused for every later connection and instance.
                if (reservedWords == null)
                {
                    reservedWords = EditorLanguages.GetLexicalPatterns(conn, "ReservedWordToken");
                    // Sorting with the same case-insensitive comparer that BinarySearch uses below
                    // is required; with a different order the search result would be unreliable.
                    reservedWords.Sort(StringComparer.InvariantCultureIgnoreCase);
                }

                if (reservedWords.BinarySearch(name, StringComparer.InvariantCultureIgnoreCase) >= 0)
                    return true;

                if (userText)
                    return !unquoteNameNoCase.IsMatch(name);

                return !unquoteName.IsMatch(name);
            }
            // Null and empty names never need quoting.
            return false;
        }

        public override string GetObjectNameUnquoted(ITrl trl)
        {
            // Public synonyms are returned by their TRL name; all other types use the base
            // scheme's rule.
            if (trl.Parser.Type == Type.PublicSynonym)
                return trl.Name;

            return base.GetObjectNameUnquoted(trl);
        }

        /// <summary>
        /// Quoting is decided by quotingSchema, which may be another scheme than this one. Example
        /// with this scheme: schema HR and object emp give HR."emp", since emp is not upper case.
        /// </summary>
        public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
        {
            ITrlParser trlParser = trl.Parser;
            StringBuilder sb = new StringBuilder();

            // Public synonyms have no owner prefix, so both the schema and the dot before the
            // object are left out.
            bool hasSchema = (trlParser.Type != Type.PublicSynonym);
            if (hasSchema)
            {
                if (quotingSchema.NeedsQuoteInSql(trl.Connection, trlParser.Schema))
                    sb.Append(quotingSchema.Quote(trl.Connection, trlParser.Schema, true));
                else
                    sb.Append(trlParser.Schema);
            }

            // With no object part the result is the schema name alone.
            if (trlParser.DatabaseObject != null)
            {
                if (hasSchema)
                    sb.Append(".");

                if (quotingSchema.NeedsQuoteInSql(trl.Connection, trlParser.DatabaseObject))
                    sb.Append(quotingSchema.Quote(trl.Connection, trlParser.DatabaseObject, true));
                else
                    sb.Append(trlParser.DatabaseObject);
            }

            // Package members add a third part; the member name is kept as is when it is all upper
            // case and is otherwise quoted, so PKG.Run becomes PKG."Run".
            PackageObjectTrl pTrl = trl as PackageObjectTrl;

            if (pTrl != null)
            {
                sb.Append(".");
                if (!nameAllUpper.IsMatch(pTrl.ObjectName))
                    sb.Append(quotingSchema.Quote(trl.Connection, pTrl.ObjectName, true));
                else
                    sb.Append(pTrl.ObjectName);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Null and empty names come back unchanged. Object names lose surrounding double quotes;
        /// text values lose surrounding single quotes, with doubled quotes and doubled backslashes
        /// collapsed.
        /// </summary>
        public override string Unquote(IConnection conn, string name, bool objectName)
        {
            if (string.IsNullOrEmpty(name)) return name;

            if (objectName)
            {
                // The length check keeps a lone double quote from being treated as a quoted name.
                if (name.Length > 1 && (name.StartsWith("\"") && name.EndsWith("\"")))
                {
                    char[] toTrim = { '"' };
                    // TrimStart and TrimEnd remove every leading and trailing double quote, not
                    // just one on each side.
                    name = name.TrimStart(toTrim);
                    name = name.TrimEnd(toTrim);
                }
            }
            else if (name.Length > 1 && (name.StartsWith("'") && name.EndsWith("'")))
            {
                // Example: 'It''s' becomes It's.
                return name.Substring(1, name.Length - 2).Replace("''", "'").Replace("\\\\", "\\");
            }
            return name;
        }

        /// <summary>
        /// Maps the object-type enum to TRL type names; package bodies use the literal "PACKAGE
        /// BODY", and any unlisted type gives null.
        /// </summary>
        public override string ResolveTrlName(IConnection conn, ToadObjectType type)
        {
            switch (type)
            {
                case ToadObjectType.Table:
                    return Type.Table;
                case ToadObjectType.View:
                    return Type.View;
                case ToadObjectType.Index:
                    return Type.Index;
                case ToadObjectType.Schema:
                    return Type.Schema;
                case ToadObjectType.Synonim:
                    return Type.Synonim;
                case ToadObjectType.PublicSynonim:
                    return Type.PublicSynonym;
                case ToadObjectType.Proc:
                    return Type.StoredProcedure;
                case ToadObjectType.Func:
                    return Type.Function;
                case ToadObjectType.Trigger:
                    return Type.Trigger;
                case ToadObjectType.Package:
                    return Type.Package;
                case ToadObjectType.PackageBody:
                    return "PACKAGE BODY";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns a localized label for known TRL types; any other type string is returned
        /// unchanged as its own label.
        /// </summary>
        public override string ResolveDisplayName(IConnection conn, string type)
        {
            switch (type)
            {
                case Type.Table: return Global.GetString("Table");
                case Type.View: return Global.GetString("View");
                case Type.Index: return Global.GetString("Index");
                case Type.Schema: return Global.GetString("Schema");
                case Type.Synonim: return Global.GetString("Synonym");
                case Type.PublicSynonym: return Global.GetString("Public Synonym");
                case Type.StoredProcedure: return Global.GetString("Procedure");
                case Type.Function: return Global.GetString("Function");
                case Type.Trigger: return Global.GetString("Trigger");
                case Type.Package: return Global.GetString("Package");
            }
            return type;
        }

        /// <summary>
        /// Strips one pair of backticks, so `x` becomes x; a lone backtick fails the length check
        /// and is returned as is.
        /// </summary>
        public static string UnquoteIdentifier(string identifier)
        {
            if (identifier.StartsWith("`") && identifier.EndsWith("`") && identifier.Length > 1)
                return identifier.Substring(1, identifier.Length - 2);
            return identifier;
        }

        /// <summary>
        /// The result equals the AllowNoInfoDebug setting.
        /// </summary>
        internal static bool ObjectDebugConfirmation(string objectName)
        {
            var s = OracleSettings.Instance;

            if (!s.AllowNoInfoDebug)
                return false;
            return true;
        }
        #endregion

        public override string SchemaLabel
        {
            get
            {
                return Global.GetString("Schema");
            }
        }

        /// <summary>
        /// The template is loaded once per scheme instance and kept in doc; each call returns a new
        /// dialect built on that same XmlDocument.
        /// </summary>
        public override LanguageDialect CodeInsight(IConnection conn)
        {
            // This code reads the Document from the Default template.
            if (doc == null)
            {
                try
                {
                    doc = new XmlDocument();
                    doc.Load(Path.Combine(Global.ApplicationDirectory, "Templates\\Insight\\Default.xml"));
                }
                catch
                {
                    // Resetting doc on failure keeps a half-loaded document from being cached, so
                    // the next call tries the load again; the exception still reaches the caller.
                    doc = null;
                    throw;
                }
            }

            return new OracleLanguageDialect(doc);
        }

        /// <summary>
        /// Oracle needs a FROM clause, so a bare select list runs against DUAL: 1 gives SELECT 1
        /// FROM DUAL.
        /// </summary>
        public override string EmptySelect(string selectList)
        {
            return string.Format("SELECT {0} FROM DUAL", selectList);
        }

        #region fields

        /// <summary>
        /// Starts with a letter of either case, followed by letters, digits or underscores; used
        /// only by MayNameBeUsedWithoutQuoting.
        /// </summary>
        static readonly Regex standardName = new Regex("^[a-zA-Z][a-zA-Z0-9_]*$");

        /// <summary>
        /// Upper-case form of the same rule, used when NeedsQuoteInSql is called without userText.
        /// </summary>
        static readonly Regex unquoteName = new Regex("^[A-Z][A-Z0-9_]*$");
        /// <summary>
        /// Case-insensitive variant, used when the name comes from user text.
        /// </summary>
        static readonly Regex unquoteNameNoCase = new Regex("^[A-Z][A-Z0-9_]*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Same pattern as unquoteName, kept apart for package member names in GetObjectName.
        /// </summary>
        static readonly Regex nameAllUpper = new Regex("^[A-Z][A-Z0-9_]*$");

        /// <summary>
        /// Loaded lazily in NeedsQuoteInSql and kept sorted case-insensitively for binary search.
        /// </summary>
        private static List<string> reservedWords;
        /// <summary>
        /// Insight template shared by every dialect this instance creates; it stays null until
        /// CodeInsight loads it.
        /// </summary>
        private XmlDocument doc;

        #endregion
    }
}
