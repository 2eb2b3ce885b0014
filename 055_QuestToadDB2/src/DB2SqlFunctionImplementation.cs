/*
 * Lists the bind parameters of DB2 and DB2 for z/OS SQL text. Init registers one shared instance
 * for both connection types. TryEvaluateParameters checks its arguments and calls
 * EvaluateParameters, which returns an empty array when the text holds none of the marker
 * characters. Otherwise GetParameterDirections uses the QP5 parser and a catalog query to link
 * each argument of a CALL statement to the procedure's own parameter metadata by source offset. A
 * regex scan then collects named markers, ? markers and {…{view(args)}} references, recursing into
 * view statements and argument text. It skips quoted text and comments, drops duplicate names, and
 * hands the result to ParamParser.GetDBTypes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using IBM.Data.DB2;
using Quest.FastData;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.DB2.Settings;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.Loading;
using Quest.Toad.Parser;
using Quest.Toad.Util;
using Quest.Toad.VirtualViews;

namespace Quest.Toad.DB2
{
    [DB2InitStep]
    public class DB2SqlFunctionImplementation : ISqlFunctionImplementation
    {
        #region private fields

        /// <summary>
        /// Group 1 captures the name inside {…{name(args)}} and group 2 its arguments. Group 3
        /// consumes quoted strings, bracketed names and block or line comments, so markers inside
        /// them never count. Group 4 is a bare ?.
        /// </summary>
        private const string parseString = @"(?:(?:\{.*?\{([^\}\(]+)(?:\((.*?)\))?\}\})|((?:""[^""]*"")|(?:'(?:[^'])*')|(?:\[[^\]]*\])|(?:\/\*.*?\*\/)|(?:(?:--[^\n]*)|(?:\/\/[^\n]*)(?:\n|$)))|(\?)";
        private const string bindDB2Group = @"|(((?<![\@\w])@[a-zA-Z_][\w]*)|((?<![\:\w])\:\s*[a-zA-Z_]\w*)))";
        /// <summary>
        /// Built on first use by GetEvaluationRegex and then shared by every call.
        /// </summary>
        private static Regex Db2EvaluationRegex;

        private static readonly Shell QP5Shell;

        /// <summary>
        /// Runs once, before first use of the class, so the DB2-language QP5 shell exists before
        /// any CALL statement is parsed.
        /// </summary>
        static DB2SqlFunctionImplementation()
        {
            Shell.Init(0);
            ParserShell.SetQp5SystemMessage();
            QP5Shell = new Shell(Language.IBM_DB2);
            QP5Shell.SetParseInfoVersion(ParseInfoVersion.DBMS);
        }

        #endregion

        /// <summary>
        /// Pairs the source offset of a CALL argument's identifier with the procedure parameter at
        /// the same position; an argument without an identifier gets offset -1, so it never matches
        /// a regex position.
        /// </summary>
        private class SpParmDirection
        {
            public int Offset { get; set; }
            public DB2Parameter DB2Parameter { get; set; }
        }

        /// <summary>
        /// The same instance serves both "DB2" and "DB2ZOS", the only two types GetEvaluationRegex
        /// accepts.
        /// </summary>
        public static void Init()
        {
            var sqlFunctionImplementation = new DB2SqlFunctionImplementation();
            SqlFunction.RegisterImplementationForConnectionType("DB2", sqlFunctionImplementation);
            SqlFunction.RegisterImplementationForConnectionType("DB2ZOS", sqlFunctionImplementation);
        }

        #region ISqlFunctionImplementation Members

        /// <summary>
        /// Throws on a null connection or null SQL; otherwise it always returns true.
        /// </summary>
        bool ISqlFunctionImplementation.TryEvaluateParameters(IConnection connection, string sql, out IDataParameter[] parameters)
        {
            if (connection == null)
                throw new ArgumentNullException("connection");
            if (sql == null)
                throw new ArgumentNullException("sql");

            parameters = EvaluateParameters(connection, sql);

            return true;
        }

        #endregion
        /// <summary>
        /// evaluate parameters based on the provided SQL.
        /// </summary>
        static IDataParameter[] EvaluateParameters(IConnection connection, string sql)
        {
            // Fast path: without :, ?, @ or { nothing can yield a parameter, so the parser and
            // catalog query are skipped; recursive calls for views take this path too.
            if (sql.IndexOfAny(new[] { ':', '?', '@', '{' }) < 0)
                return new IDataParameter[0];
            // May be null; EvaluateParameters then creates plain string parameters only.
            var parameters = GetParameterDirections(sql, connection);
            return EvaluateParameters(connection, sql, parameters);
        }

        private static IList<SpParmDirection> GetParameterDirections(string sql, IConnection connection)
        {
            IEnumerator e = QP5Shell.Chunks(sql).GetEnumerator();
            e.MoveNext(); //skip over ALL, we just want the list
            // Only this one chunk is examined; if it is not a CALL statement there is no direction
            // information.
            Chunk c = (Chunk)(e.Current);
            if (c == null || c.ChunkType != ChunkTypes.CP_CALL_STATEMENT)
                return null;

            var dirList = new List<SpParmDirection>();
            string schema = null;
            string name = null;
            if (c.ChunkType == ChunkTypes.CP_CALL_STATEMENT)
            {
                // Source positions are requested so that each identifier token carries an offset
                // comparable to the regex match index.
                string parseInfo = c.ParseInfoAsString(ParseInfoFlag.INCLUDE_SOURCE_POSITION_IN_XML);
                var doc = new XPathDocument(new StringReader(parseInfo));
                XPathNavigator nav = doc.CreateNavigator();
                XPathExpression nameExpr = nav.Compile("/PARSEINFO/CHUNK/CALL/QNAME/IDENTIFIER/@value");
                XPathNodeIterator iter = nav.Select(nameExpr);
                var names = new System.Collections.Generic.List<string>(3);
                // Each name part goes through RealObjectName. For CALL MYSCHEMA.MYPROC(:a, ?) the
                // list is [MYSCHEMA, MYPROC], so name becomes MYPROC and schema MYSCHEMA.
                foreach (XPathItem item in iter)
                    names.Add(item.Value.RealObjectName());
                if (names.Count > 0)
                {
                    name = names[names.Count-1];
                    if (names.Count > 1)
                        schema = names[0];
                }
                XPathExpression paramListExpr =
                    nav.Compile("/PARSEINFO/CHUNK/CALL/QNAME/PARAM_LIST/PARAM");
                iter = nav.Select(paramListExpr);
                // One entry per argument. If an identifier has no offset attribute, Offset keeps
                // its default of 0.
                foreach (XPathNavigator paramNav in iter)
                {
                    var dir = new SpParmDirection();
                    XPathNavigator identifierNav = paramNav.SelectSingleNode("QNAME//IDENTIFIER/TOKEN");
                    if (identifierNav != null)
                    {
                        var tokenNav = identifierNav.SelectSingleNode("@offset");
                        if (tokenNav != null)
                        {
                            dir.Offset = tokenNav.ValueAsInt;
                        }
                    }
                    else
                        dir.Offset = -1;    //"SYSIBM.DSNWLM_SUP_WLMENV"
                    dirList.Add(dir);
                }
            }
            string query;
            // LUW reads SYSCAT.ROUTINES and selects the module name only from V97 on. z/OS reads
            // SYSIBM.SYSROUTINES and selects VERSION only from V9 on. Older versions get an empty
            // literal under the same alias, so the row can be read by one column name.
            if (connection.IsLuw())
            {
                query = $@"
SELECT r.ROUTINESCHEMA AS SCHEMA, r.SPECIFICNAME, {(connection.Version >= Constants.Versions.V97 ? "r.ROUTINEMODULENAME" : @"'' AS ROUTINEMODULENAME")}
FROM SYSCAT.ROUTINES r
WHERE r.ROUTINENAME = ?
    AND r.ROUTINETYPE = 'P'
    AND PARM_COUNT = ?
    {(schema != null ? "AND r.ROUTINESCHEMA = ?" : "")}";
            }
            else
            {
                query = $@"
SELECT r.SCHEMA, r.SPECIFICNAME, {(connection.Version >= Constants.Versions.V9 ? "r.VERSION" : @"'' AS VERSION")}
FROM SYSIBM.SYSROUTINES r
WHERE r.NAME = ?
    AND r.ROUTINETYPE = 'P'
    AND PARM_COUNT = ?
    {(schema != null ? "AND r.SCHEMA = ?" : "")}";

            }
            // Values bind positionally: routine name, the CALL argument count, then the schema,
            // whose marker is present only when the call was qualified.
            var details = connection.ExecuteQuery(query, name, dirList.Count, schema);
            // A missing routine or several matches, such as the same unqualified name in more than
            // one schema, give no direction information.
            if (details.Rows.Count != 1)
                return null;
            
            FastRow detailRow = details.Rows[0];
            // VERSION is passed only for z/OS and the module name only for LUW, matching the
            // column each query selected.
            SubroutineTrl sRoutine = (SubroutineTrl)SubroutineTrl.CreateTrl(connection, "PROCEDURE",
                                                               detailRow["SCHEMA"].ToString(), detailRow["SPECIFICNAME"].ToString(),
                                                               name, string.Empty/*routineType*/,
                                                               connection.IsZos() ? Convert.ToString(detailRow["VERSION"]) : string.Empty,
                                                               connection.IsLuw() ? Convert.ToString(detailRow["ROUTINEMODULENAME"]) : string.Empty,
                                                               string.Empty /*routineRange */,
                                                               string.Empty/*routineInput */);

            // Build parameters (only metadata, not actual parameters)
            DB2Parameter[] storedParams = SubroutineTrl.GetRunParameters(sRoutine, true);
            if (storedParams.Length != dirList.Count)   //overload
                return null;

            // Pairs arguments by position: the i-th CALL argument receives the i-th stored
            // parameter.
            for (int i = 0; i < dirList.Count; i++)
                dirList[i].DB2Parameter = storedParams[i];
            return dirList;
        }

        #region Static methods
        static IDataParameter[] EvaluateParameters(IConnection connection, string sql, IList<SpParmDirection> callParameters)
        {
            // Walks every regex match from left to right, so unnamedIndex follows marker order in
            // the text.
            Regex regex = GetEvaluationRegex(connection.Type);
            Match match = regex.Match(sql);
            ArrayList parameterList = new ArrayList();
            int unnamedIndex = 0;
            while (match.Success)
            {
                if (match.Groups[1].Success)
                {
                    // {ODBC {object(params)}}
                    if (!match.Groups[2].Success)
                    {
                        // A reference without an argument list resolves a Toad view by name and
                        // takes the parameters of its statement. A name unknown to FindView adds
                        // nothing.
                        VirtualViews.ToadView.ToadViewTrl viewTrl = VirtualViews.ToadView.ToadViewScheme.FindView(match.Groups[1].Value);
                        if (viewTrl != null)
                        {
                            IDataParameter[] parameters = EvaluateParameters(connection, viewTrl.Statement);
                            foreach (IDataParameter newParameter in parameters)
                            {
                                bool found = false;
                                foreach (IDataParameter currentParameter in parameterList)
                                {
                                    // This merge compares names case-sensitively, unlike the
                                    // case-insensitive check for direct markers below.
                                    if (currentParameter.ParameterName == newParameter.ParameterName)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                    parameterList.Add(newParameter);
                            }
                        }
                    }
                    else
                    {
                        // With an argument list, the parameters come from the argument text
                        // itself, not from the view.
                        IDataParameter[] parameters = EvaluateParameters(connection, match.Groups[2].Value);
                        foreach (IDataParameter newParameter in parameters)
                        {
                            bool found = false;
                            foreach (IDataParameter currentParameter in parameterList)
                            {
                                if (currentParameter.ParameterName == newParameter.ParameterName)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                                parameterList.Add(newParameter);
                        }
                    }

                }
                else
                {
                    // A group 3 match (string or comment) sets neither group 4 nor 5, so
                    // parameterName stays null and nothing is added.
                    string parameterName = null;
                    string sourceColumn = null;
                    int offset = -1;
                    if (match.Groups[5].Success)
                    {
                        sourceColumn = match.Groups[5].Value;
                        // The :NEW/:OLD exemption applies only to "DB2", not "DB2ZOS"; an ignored
                        // marker still records its offset but adds no parameter.
                        var ignore = connection.Type == "DB2" ? IgnoreDb2Parameter(sql, sourceColumn) : false;
                        if (!ignore)
                        {
                            parameterName = connection.ParameterName(match.Groups[5].Value);
                            // Named markers also advance unnamedIndex. In WHERE a = :x AND b = ?,
                            // :x raises it to 1, so the ? receives UnnamedBinding(1).
                            unnamedIndex += 1;
                        }
                        offset = match.Groups[5].Index;
                    }
                    else if (match.Groups[4].Success)
                    {
                        string name = connection.UnnamedBinding(unnamedIndex);
                        parameterName = connection.ParameterName(name);
                        unnamedIndex += 1;
                        offset = match.Groups[4].Index;
                    }

                    bool found = false;
                    // A name equal to "?" skips the duplicate check, so each such marker adds its
                    // own parameter.
                    if (null != parameterName && !parameterName.Equals("?"))
                    {
                        foreach (IDataParameter currentParameter in parameterList)
                        {
                            // A temporary parameter holds the name for each comparison and is
                            // disposed in finally; names are compared ignoring case, so :ID and
                            // :id become one parameter.
                            IDataParameter newParameter = connection.CreateParameter();
                            newParameter.ParameterName = parameterName;
                            newParameter.SourceColumn = sourceColumn;
                            try
                            {
                                if (string.Compare(currentParameter.ParameterName, newParameter.ParameterName, true) == 0)
                                {
                                    found = true;
                                    break;
                                }
                            }
                            finally
                            {
                                (newParameter as IDisposable)?.Dispose();
                            }
                        }
                    }
                    if (!found && !string.IsNullOrEmpty(parameterName))
                    {
                        // New parameters default to DbType.String, and ParamParser.GetDBTypes
                        // settles the final types.
                        IDataParameter newParameter = connection.CreateParameter();
                        newParameter.DbType = DbType.String;
                        if (sourceColumn != null)
                            newParameter.SourceColumn = sourceColumn;
                        newParameter.ParameterName = parameterName;
                        if (null != callParameters)
                        {
                            // When a CALL argument's parser offset equals this match's index, the
                            // procedure's metadata parameter replaces the string parameter and
                            // takes the marker's name.
                            SpParmDirection dir = callParameters.FirstOrDefault(p => p.Offset == offset);
                            if (null != dir)
                            {
                                newParameter = dir.DB2Parameter;
                                newParameter.ParameterName = parameterName;
                            }
                        }
                        parameterList.Add(newParameter);
                    }
                }
                match = match.NextMatch();
            }
            return ParamParser.GetDBTypes((IDataParameter[])parameterList.ToArray(typeof(IDataParameter)), connection, sql);
        }

        /// <summary>
        /// Both DB2 types share one regex; any other type throws NotSupportedException.
        /// </summary>
        static Regex GetEvaluationRegex(string connectionType)
        {
            switch (connectionType)
            {
                case "DB2":
                case "DB2ZOS":
                    if (Db2EvaluationRegex == null)
                        Db2EvaluationRegex = new Regex(parseString + bindDB2Group, RegexOptions.Singleline);
                    return Db2EvaluationRegex;
            }
            throw new NotSupportedException();
        }

        static bool IgnoreDb2Parameter(string sql, string originalName)
        {
            // Only the ends are trimmed, so ": new" (allowed by group 5) becomes ": NEW" and is
            // not exempted.
            var name = originalName.Trim().ToUpperInvariant();

            // :NEW and :OLD are row variable-style parameters which have a special meaning in Db2.

            if ((name == ":NEW" || name == ":OLD"))
            {
                // The text must start, after optional whitespace, with ALTER, CREATE or CREATE OR
                // REPLACE followed by TRIGGER. For example, :new.col in CREATE TRIGGER T1 … is
                // then skipped.
                if (Regex.IsMatch(sql, @"^\s*(ALTER|(CREATE(\s+OR\s+REPLACE)?))\s+TRIGGER\s", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
