/*
 * Lists the DB2 functions, procedures or methods of one schema, or of every schema, and turns each
 * result row into a SubroutineTrl. Init must run first: it registers the catalog query variants
 * for LUW ("DB2") and z/OS ("DB2ZOS") by server version and builds the static Sql objects that the
 * constructor picks from. While rows are fetched, ProcessNewRow replaces one-letter catalog codes
 * with localized text. CreateTrl then reads that text, maps it back to origin and type enums
 * through the lookup dictionaries, and builds each node. Both methods share the column-index
 * fields, which GetIndexes fills the first time it is needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DorleRia.Schema.Common.Pl;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Subroutine {
    /// <summary>
    /// Column positions are cached per instance in the index fields, while the query text lives in
    /// static Sql objects shared by all instances; help topic, image, caption and the kind of
    /// subroutine are fixed per instance in the constructor.
    /// </summary>
    public class SubroutineListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlListSource, ITrlHelpTopic, ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType {
        /// <summary>
        /// The parser's Type picks the query, caption, image and help topic; its Schema picks
        /// between a per-schema query and an all-schemas query. Init must already have run, because
        /// the all-schemas queries and sqlMethods are static fields that stay null until it does.
        /// </summary>
        public SubroutineListTrl(string trl, TrlParser parser, IConnection conn) : base(trl, conn) {
            SupportRangeAvailable = false;
            // The per-schema queries filter with a single "?" placeholder bound to this schema;
            // the all-schemas queries have no placeholder, so Parameters is left unset for them.
            if (parser.Schema != null)
                Parameters = new object[] {parser.Schema};
            subroutineType = parser.Type;
            // The type text must match one of the three upper-case cases exactly; any other value
            // falls through to default, leaving name, Sql, image index and help topic at their
            // defaults.
            switch (subroutineType) {
                case "FUNCTION":
                    name = GlobalString.Functions;
                    // With a schema the caption reads as the localized kind followed by the schema
                    // name; without one it is only the kind, and the query covers every schema on
                    // the server.
                    if (parser.Schema != null) {
                        Description = string.Format("{0} {1}", name, parser.Schema);
                        Sql = CommonSql.ListFunctions;
                    }
                    else {
                        Description = name;
                        Sql = ListAllFunctionsSql;
                    }
                    imageIndex = 87;
                    m_HelpTopicID = "42";
                    break;
                case "PROCEDURE":
                    name = GlobalString.Procedures;
                    if (Parser.Schema != null) {
                        Description = string.Format("{0} {1}", name, parser.Schema);
                        Sql = CommonSql.ListProcedures;
                    }
                    else {
                        Description = name;
                        Sql = ListAllProceduresSql;
                    }
                    imageIndex = 96;
                    m_HelpTopicID = "70";
                    break;
                case "METHOD":
                    name = GlobalString.Methods;
                    if (Parser.Schema != null) {
                        Description = string.Format("{0} {1}", name, parser.Schema);
                        Sql = sqlMethods;
                    }
                    else {
                        Description = name;
                        Sql = ListAllMethodsSql;
                    }
                    imageIndex = 326;
                    // Methods get no help topic, so HelpTopic returns null for them.
                    m_HelpTopicID = null;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Convenience constructor that parses the TRL text itself and hands it to the main
        /// constructor.
        /// </summary>
        public SubroutineListTrl(string trl, IConnection conn) : this(trl, new TrlParser(trl), conn) { }

        /// <summary>
        /// Registers every SQL variant. Each text is added under a platform name ("DB2" or
        /// "DB2ZOS") and a version string; choosing which variant runs against a given server is
        /// left to Sql. This must be called once before any list is built, because the constructor
        /// reads the static Sql fields that are only assigned here.
        /// </summary>
        public static void Init() {
            #region add SQL parts

            // The per-schema procedure and function lists go into the shared CommonSql entries, so
            // other code reading CommonSql.ListProcedures or ListFunctions sees these DB2 texts as
            // well.
            CommonSql.ListProcedures.Add(strProcedures, "DB2", "8.1");
            CommonSql.ListProcedures.Add(strProceduresV91, "DB2", "9.1");
            CommonSql.ListProcedures.Add(strProceduresV97, "DB2", "9.7");
            CommonSql.ListProcedures.Add(strProcedures_ZOS, "DB2ZOS", "8.1");
            CommonSql.ListProcedures.Add(strProcedures_ZOSV9, "DB2ZOS", "9.0");
            CommonSql.ListFunctions.Add(strFunctions, "DB2", "8.1");
            CommonSql.ListFunctions.Add(strFunctionsV91, "DB2", "9.1");
            CommonSql.ListFunctions.Add(strFunctionsV97, "DB2", "9.7");
            CommonSql.ListFunctions.Add(strFunctions_ZOS, "DB2ZOS", "8.1");
            CommonSql.ListFunctions.Add(strFunctions_ZOSV9, "DB2ZOS", "9");
            // Per-schema methods have only one LUW variant; no z/OS text is registered for them.
            sqlMethods = new Sql(typeof(SubroutineListTrl), "ShowMethods", "User defined methods", strMethods, "DB2", "8.1");

            // The all-schemas Sql objects are created empty and filled by the Add calls below;
            // methods again get only an LUW variant.
            ListAllFunctionsSql = new Sql(typeof(SubroutineListTrl), "ListAllFunctions", "List all functions in the server instance");
            ListAllProceduresSql = new Sql(typeof(SubroutineListTrl), "ListAllProcedures", "List all procedures in the server instance");
            ListAllMethodsSql = new Sql(typeof(SubroutineListTrl), "ListAllMethods", "List all methods in the server instance");

            ListAllFunctionsSql.Add(strFunctionsAll, "DB2", "8.1");
            ListAllFunctionsSql.Add(strFunctionsAllV97, "DB2", "9.7");
            ListAllFunctionsSql.Add(strFunctionsAll_ZOS, "DB2ZOS", "8.1");
            ListAllFunctionsSql.Add(strFunctionsAll_ZOSV9, "DB2ZOS", "9");
            ListAllProceduresSql.Add(strProceduresAll, "DB2", "8.1");
            ListAllProceduresSql.Add(strProceduresAllV97, "DB2", "9.7");
            ListAllProceduresSql.Add(strProceduresAll_ZOS, "DB2ZOS", "8.1");
            ListAllProceduresSql.Add(strProceduresAll_ZOSV9, "DB2ZOS", "9.0");
            ListAllMethodsSql.Add(strMethodsAll, "DB2", "8.1");

            #endregion
        }

        #region property callbacks converting codes to text strings

        /// <summary>
        /// Localized display texts. ProcessNewRow writes them into result cells in place of catalog
        /// codes, and the dictionaries below use the same strings as keys, so a lookup only
        /// succeeds after that translation has happened in the current UI language.
        /// </summary>
        static readonly string userAggregInterface = Global.GetString("User-defined aggregate interface");
        static readonly string builtIn = Global.GetString("Built-in");
        static readonly string userExternal = Global.GetString("External");
        static readonly string template = Global.GetString("Template");
        static readonly string federated = Global.GetString("Federated");
        static readonly string userSQL = Global.GetString("SQL");
        static readonly string userPLSQL = Global.GetString("PL/SQL");
        static readonly string systemGeneratedSQL = Global.GetString("System SQL");
        static readonly string systemGenerated = Global.GetString("System");
        static readonly string systemGeneratedTF = Global.GetString("System transform");
        static readonly string nativeSQLProc = Global.GetString("Native");
        static readonly string userSourced = Global.GetString("Sourced");
        static readonly string columnOrAggregate = Global.GetString("Column or aggregate");
        static readonly string aggregateType = Global.GetString("Aggregate");
        static readonly string rowType = Global.GetString("Row");
        static readonly string scalarType = Global.GetString("Scalar");
        static readonly string tableType = Global.GetString("Table");

        /// <summary>
        /// Keys are translated texts and must differ from each other: the collection initializer
        /// adds each pair, and a repeated key would throw while the class initializes. Federated is
        /// absent here, so an LUW function whose origin "F" was translated to the federated text
        /// maps to FuncOrigin.NA.
        /// </summary>
        static readonly Dictionary<string, SubroutineTrl.FuncOrigin> functionOrigins = new Dictionary<string, SubroutineTrl.FuncOrigin>() {
            {userAggregInterface, SubroutineTrl.FuncOrigin.UserAggregInterface },
            {builtIn, SubroutineTrl.FuncOrigin.BuiltIn },
            {userExternal, SubroutineTrl.FuncOrigin.External },
            {template, SubroutineTrl.FuncOrigin.Template },
            {userSQL, SubroutineTrl.FuncOrigin.SQL },
            {userPLSQL, SubroutineTrl.FuncOrigin.PLSQL },
            {systemGeneratedSQL, SubroutineTrl.FuncOrigin.SystemSQL },
            {systemGenerated, SubroutineTrl.FuncOrigin.System },
            {systemGeneratedTF, SubroutineTrl.FuncOrigin.SystemTransform },
            {userSourced, SubroutineTrl.FuncOrigin.Sourced }
        };

        /// <summary>
        /// For procedures the federated text maps to ProcOrigin.Sourced, and the native text,
        /// produced only by the z/OS code "N", maps to Native.
        /// </summary>
        static readonly Dictionary<string, SubroutineTrl.ProcOrigin> procedureOrigins = new Dictionary<string, SubroutineTrl.ProcOrigin>() {
            {userExternal, SubroutineTrl.ProcOrigin.External },
            {userSQL, SubroutineTrl.ProcOrigin.SQL },
            {userPLSQL, SubroutineTrl.ProcOrigin.PLSQL },
            {federated, SubroutineTrl.ProcOrigin.Sourced },
            {nativeSQLProc, SubroutineTrl.ProcOrigin.Native }
        };

        /// <summary>
        /// Both aggregate texts map to the same enum. LUW code "C" becomes columnOrAggregate and
        /// z/OS code "C" becomes aggregateType, and each resolves to FuncType.Aggregate.
        /// </summary>
        static readonly Dictionary<string, SubroutineTrl.FuncType> functionTypes = new Dictionary<string, SubroutineTrl.FuncType>() {
            {columnOrAggregate, SubroutineTrl.FuncType.Aggregate },
            {aggregateType, SubroutineTrl.FuncType.Aggregate },
            {scalarType, SubroutineTrl.FuncType.Scalar },
            {rowType, SubroutineTrl.FuncType.Row },
            {tableType, SubroutineTrl.FuncType.Table }
        };

        /// <summary>
        /// Used only for the z/OS ACTIVE column: "N" and "Y" become the localized No and Yes, which
        /// CreateTrl later compares against GlobalString.Yes.
        /// </summary>
        static readonly string[] dbNoYes = new[] { "N", "Y" };
        static readonly string[] glblNoYes = new[] { GlobalString.No, GlobalString.Yes };
        /// <summary>
        /// Each code array pairs by position with the substitute array after it, and every pair has
        /// equal length. For example, LUW origin code "E" at index 2 lines up with userExternal at
        /// index 2.
        /// </summary>
        static readonly string[] LUW_OrigValues = new[] { "A", "B", "E", "M", "F", "Q", "R", "S", "T", "U" };
        static readonly string[] LUW_OrigSubst = new[] { userAggregInterface, builtIn, userExternal, template, federated, userSQL, systemGeneratedSQL, systemGenerated, systemGeneratedTF, userSourced };
        /// <summary>
        /// The empty code pairs with an empty substitute, so a blank function type stays blank;
        /// XlateFunctionType then finds no key and returns NA.
        /// </summary>
        static readonly string[] LUW_TypeValues = new[] { "C", "R", "S", "T", "" };
        static readonly string[] LUW_TypeSubst = new[] { columnOrAggregate, rowType, scalarType, tableType, string.Empty };
        /// <summary>
        /// z/OS has its own origin code set. "N" becomes the native text, which only the procedure
        /// dictionary recognizes.
        /// </summary>
        static readonly string[] ZOS_OrigValues = new[] { "E", "N", "Q", "S", "U" };
        static readonly string[] ZOS_OrigSubst = new[] { userExternal, nativeSQLProc, userSQL, systemGenerated, userSourced };
        static readonly string[] ZOS_TypeValues = new[] { "C", "S", "T", "" };
        static readonly string[] ZOS_TypeSubst = new[] { aggregateType, scalarType, tableType, string.Empty };
        /// <summary>
        /// Debug mode codes for z/OS v9+ procedures; the DEBUG_MODE column is only looked up from
        /// version 9 on, so earlier servers never touch these arrays.
        /// </summary>
        static readonly string[] ZOS_DebugValues = new[] { "0", "1", "N" };
        static readonly string[] ZOS_DebugSubst = new[] { GlobalString.Off, GlobalString.On, GlobalString.Never };

        #endregion

        /// <summary>
        /// Takes the already translated origin text, not the raw code; any text that is not a key,
        /// including a raw code such as "E", yields FuncOrigin.NA instead of throwing.
        /// </summary>
        public static SubroutineTrl.FuncOrigin XlateFunctionOrigin(string origin) {
            var res = SubroutineTrl.FuncOrigin.NA;
            if (functionOrigins.ContainsKey(origin))
                res = functionOrigins[origin];
            return res;
        }

        /// <summary>
        /// Works the same way on the translated function type. For example, an LUW "S" becomes
        /// scalarType in ProcessNewRow and then FuncType.Scalar here, while a blank type gives NA.
        /// </summary>
        public SubroutineTrl.FuncType XlateFunctionType(string type) {
            var res = SubroutineTrl.FuncType.NA;
            if (functionTypes.ContainsKey(type))
                res = functionTypes[type];
            return res;
        }

        /// <summary>
        /// Looks up the translated origin, then applies a z/OS rule: any non-native procedure with
        /// a non-empty language is reported as External. For example, z/OS "Q" becomes the SQL text
        /// and ProcOrigin.SQL, but with language "SQL" it ends as External. On LUW the second
        /// argument carries the dialect and is ignored, because the rule checks the connection
        /// type.
        /// </summary>
        public SubroutineTrl.ProcOrigin XlateProcedureOrigin(string origin, string language) {
            var res = SubroutineTrl.ProcOrigin.NA;
            if (procedureOrigins.ContainsKey(origin))
                res = procedureOrigins[origin];
            if (Connection.Type == "DB2ZOS" && res != SubroutineTrl.ProcOrigin.Native && !string.IsNullOrEmpty(language))
                res = SubroutineTrl.ProcOrigin.External;
            return res;
        }

        /// <summary>
        /// Builds one node from a fetched row. The row must already have been through
        /// ProcessNewRow, because the origin and type cells are read as translated text. The column
        /// layout differs by platform and kind, so every column is reached through the cached
        /// indexes, or by name where an index is not cached.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row) {
            // origIndex also acts as the "indexes resolved" flag. If a table has no ORIGIN column,
            // the lookup simply runs again on each row.
            if (origIndex < 0)
                GetIndexes(row.Table);
            var parser = new TrlParser(this);
            // Every query selects the schema as its first column, so position 0 is used directly.
            // The schema is set on a fresh parser built from this list, not on the list's own
            // Parser.
            parser.Schema = row[0].ToString().TrimEnd();
            SubroutineTrl newTrl = null;
            SubroutineTrl.FuncOrigin fnorig = SubroutineTrl.FuncOrigin.NA;
            // The specific name and the name are trimmed with the DB2 name helper because catalog
            // character columns can carry trailing blanks.
            string pspecific = CNSTextHelper.TrimEndDB2Name(row[specIndex].ToString());
            string pname = CNSTextHelper.TrimEndDB2Name(row[nameIndex].ToString());
            // PARAMS is looked up on each call, not in GetIndexes. When the table has no such
            // column the signature is empty.
            parmIndex = row.Table.Columns.IndexOf(@"PARAMS");
            string parmsig = parmIndex >= 0 ? row[parmIndex].ToString().TrimEnd() : string.Empty;
            string parmlang = row[langIndex].ToString().TrimEnd();
            string parmremarks = row[remarksIndex].ToString().TrimEnd();
            // The z/OS and LUW branches differ in which columns exist and in the name of the
            // timestamp column.
            if (Connection.IsZos()) {
                // Only the first letter of the parser type is checked: 'F' for functions, 'P' for
                // procedures; methods fall through.
                if (parser.Type[0] == 'F') {
                    string parmversion = null;
                    // VERSION is read by name, and only if the column is present, which holds for
                    // the v9+ function queries.
                    if (row.Table.Columns.Contains(@"VERSION"))
                        parmversion = row[@"VERSION"].ToString().TrimEnd();
                    fnorig = XlateFunctionOrigin(row[origIndex].ToString());
                    var type = XlateFunctionType(row[typeIndex].ToString());
                    newTrl = SubroutineTrl.CreateTrl(Connection, parser.Type, parser.Schema, pspecific, pname, parmsig, parmversion, null, parmlang, parmremarks, fnorig, type);
                    string strorig = row[origIndex].ToString();
                    // The summary is the translated origin plus the translated type, separated by
                    // a space, for example the External text followed by the Scalar text.
                    // TypeExtraColumn shows this value.
                    newTrl.TypeSummary = strorig + @" " + row[typeIndex]?.ToString();
                    newTrl.Owner = row[ownerIndex].ToString();
                    // Compared with the translated text because the origin cell was rewritten by
                    // ProcessNewRow; z/OS code "S" becomes systemGenerated and marks the node as a
                    // system object.
                    if (strorig == systemGenerated)
                        newTrl.SystemObject = true;
                    // Active works only because ProcessNewRow turned "Y" into GlobalString.Yes. On
                    // servers below V10, or without an ACTIVE column, Active is left untouched.
                    if (Connection.Version >= Constants.Versions.V10 && activeIndex >= 0) {
                        newTrl.Active = row[activeIndex].ToString() == GlobalString.Yes;
                    }
                }
                else if (parser.Type[0] == 'P') {
                    // z/OS passes the real language here, so XlateProcedureOrigin can apply its
                    // External rule.
                    var procorig = XlateProcedureOrigin(row[origIndex].ToString(), parmlang );
                    var parmversion = string.Empty;
                    // Only native procedures get a version string; others pass an empty string,
                    // not null.
                    if (procorig == SubroutineTrl.ProcOrigin.Native && versionIndex >= 0)
                        parmversion = row[versionIndex].ToString().TrimEnd();
                    newTrl = SubroutineTrl.CreateTrl(Connection, parser.Type, parser.Schema, pspecific, pname, parmsig, parmversion, null, parmlang, parmremarks, procorig);
                    newTrl.TypeSummary = row[origIndex]?.ToString() + @" " +parmlang;
                    newTrl.Owner = row[ownerIndex].ToString();
                    if (activeIndex >= 0)
                        newTrl.Active = row[activeIndex].ToString() == GlobalString.Yes;
                    // The list's own Parser decides this, not the per-row parser whose Schema was
                    // just set from the row. The schema is shown only when the list spans all
                    // schemas.
                    newTrl.ShowSchema = (Parser.Schema == null);
                    // The queries emit VERSION_COUNT as 1 for an inactive row and 0 otherwise, and
                    // Done runs DBUtil.CountProcedureVersions on the table beforehand. Only a
                    // value above 1 puts the procedure under a subfolder named after it. The cell
                    // must hold a boxed int for the cast to succeed.
                    if (versionCountIndex >= 0 && (int)row[versionCountIndex] > 1)
                        newTrl.SubFolder = newTrl.Name;
                }
                // Every z/OS query selects alteredts; the LUW branch reads ALTER_TIME instead.
                if (newTrl != null)
                    newTrl.LastModifiedTime = Convert.ToDateTime(row[@"ALTEREDTS"]);
            }
            else {
                // The LUW branch handles functions, procedures and, in the final else, methods.
                // The method queries select no alter_time, and the method path never reads a
                // timestamp, so methods get no LastModifiedTime.
                if (parser.Type[0] == 'F') {
                    fnorig = XlateFunctionOrigin(row[origIndex].ToString());
                    var type = XlateFunctionType(row[typeIndex].ToString());
                    newTrl = SubroutineTrl.CreateTrl(Connection, parser.Type, parser.Schema, pspecific, pname, parmsig, null, null, parmlang, parmremarks, fnorig, type);
                    newTrl.LastModifiedTime = Convert.ToDateTime(row["ALTER_TIME"]);

                }
                else if (parser.Type[0] == 'P') {
                    // DIALECT exists only from 9.7 on and never for methods. Without it an empty
                    // string is passed, which XlateProcedureOrigin ignores on LUW anyway.
                    var procorig = XlateProcedureOrigin(row[origIndex].ToString(), dialectIndex >= 0 ? row[dialectIndex].ToString() : string.Empty);
                    newTrl = SubroutineTrl.CreateTrl(Connection, parser.Type, parser.Schema, pspecific, pname, parmsig, null, null, parmlang, parmremarks, procorig);
                    newTrl.LastModifiedTime = Convert.ToDateTime(row["ALTER_TIME"]);
                }
                else
                    newTrl = SubroutineTrl.CreateTrl(Connection, parser.Type, parser.Schema, pspecific, pname, parmsig, null, null, parmlang, parmremarks);
                // A TEXT_BODY_OFFSET of -1 marks a routine without a text body, so anything else
                // counts as compiled. The cell must be a boxed int.
                newTrl.Compiled = ((int)row[textBodyIndex] != -1);
                if (parser.Type[0] == 'P') {
                    newTrl.TypeSummary = row[origIndex]?.ToString() + @" " + row[typeIndex]?.ToString();
                }
                else if (parser.Type[0] == 'F') {
                    newTrl.TypeSummary = row[origIndex]?.ToString() + @" " + row[typeIndex]?.ToString();
                    // All three system origins (LUW codes "S", "R" and "T" after translation) mark
                    // the node as a system object; built-in functions do not.
                    if (fnorig == SubroutineTrl.FuncOrigin.System || fnorig == SubroutineTrl.FuncOrigin.SystemSQL || fnorig == SubroutineTrl.FuncOrigin.SystemTransform) {
                        newTrl.SystemObject = true;
                    }
                }
            }
            // This is set here for both platforms; z/OS procedures already had it set above, so
            // the value is the same.
            if (newTrl != null)
                newTrl.ShowSchema = (Parser.Schema == null);
            newTrl.ParmSignature = parmsig;
            // Only the LUW queries select VALID. A value of "N" or "NO", in any case and with
            // blanks trimmed, marks the node invalid; any other value leaves Invalid unchanged.
            if (row.Table.Columns.Contains("VALID")) {
                string valout = row["VALID"].ToString().ToUpper().Trim();
                if (valout == "N" || valout == "NO") {
                    newTrl.Invalid = true;
                }
            }
            return newTrl;
        }

        /// <summary>
        /// Resolves column positions by name for the table at hand. A value of -1 means the column
        /// is absent, and every reader checks for that. Which columns are searched depends on
        /// platform, version and kind.
        /// </summary>
        void GetIndexes(FastTable ft) {
            // Resets every index first, so a column not searched on this platform stays -1 instead
            // of keeping a stale value.
            origIndex = typeIndex = dialectIndex = specIndex = nameIndex = parmIndex = langIndex = ownerIndex = versionIndex = activeIndex = debugIndex = versionCountIndex = remarksIndex = textBodyIndex = -1;
            specIndex = ft.Columns.IndexOf(@"SPECIFICNAME");
            nameIndex = ft.Columns.IndexOf(@"NAME");
            langIndex = ft.Columns.IndexOf(@"LANGUAGE");
            origIndex = ft.Columns.IndexOf(@"ORIGIN");
            remarksIndex = ft.Columns.IndexOf(@"REMARKS");
            // On z/OS, FUNCTIONTYPE is only looked up for functions, so typeIndex stays -1 for
            // procedures and their type cell is never translated.
            if (Connection.Type == "DB2ZOS") {
                ownerIndex = ft.Columns.IndexOf(@"OWNER");
                if (Parser.Type[0] == 'F')
                    typeIndex = ft.Columns.IndexOf(@"FUNCTIONTYPE");
                // These columns are only looked for from major version 9 on, matching the v9
                // queries that select them.
                if (Connection.Version.Major >= 9) {
                    versionIndex = ft.Columns.IndexOf(@"VERSION");
                    activeIndex = ft.Columns.IndexOf(@"ACTIVE");
                    debugIndex = ft.Columns.IndexOf(@"DEBUG_MODE");
                    versionCountIndex = ft.Columns.IndexOf(@"VERSION_COUNT");
                }
            }
            else if (Connection.Type == "DB2") {
                // On LUW, TEXT_BODY_OFFSET is required by CreateTrl, which casts it without
                // checking the index.
                typeIndex = ft.Columns.IndexOf(@"FUNCTIONTYPE");
                textBodyIndex = ft.Columns.IndexOf(@"TEXT_BODY_OFFSET");
                // Methods are excluded because their queries never select DIALECT.
                if (Parser.Type[0] != 'M' && Connection.Version >= Constants.Versions.V97)
                    dialectIndex = ft.Columns.IndexOf(@"DIALECT");
            }
        }

        /// <summary>
        /// Runs after the fetch. It adjusts the whole table for the platform and then lets the base
        /// class finish. A null table returns at once without calling the base.
        /// </summary>
        protected override void Done(object sender, EventArgs args) {
            FastTable ft = FastTable;
            if (ft == null) return;
            // The LUW and z/OS helpers take different table layouts. The flag passed differs per
            // platform, and CreateTrl reads a PARAMS column only when the table has one.
            if (Connection.Type == "DB2")
                DBUtil.AddParamsToDataTable(FastTable, false);
            else if (Connection.Type == "DB2ZOS") {
                DBUtil.AddZOSParamsToDataTable(ft, true);
                // Version counting is only done for z/OS procedures on major version 9 and above,
                // the same case in which the queries emit VERSION_COUNT.
                if (Parser.Type[0] == 'P' && Connection.Version.Major >= 9) {
                    DBUtil.CountProcedureVersions(ft);
                }
            }
            else {
                // Any connection type other than "DB2" or "DB2ZOS" is rejected here before the
                // base class sees the data.
                throw new global::Quest.Toad.Exceptions.BaseException("Wrong call to SubroutineListTrl.Done. Unsupported DB2 type.");
            }
            base.Done(sender, args);
        }

        /// <summary>
        /// Fetched data is wrapped in a FilterLiveCache bound to this list.
        /// </summary>
        protected override object EncapsulateData(object data) {
            return new Toad.Cache.FilterLiveCache(this, data);
        }

        /// <summary>
        /// The localized kind set in the constructor; it is null for an unrecognized type.
        /// </summary>
        public override string Name {
            get { return name; }
        }

        /// <summary>
        /// The same index serves as normal and selected image, fixed per kind in the constructor.
        /// </summary>
        public int ImageIndex {
            get { return imageIndex; }
        }

        public int SelectedImageIndex {
            get { return imageIndex; }
        }

        /// <summary>
        /// Returns -1, so no state image is shown.
        /// </summary>
        public int StateImageIndex {
            get { return -1; }
        }

        public bool Sources {
            get { return true; }
        }

        public string Caption {
            get { return Name; }
        }

        public string DeeperTrlLocation {
            get { return null; }
        }

        /// <summary>
        /// Null for methods and for unrecognized types.
        /// </summary>
        public string HelpTopic {
            get { return m_HelpTopicID; }
        }

        public string HelpFile {
            get { return "TS90.chm"; }
        }

        /// <summary>
        /// Picks the filter description by platform, the first letter of the kind and, for z/OS
        /// procedures, the major version. Methods and any other case fall back to the base type.
        /// subroutineType must be non-empty, because its first character is read.
        /// </summary>
        public override Type FilterInfoType {
            get {
                switch (Connection.Type) {
                    case "DB2ZOS":
                        if (subroutineType[0] == 'F')
                            return typeof(FunctionFilterInfo);
                        if (subroutineType[0] == 'P') {
                            if (Connection.Version.Major >= 9)
                                return typeof(ProcedureFilterInfoV9);
                            return typeof(ProcedureFilterInfo);
                        }
                        break;
                    case "DB2":
                        if (subroutineType[0] == 'F')
                            return typeof(FunctionFilterInfoLUW);
                        if (subroutineType[0] == 'P')
                            return typeof(ProcedureFilterInfoLUW);
                        break;
                }
                return base.FilterInfoType;
            }
        }

        /// <summary>
        /// Builds a new list on every read. The string ids passed to SimpleExtraColumn vary with
        /// platform and version and are kept exactly as given.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable {
            get {
                var columns = new List<TrlExtraColumn>();
                // LUW methods get no extra columns at all, since the check excludes 'M'.
                if (Connection.IsLuw() && Parser.Type[0] != 'M') {
                    columns.Add(new SimpleExtraColumn(GlobalString.Language, "9", false));
                    columns.Add(new TypeExtraColumn(GlobalString.Type));
                }
                else if (Connection.IsZos()) {
                    // z/OS procedures on version 9 and above get type, version, active, debug
                    // mode, external name and collection; older servers get only external name and
                    // collection.
                    if (Parser.Type[0] == 'P') {
                        if (Connection.Version.Major >= 9) {
                            columns.Add(new TypeExtraColumn(GlobalString.Type));
                            columns.Add(new SimpleExtraColumn(GlobalString.Version, "14", true));
                            columns.Add(new SimpleExtraColumn(GlobalString.Active, "15", false));
                            columns.Add(new SimpleExtraColumn(Global.GetString("Debug Mode"), "16", false));
                            columns.Add(new SimpleExtraColumn(Global.GetString("External Name"), "27", false));
                            columns.Add(new SimpleExtraColumn(DB2Captions.Collection, "28", false));
                        }
                        else {
                            columns.Add(new SimpleExtraColumn(Global.GetString("External Name"), "23", true));
                            columns.Add(new SimpleExtraColumn(DB2Captions.Collection, "24", true));
                        }
                    }
                    else {
                        // z/OS functions always get the type column, plus version from major
                        // version 10 on.
                        columns.Add(new TypeExtraColumn(GlobalString.Type));
                        if (Connection.Version.Major >= 10)
                            columns.Add(new SimpleExtraColumn(GlobalString.Version, "7", true));
                    }
                }
                return columns;
            }
        }

        /// <summary>
        /// Every schema reports this list as available.
        /// </summary>
        public bool AvailableInSchema(string schema) {
            return true;
        }

        public bool SupportsAllSchemas {
            get { return true; }
        }

        public bool InSchema {
            get { return true; }
        }

        public string ParentDescription {
            get { return null; }
        }

        /// <summary>
        /// The list itself sits in no subfolder; nodes can still get their own SubFolder in
        /// CreateTrl.
        /// </summary>
        public string SubFolder {
            get { return null; }
        }

        public bool SupportsColumnCategories {
            get { return false; }
        }

        /// <summary>
        /// Only full fetches get the per-row hook, so a count-only adapter gets no translation of
        /// code columns.
        /// </summary>
        protected override ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly) {
            ToadDataAdapter adapter = base.CreateAdapter(connection, filterInfo, countOnly);
            if (!countOnly)
                adapter.PrePostProcess += ProcessNewRow;
            return adapter;
        }

        /// <summary>
        /// Called for each fetched row before it is stored. It rewrites code cells in place with
        /// localized text, so CreateTrl and the dictionaries see text, not codes. Cells are trimmed
        /// first so blank-padded codes match the one-letter entries. A cell is only touched when
        /// its index was found.
        /// </summary>
        void ProcessNewRow(object sender, ToadDataAdapter.PrePostProcessArgs args) {
            object[] data = args.Data;
            FastTable ft = args.Table;
            if (origIndex < 0)
                GetIndexes(ft);
            // Active and debug mode are translated only when their columns exist, which GetIndexes
            // allows only from major version 9 on.
            if (Connection.Type == "DB2ZOS") {
                if (origIndex >= 0)
                    data[origIndex] = DBUtil.ReplaceColumnValue(data[origIndex].ToString().TrimEnd(), ZOS_OrigValues, ZOS_OrigSubst);
                if (typeIndex >= 0)
                    data[typeIndex] = DBUtil.ReplaceColumnValue(data[typeIndex].ToString().TrimEnd(), ZOS_TypeValues, ZOS_TypeSubst);
                // Turns "N" or "Y" into the localized No or Yes, which CreateTrl's Active check
                // depends on.
                if (activeIndex >= 0)
                    data[activeIndex] = DBUtil.ReplaceColumnValue(data[activeIndex].ToString().TrimEnd(), dbNoYes, glblNoYes);
                if (debugIndex >= 0)
                    data[debugIndex] = DBUtil.ReplaceColumnValue(data[debugIndex].ToString().TrimEnd(), ZOS_DebugValues, ZOS_DebugSubst);
            }
            else if (Connection.Type == "DB2") {
                // Origin is translated first, because the PL/SQL check below compares against the
                // translated SQL text.
                if (origIndex >= 0) {
                    data[origIndex] = DBUtil.ReplaceColumnValue(data[origIndex].ToString().TrimEnd(), LUW_OrigValues, LUW_OrigSubst);
                    // An SQL routine whose dialect starts with "PL" is shown as PL/SQL instead;
                    // this needs the DIALECT column, which exists from 9.7 on and only for
                    // functions and procedures.
                    if (data[origIndex].ToString() == userSQL && dialectIndex >= 0 && data[dialectIndex].ToString().StartsWith("PL"))
                        data[origIndex] = userPLSQL;
                }
                if (typeIndex >= 0)
                    data[typeIndex] = DBUtil.ReplaceColumnValue(data[typeIndex].ToString().TrimEnd(), LUW_TypeValues, LUW_TypeSubst);
            }
        }

        /// <summary>
        /// Extra column that shows each node's TypeSummary; its caption and id are both the name
        /// passed in.
        /// </summary>
        sealed class TypeExtraColumn : TrlExtraColumn {
            public TypeExtraColumn(string type) : base(type, true) { }

            public override string Caption { get { return Name; } }

            public override string Id { get { return Name; } }

            /// <summary>
            /// Expects a SubroutineTrl, which is what CreateTrl produces for this list, and returns
            /// the summary text built there.
            /// </summary>
            public override object GetColumnValue(ITrl trl, FastRow row, int currentExtraColumnIndex) {
                var subroutine = trl as SubroutineTrl;
                return subroutine.TypeSummary;
            }
        }

        /// <summary>
        /// Column positions, with -1 meaning not found. GetIndexes fills them once per list, and
        /// both ProcessNewRow and CreateTrl read them.
        /// </summary>
        int origIndex = -1, typeIndex = -1, dialectIndex = -1, specIndex = -1, nameIndex = -1,
          parmIndex = -1, langIndex = -1, ownerIndex = -1, versionIndex = -1, activeIndex = -1,
          debugIndex = -1, versionCountIndex = -1, remarksIndex = -1, textBodyIndex = -1;

        /// <summary>
        /// Assigned only in Init; until then they are null, and a constructor that picks one of
        /// them stores null as its Sql.
        /// </summary>
        static Sql ListAllFunctionsSql;
        static Sql ListAllProceduresSql;
        static Sql ListAllMethodsSql;
        static Sql sqlMethods;
        /// <summary>
        /// Fixed per kind in the constructor; for an unrecognized type they keep their default
        /// values.
        /// </summary>
        readonly int imageIndex;
        readonly string name;
        readonly string m_HelpTopicID;
        /// <summary>
        /// Starts as empty and is overwritten by the parser's type in the constructor.
        /// FilterInfoType reads its first character.
        /// </summary>
        readonly string subroutineType = string.Empty;

        #region Function SQL

        /// <summary>
        /// Lists LUW functions of one schema. The left outer join yields one row per parameter, and
        /// one row with null parameter columns for a routine that has none. The ordering keeps all
        /// rows of one routine together, in parameter order. The parts between {Count(Start)} and
        /// {Count(End)} are the select list, the join and the ordering; the catalog table, the
        /// filter and {Filter} lie outside them.
        /// </summary>
        const string strFunctions =
        @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
  p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
  r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
  r.Language, r.Origin, r.FunctionType, r.Remarks,
  r.subject_typeschema, r.subject_typename, r.text_body_offset,r.valid as Valid,
  p.Length as Length, p.Scale as Scale, r.alter_time {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{Count(End)}
where r.RoutineSchema = ? and r.RoutineType = 'F'
{Filter}
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// Same as the base LUW function query, plus the Owner column.
        /// </summary>
        const string strFunctionsV91 =
           @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
  p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
  r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
  r.Language, r.Origin, r.FunctionType, r.Remarks,
  r.subject_typeschema, r.subject_typename, r.text_body_offset,r.valid as Valid,
  p.Length as Length, p.Scale as Scale, r.Owner, r.alter_time {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{Count(End)}
where r.RoutineSchema = ? and r.RoutineType = 'F'
{Filter}
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// Adds Dialect, which feeds the PL/SQL check, and leaves out routines that belong to a
        /// module.
        /// </summary>
        const string strFunctionsV97 =
          @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.Dialect, r.FunctionType, r.Remarks,
    r.subject_typeschema, r.subject_typename, r.text_body_offset, r.valid as Valid,
    p.Length as Length, p.Scale as Scale, r.Owner, r.alter_time {Count(End)}
  from Syscat.Routines r
  {Count(Start)}
  left outer join Syscat.RoutineParms p on
    (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
  {Count(End)}
  where r.RoutineSchema = ? and r.RoutineType = 'F' and r.RoutineModuleName is NULL
  {Filter}
  {Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
  for fetch only with UR";

        /// <summary>
        /// All-schemas form of the base function query; it has no schema placeholder, so the
        /// constructor binds no parameter.
        /// </summary>
        const string strFunctionsAll =
           @"
      select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
        p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
        r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
        r.Language, r.ORIGIN Origin,
        r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,r.valid as Valid,
        p.Length as Length, p.Scale as Scale, r.alter_time {Count(End)}
      from Syscat.Routines r
      {Count(Start)}
      left outer join Syscat.RoutineParms p on
        (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
      {Count(End)}
      where r.RoutineType = 'F'
      {Filter}
      {Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
      for fetch only with UR";

        /// <summary>
        /// All-schemas form with Dialect and without module routines.
        /// </summary>
        const string strFunctionsAllV97 =
           @"
      select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
        p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
        r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
        r.Language, r.ORIGIN Origin, r.Dialect,
        r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset, r.valid as Valid,
        p.Length as Length, p.Scale as Scale, r.alter_time {Count(End)}
      from Syscat.Routines r
      {Count(Start)}
      left outer join Syscat.RoutineParms p on
        (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
      {Count(End)}
      where r.RoutineType = 'F' and r.RoutineModuleName is NULL
      {Filter}
      {Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
      for fetch only with UR";

        #endregion

        #region Procedure SQL

        /// <summary>
        /// LUW procedures of one schema; the shape matches the function query, but the routine type
        /// is 'P'.
        /// </summary>
        const string strProcedures =
        @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.FunctionType, r.Remarks,
    r.subject_typeschema, r.subject_typename, r.text_body_offset,r.valid as Valid,
    p.Length as Length, p.Scale as Scale, r.alter_time {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{Count(End)}
where r.RoutineSchema = ? and  r.RoutineType = 'P'
{Filter}
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// Same as the base procedure query, plus Owner.
        /// </summary>
        const string strProceduresV91 =
        @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.FunctionType, r.Remarks,
    r.subject_typeschema, r.subject_typename, r.text_body_offset,r.valid as Valid,
    p.Length as Length, p.Scale as Scale, r.Owner, r.alter_time {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{Count(End)}
where r.RoutineSchema = ? and  r.RoutineType = 'P'
{Filter}
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// Adds Dialect and leaves out module routines, like the V97 function query.
        /// </summary>
        const string strProceduresV97 =
        @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
    p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
    r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
    r.Language, r.Origin, r.Dialect, r.FunctionType, r.Remarks,
    r.subject_typeschema, r.subject_typename, r.text_body_offset,r.valid as Valid,
    p.Length as Length, p.Scale as Scale, r.Owner, r.alter_time {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
{Count(End)}
where r.RoutineSchema = ? and  r.RoutineType = 'P' and r.RoutineModuleName is NULL
{Filter}
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// All-schemas procedure list; the column order differs from the per-schema text, but
        /// CreateTrl finds columns by name.
        /// </summary>
        const string strProceduresAll =
        @"
      select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
        p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
        r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
        r.Language, r.Origin, r.valid as Valid,
        r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,
        p.Length as Length, p.Scale as Scale, r.alter_time {Count(End)}
      from Syscat.Routines r
      {Count(Start)}
      left outer join Syscat.RoutineParms p on
        (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
      {Count(End)}
      where r.RoutineType = 'P'
      {Filter}
      {Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
      for fetch only with UR";

        /// <summary>
        /// All-schemas procedures with Dialect and without module routines.
        /// </summary>
        const string strProceduresAllV97 =
        @"
      select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
        p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
        r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
        r.Language, r.Origin, r.Dialect, r.valid as Valid,
        r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,
        p.Length as Length, p.Scale as Scale, r.alter_time {Count(End)}
      from Syscat.Routines r
      {Count(Start)}
      left outer join Syscat.RoutineParms p on
        (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
      {Count(End)}
      where r.RoutineType = 'P' and r.RoutineModuleName is NULL
      {Filter}
      {Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
      for fetch only with UR";

        #endregion

        #region Method SQL

        /// <summary>
        /// Methods of one schema, limited to origins 'E' and 'Q'. Parameters named SELF are dropped
        /// from the join. There is no {Filter} and no alter_time, and LastModifiedTime is never set
        /// for methods.
        /// </summary>
        const string strMethods =
        @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
  p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
  r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
  r.Language, r.Origin,r.valid as Valid,
  r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,
  p.Length as Length, p.Scale as Scale {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and
  p.Rowtype in ('P', 'O', 'B') and
  (p.ParmName is null or SYSIBM.RTRIM(p.ParmName) <> 'SELF')
{Count(End)}
where r.RoutineSchema = ? and r.RoutineType = 'M' and r.Origin in ('E', 'Q')
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// All-schemas form of the method query, with the same SELF and origin restrictions.
        /// </summary>
        const string strMethodsAll =
        @"
select {Count(Start)} r.RoutineSchema as Schema, r.RoutineName as Name,
  p.Ordinal, p.Rowtype, p.TypeSchema as TypeSchema, p.TypeName as TypeName,
  r.RoutineType, r.SpecificName as SpecificName, r.Parm_Count as ParamCountT,
  r.Language, r.Origin,r.valid as Valid,
  r.FunctionType, r.Remarks, r.subject_typeschema, r.subject_typename, r.text_body_offset,
  p.Length as Length, p.Scale as Scale {Count(End)}
from Syscat.Routines r
{Count(Start)}
left outer join Syscat.RoutineParms p on
  (r.RoutineSchema = p.RoutineSchema and r.SpecificName = p.SpecificName) and
  p.Rowtype in ('P', 'O', 'B') and
  (p.ParmName is null or SYSIBM.RTRIM(p.ParmName) <> 'SELF')
{Count(End)}
where r.RoutineType = 'M' and r.Origin in ('E', 'Q')
{Count(Start)} order by r.RoutineSchema, r.RoutineName, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        #endregion

        #region z/OS specific

        //functions
        const string strFunctions_ZOS =
        @"
select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
  p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
  r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, r.Owner, 
  SYSIBM.RTRIM(r.Language) as Language, r.Origin,
  r.Function_Type as FunctionType,
  p.RoutineType, p.DataTypeID, p.SourceTypeID,
  p.Length, p.Scale,
  p.SubType, p.Encoding_Scheme, p.Locator,
  p.Table, p.Table_Colno, r.alteredts {Count(End)}
from Sysibm.SysRoutines r
{Count(Start)}
left outer join Sysibm.SysParms p on
  (r.Schema = p.Schema and r.SpecificName = p.SpecificName) and p.Rowtype in ('B', 'O', 'P')
{Count(End)}
where SYSIBM.RTRIM(r.Schema) = ? and r.RoutineType = 'F'
{Filter}
{Count(Start)} order by r.Schema, r.Name, r.SpecificName, p.Ordinal, p.Table_Colno {Count(End)}
for fetch only with UR";

        /// <summary>
        /// z/OS v9+ functions. The join also matches on version, so each version's parameters stay
        /// with that version, and rows of one routine are ordered by version before parameter
        /// ordinal.
        /// </summary>
        const string strFunctions_ZOSV9 =
           @"
select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
  p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
  r.Version, r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, r.Owner, 
  SYSIBM.RTRIM(r.Language) as Language, r.Origin,
  r.Function_Type as FunctionType,
  r.Active,
  p.RoutineType, p.DataTypeID, p.SourceTypeID,
  p.Length, p.Scale,
  p.SubType, p.Encoding_Scheme, p.Locator,
  p.Table, p.Table_Colno, r.alteredts {Count(End)}
from Sysibm.SysRoutines r
{Count(Start)}
left outer join Sysibm.SysParms p on
  (r.Schema = p.Schema and r.SpecificName = p.SpecificName and r.version = p.version) and p.Rowtype in ('B', 'O', 'P')
{Count(End)}
where SYSIBM.RTRIM(r.Schema) = ? and r.RoutineType = 'F'
{Filter}
{Count(Start)} order by r.Schema, r.Name, r.SpecificName, r.Version, p.Ordinal, p.Table_Colno {Count(End)}
for fetch only with UR";

        /// <summary>
        /// All-schemas z/OS function list; schema names are trimmed in the select list because z/OS
        /// catalog names are blank-padded.
        /// </summary>
        const string strFunctionsAll_ZOS =
        @"
      select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
        p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
        r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, r.Owner,
        SYSIBM.RTRIM(r.Language) as Language , r.Origin,
        r.Function_Type as FunctionType,
        p.RoutineType, p.DataTypeID, p.SourceTypeID,
        p.Length, p.Scale,
        p.SubType, p.Encoding_Scheme, p.Locator,
        p.Table, p.Table_Colno, r.alteredts {Count(End)}
      from Sysibm.SysRoutines r
      {Count(Start)}
      left outer join Sysibm.SysParms p on
        (r.Schema = p.Schema and r.SpecificName = p.SpecificName) and p.RowType in ('B', 'O', 'P')
      {Count(End)}
      where r.RoutineType = 'F'
      {Filter}
      {Count(Start)} order by r.Schema, r.Name, r.SpecificName, p.Ordinal, p.Table_Colno {Count(End)}
      for fetch only with UR";


        /// <summary>
        /// All-schemas z/OS v9+ functions, joining and ordering by version like the per-schema v9
        /// text.
        /// </summary>
        const string strFunctionsAll_ZOSV9 =
        @"
      select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
        p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
        r.Version, r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, r.Owner,
        SYSIBM.RTRIM(r.Language) as Language , r.Origin,
        r.Function_Type as FunctionType,
        r.Active,
        p.RoutineType, p.DataTypeID, p.SourceTypeID,
        p.Length, p.Scale,
        p.SubType, p.Encoding_Scheme, p.Locator,
        p.Table, p.Table_Colno, r.alteredts {Count(End)}
      from Sysibm.SysRoutines r
      {Count(Start)}
      left outer join Sysibm.SysParms p on
        (r.Schema = p.Schema and r.SpecificName = p.SpecificName and r.version = p.version) and p.RowType in ('B', 'O', 'P')
      {Count(End)}
      where r.RoutineType = 'F'
      {Filter}
      {Count(Start)} order by r.Schema, r.Name, r.SpecificName, r.Version, p.Ordinal, p.Table_Colno {Count(End)}
      for fetch only with UR";


        //procedures
        const string strProcedures_ZOS =
        @"
select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
  p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
  r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, r.Owner,
  SYSIBM.RTRIM(r.Language) as Language, r.Origin,
  p.RoutineType, p.DataTypeID, p.SourceTypeID,
  p.Length, p.Scale,
  p.SubType, p.Encoding_Scheme, p.Locator,
  p.Table, p.Table_Colno,
  
  case SYSIBM.RTRIM(r.Language)
  when 'JAVA' then
    case r.JarSchema
    when '' then ''
    else Sysibm.rtrim(r.JarSchema) concat '.'
    end
    concat
    case r.Jar_ID
    when '' then ''
    else Sysibm.rtrim(r.Jar_ID) concat ':'
    end
    concat
    case r.External_name
    when '' then ''
    else Sysibm.rtrim(r.External_Name) concat '.'
    end
    concat
    case r.Class
    when '' then ''
    else Sysibm.rtrim(r.Class)
    end
    concat r.Java_Signature
  else
    r.External_Name
  end as External_Name, r.Collid, r.alteredts {Count(End)}
  
from Sysibm.SysRoutines r
{Count(Start)}
left outer join Sysibm.SysParms p on
  (r.Schema = p.Schema and r.SpecificName = p.SpecificName) and p.Rowtype in ('P', 'O', 'B')
{Count(End)}
where SYSIBM.RTRIM(r.Schema) = ? and r.RoutineType = 'P'
{Filter}
{Count(Start)} order by r.Schema, r.Name, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// z/OS v9+ procedures of one schema. Version_Count is 1 for an inactive version and 0 for
        /// an active one, so the ordering puts the active version first within a specific name. For
        /// Java routines the external name is assembled from jar schema, jar id, external name and
        /// class plus the signature; for example parts S, J, N and C give "S.J:N.C" followed by the
        /// signature.
        /// </summary>
        const string strProcedures_ZOSV9 =
        @"
select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
  p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
  r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName,
  case r.Active
    when 'N' then 1
    else 0
  end as Version_Count,
  r.Parm_Count, r.Owner,
  SYSIBM.RTRIM(r.Language) as Language, r.Origin,
  r.Version, r.Active, r.Debug_Mode,
  p.RoutineType, p.DataTypeID, p.SourceTypeID,
  p.Length, p.Scale,
  p.SubType, p.Encoding_Scheme, p.Locator,
  p.Table, p.Table_Colno,
  case SYSIBM.RTRIM(r.Language)
  when 'JAVA' then
    case r.JarSchema
    when '' then ''
    else Sysibm.rtrim(r.JarSchema) concat '.'
    end
    concat
    case r.Jar_ID
    when '' then ''
    else Sysibm.rtrim(r.Jar_ID) concat ':'
    end
    concat
    case r.External_name
    when '' then ''
    else Sysibm.rtrim(r.External_Name) concat '.'
    end
    concat
    case r.Class
    when '' then ''
    else Sysibm.rtrim(r.Class)
    end
    concat r.Java_Signature
  else
    r.External_Name
  end as External_Name, r.Collid, r.alteredts {Count(End)}

from Sysibm.SysRoutines r
{Count(Start)}
left outer join Sysibm.SysParms p on
  (r.Schema, r.SpecificName, r.Version) = (p.Schema, p.SpecificName, p.Version) and p.Rowtype in ('P', 'O', 'B')
{Count(End)}
where SYSIBM.RTRIM(r.Schema) = ? and r.RoutineType = 'P'
{Filter}
{Count(Start)} order by r.Schema, r.Name, r.SpecificName, Version_Count, r.Version, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// All-schemas z/OS procedures before version 9; the Java external name is assembled the
        /// same way as in the per-schema text.
        /// </summary>
        const string strProceduresAll_ZOS =
        @"
select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
  p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
  r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName, r.Parm_Count, r.Owner,
  SYSIBM.RTRIM(r.Language) as Language, r.Origin,
  p.RoutineType, p.DataTypeID, p.SourceTypeID,
  p.Length, p.Scale,
  p.SubType, p.Encoding_Scheme, p.Locator,
  p.Table, p.Table_Colno,
  case SYSIBM.RTRIM(r.Language)
  when 'JAVA' then
  case r.JarSchema
  when '' then ''
  else Sysibm.rtrim(r.JarSchema) concat '.'
  end
  concat
  case r.Jar_ID
  when '' then ''
  else Sysibm.rtrim(r.Jar_ID) concat ':'
  end
  concat
  case r.External_name
  when '' then ''
  else Sysibm.rtrim(r.External_Name) concat '.'
  end
  concat
  case r.Class
  when '' then ''
  else Sysibm.rtrim(r.Class)
  end
  concat r.Java_Signature
  else
  r.External_Name
  end as External_Name, r.Collid, r.alteredts {Count(End)}

from Sysibm.SysRoutines r
{Count(Start)}
left outer join Sysibm.SysParms p on
  (r.Schema = p.Schema and r.SpecificName = p.SpecificName) and p.Rowtype in ('P', 'O', 'B')
{Count(End)}
where r.RoutineType = 'P'
{Filter}

{Count(Start)} order by r.Schema, r.Name, r.SpecificName, p.Ordinal {Count(End)}
for fetch only with UR";

        /// <summary>
        /// All-schemas z/OS v9+ procedures. The join is on schema, specific name and version, and
        /// the ordering places active versions first.
        /// </summary>
        const string strProceduresAll_ZOSV9 =
           @"
select {Count(Start)} SYSIBM.RTRIM(r.Schema) as Schema, SYSIBM.RTRIM(r.Name) as Name, r.Remarks,
  p.Ordinal, p.Rowtype, SYSIBM.RTRIM(p.TypeSchema) as TypeSchema, SYSIBM.RTRIM(p.TypeName) as TypeName,
  r.RoutineType, SYSIBM.RTRIM(r.SpecificName) as SpecificName,
  case r.Active
    when 'N' then 1
    else 0
  end as Version_Count,
  r.Parm_Count, r.Owner,
  SYSIBM.RTRIM(r.Language) as Language, r.Origin,
  r.Version, r.Active, r.Debug_Mode,
  p.RoutineType, p.DataTypeID, p.SourceTypeID,
  p.Length, p.Scale,
  p.SubType, p.Encoding_Scheme, p.Locator,
  p.Table, p.Table_Colno,
  case SYSIBM.RTRIM(r.Language)
  when 'JAVA' then
  case r.JarSchema
  when '' then ''
  else Sysibm.rtrim(r.JarSchema) concat '.'
  end
  concat
  case r.Jar_ID
  when '' then ''
  else Sysibm.rtrim(r.Jar_ID) concat ':'
  end
  concat
  case r.External_name
  when '' then ''
  else Sysibm.rtrim(r.External_Name) concat '.'
  end
  concat
  case r.Class
  when '' then ''
  else Sysibm.rtrim(r.Class)
  end
  concat r.Java_Signature
  else
  r.External_Name
  end as External_Name, r.Collid, r.alteredts {Count(End)}

from Sysibm.SysRoutines r
{Count(Start)}
left outer join Sysibm.SysParms p on
  (r.Schema, r.SpecificName, r.Version) = (p.Schema, p.SpecificName, p.Version) and p.Rowtype in ('P', 'O', 'B')
{Count(End)}
where r.RoutineType = 'P'
{Filter}
{Count(Start)} order by r.Schema, r.Name, r.SpecificName, Version_Count, r.Version, p.Ordinal {Count(End)}
for fetch only with UR";
        #endregion
    }
}
