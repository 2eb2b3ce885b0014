/*
 * Works out the bind parameters of SQL text run on an ASE connection and tries to give each one a
 * database type. TryEvaluateParameters first scans the text with a regular expression. It collects
 * '?' markers, colon-prefixed names and '@name = ?' arguments into a dictionary keyed by character
 * offset, typing them from DECLARE statements and named procedure arguments. It then parses the
 * text again, lines up parameters inside procedure or function calls with the routine's parameter
 * list by offset, and copies DbType and Direction from the routine metadata. Every parameter,
 * typed or not, finally goes through ParamParser.GetDBTypes in offset order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Parser;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Sybase.Data.AseClient;
using iAnywhere.Data.SQLAnywhere;
using System.Data.Common;

namespace Quest.Toad.SAP
{
    /// <summary>
    /// Holds no instance state: each call builds its own regex, dictionaries and parse info, so the
    /// one registered instance can serve every connection.
    /// </summary>
    public class SAPSqlFunctionImplementation : ISqlFunctionImplementation
    {
        private const string parseString = "(?:(?:\\{.*?\\{([^\\}\\(]+)(?:\\((.*?)\\))?\\}\\})|((?:\"[^\"]*\")|(?:'(?:[^'])*')|(?:\\[[^\\]]*\\])|(?:\\/\\*.*?\\*\\/)|(?:(?:--[^\\n]*)|(?:\\/\\/[^\\n]*)(?:\\n|$)))|(\\?)|((?<![\\:a-zA-Z0-9_])\\:[a-zA-Z_][a-zA-Z_0-9]*(?:\\.[a-zA-Z0-9_][a-zA-Z_0-9]*)?(?:(?=[^\\.a-zA-Z0-9])|$)))|(?:(?:,| +)(@[a-zA-Z0-9@_#]+) *= *\\?)";

        /// <summary>
        /// Flag set passed to ParseInfo whenever call or function-call structure is read; DECLARE
        /// parsing uses ParseInfoFlag.None instead.
        /// </summary>
        private const ParseInfoFlag callParseInfoFlags = (ParseInfoFlag)0x23800000;

        public static void Init()
        {
            // Registered under the connection type key "ASE"; this single instance is shared.
            SqlFunction.RegisterImplementationForConnectionType("ASE", new SAPSqlFunctionImplementation());
        }

        /// <summary>
        /// Gives the database to look routines up in when a call names none: the active editor's
        /// selected database if the active document is an EditorForm, otherwise the connection's
        /// last schema. It reads UI state, so the result depends on which document is active at
        /// call time.
        /// </summary>
        private string GetSchemaName(IConnection connection)
        {
            EditorForm mdiChild = Global.MainForm.ActiveDocument as EditorForm;
            if (mdiChild != null)
                return mdiChild.SelectedDatabase;
            else
                return connection.LastSchema;
        }

        /// <summary>
        /// Reads the CALL/QNAME node of a procedure-call piece: a small state machine walks its
        /// children to split the dotted name, then takes the arguments from the PARAM_LIST child.
        /// Returns null when the name has an unexpected shape or no PARAM_LIST follows it. With a
        /// dictionary, each PARAM yields one entry (the parameter found at its offset, or null), so
        /// list positions match argument positions. With null, only named 'name = ...' arguments
        /// yield new parameters, which carry just the name.
        /// </summary>
        private List<IDataParameter> GetParametersFromProcCall(IConnection connection, IDictionary<int, IDataParameter> positionParameterDict,
            IParsable piece, out string schemaName, out string ownerName, out string procedureName)
        {
            schemaName = null;
            ownerName = null;
            procedureName = null;
            XmlDocument info = piece.ParseInfo(callParseInfoFlags);

            ProcCallParsingSteps step = ProcCallParsingSteps.Begin;
            List<IDataParameter> retVal = new List<IDataParameter>();
            XmlNode paramNode = null;

            // Only the first QNAME under CALL is read; without one the piece is not treated as a
            // call.
            XmlNode nameNode = info.SelectSingleNode("/PARSEINFO/PIECE/CALL/QNAME");
            if (nameNode == null) return null;

            // Example: 'db.dbo.p(...)' ends with schema db, owner dbo, procedure p; 'dbo.p(...)'
            // with owner dbo, procedure p; 'p(...)' with procedure p only; 'db..p(...)' with
            // schema db, procedure p and a null owner.
            foreach (XmlNode child in nameNode.ChildNodes)
            {
                switch (step)
                {
                    case ProcCallParsingSteps.Begin:
                        if (child.Name == "IDENTIFIER")
                        {
                            schemaName = child.Attributes["value"].Value;
                            step = ProcCallParsingSteps.SchemaName;
                        }
                        else
                            return null;

                        break;
                    case ProcCallParsingSteps.SchemaName:
                        if (child.Name == "TOKEN" && child.Attributes["value"].Value == ".")
                        {
                            step = ProcCallParsingSteps.DotSeparator1;
                        }
                        else
                        {
                            if (child.Name == "PARAM_LIST")
                            {
                                // One identifier followed by the argument list: what was taken as
                                // the schema is really the procedure name.
                                procedureName = schemaName;
                                schemaName = null;
                                paramNode = child;
                                step = ProcCallParsingSteps.Parameters;
                            }
                            else
                                return null;
                        }

                        break;
                    case ProcCallParsingSteps.DotSeparator1:
                        if (child.Name == "IDENTIFIER")
                        {
                            ownerName = child.Attributes["value"].Value;
                            step = ProcCallParsingSteps.OwnerName;
                        }
                        else if (child.Name == "TOKEN" && child.Attributes["value"].Value == ".")
                        {
                            // Two dots in a row, as in 'db..p', leave the owner null.
                            step = ProcCallParsingSteps.DotSeparator2;
                        }
                        else
                            return null;

                        break;
                    case ProcCallParsingSteps.OwnerName:
                        if (child.Name == "TOKEN" && child.Attributes["value"].Value == ".")
                        {
                            step = ProcCallParsingSteps.DotSeparator2;
                        }
                        else
                        {
                            if (child.Name == "PARAM_LIST")
                            {
                                // Two identifiers: they shift down, the first becoming the owner
                                // and the second the procedure.
                                procedureName = ownerName;
                                ownerName = schemaName;
                                schemaName = null;
                                paramNode = child;
                                step = ProcCallParsingSteps.Parameters;
                            }
                            else
                                return null;
                        }

                        break;
                    case ProcCallParsingSteps.DotSeparator2:
                        if (child.Name == "IDENTIFIER")
                        {
                            procedureName = child.Attributes["value"].Value;
                            step = ProcCallParsingSteps.ProcedureName;
                        }
                        else
                            return null;

                        break;
                    case ProcCallParsingSteps.ProcedureName:
                        if (child.Name == "PARAM_LIST")
                        {
                            paramNode = child;
                            step = ProcCallParsingSteps.Parameters;
                        }
                        else
                            return null;

                        break;
                    // Once Parameters is reached, any further children are ignored.
                    default:
                        break;
                }
            }

            if (paramNode != null)
            {
                foreach (XmlNode node in paramNode)
                {
                    if (node.Name != "PARAM")
                        continue;

                    // Named mode, used by ParseDeclaredVariables: positional arguments are left
                    // out entirely rather than added as null.
                    if (positionParameterDict == null)
                    {
                        XmlNode paramNameToken = node.SelectSingleNode("PARAM_NAME/TOKEN");
                        if (paramNameToken != null && paramNameToken.Attributes["value"].Value == "=")
                        {
                            XmlNode paramName = node.SelectSingleNode("PARAM_NAME/QNAME");
                            if (paramName != null)
                            {
                                // Created with no name or value; only the argument name is set,
                                // and types are filled in later by matching that name.
                                IDataParameter parameter =
                                    connection.CreateParameter(null, null);
                                parameter.ParameterName = paramName.Attributes["value"].Value;
                                retVal.Add(parameter);
                            }
                        }
                    }
                    else
                    {
                        // The PARAM node's offset is looked up among the keys EvaluateParameters
                        // built from character positions; a miss adds null to hold the slot.
                        XmlAttribute offsetAttribute = node.Attributes["offset"];
                        int offset;
                        if (offsetAttribute != null && int.TryParse(offsetAttribute.Value, out offset) &&
                            positionParameterDict.ContainsKey(offset))
                        {
                            retVal.Add(positionParameterDict[offset]);
                        }
                        else
                        {
                            retVal.Add(null);
                        }
                    }
                }

                // A PARAM_LIST with no PARAM children gives an empty list, which
                // GetDBTypesForProcedureCall rejects.
                return retVal;
            }

            return null;
        }

        /// <summary>
        /// Resolves the procedure through the TRL scheme and copies DbType and Direction from its
        /// parameter metadata onto dataParams. Positionally, the n-th metadata entry goes to the
        /// n-th slot, and a null slot still uses up an entry; by name, entries are matched on
        /// ParameterName. Returns false for a non-Sybase provider, an empty list, a positional list
        /// of only nulls, or an unresolved procedure. Returns true once the procedure is found,
        /// even if nothing matched.
        /// </summary>
        private bool GetDBTypesForProcedureCall(IConnection connection, string schemaName, string ownerName, string procedureName,
            List<IDataParameter> dataParams, bool matchParamsByName)
        {
            // List<T>.Enumerator is a struct, so it is kept in this local and advanced in place; a
            // copy would advance a separate cursor.
            List<IDataParameter>.Enumerator enumerator = default(List<IDataParameter>.Enumerator);
            Dictionary<string, IDataParameter> dataParamsDict = null;
            if (!(connection.Provider is SybaseProvider && dataParams.Count > 0)) return false;

            if (!matchParamsByName)
            {
                if (!dataParams.Exists(x => x != null))
                    return false;

                enumerator = dataParams.GetEnumerator();
                // Positioned on the first slot so Current lines up with the first metadata entry.
                enumerator.MoveNext();
            }
            else
            {
                dataParamsDict = new Dictionary<string, IDataParameter>();
                // Null entries are dropped; for duplicate names the last one wins.
                dataParams.ForEach(x =>
                {
                    if (x != null)
                    {
                        dataParamsDict[x.ParameterName] = x;
                    }
                });
            }

            // When the call names no database, the active editor's database or the connection's
            // last schema is used.
            ProcedureTrl procedure = ((TrlScheme)connection.Scheme).ImplementTrl("STOREDPROC",
                schemaName ?? GetSchemaName(connection), procedureName, string.Empty, ownerName, connection) as ProcedureTrl;
            if (procedure != null)
            {
                foreach (IDataParameter p in (connection as SybaseConnection).ObtainProcedureParameters(procedure))
                {
                    if (!matchParamsByName)
                    {
                        if (enumerator.Current != null)
                        {
                            enumerator.Current.DbType = p.DbType;
                            enumerator.Current.Direction = p.Direction;
                        }

                        // Stops when the list runs out, so extra metadata entries are ignored; if
                        // metadata runs out first, the remaining slots keep their types. Example:
                        // slots [p1, null, p3] against metadata (a, b, c, d) give p1 a's type,
                        // skip b, give p3 c's type, then stop.
                        if (!enumerator.MoveNext())
                            break;
                    }
                    else
                    {
                        IDataParameter existingParameter;
                        if (dataParamsDict.TryGetValue(p.ParameterName, out existingParameter))
                        {
                            existingParameter.DbType = p.DbType;
                            existingParameter.Direction = p.Direction;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Positional counterpart for function calls: the n-th function parameter's DbType and
        /// Direction go to the n-th slot, and null slots are skipped. Returns true only when every
        /// slot was reached. An empty list, a non-Sybase provider, an unresolved function, or a
        /// function with fewer parameters than slots gives false. Example: two slots against three
        /// function parameters return true after the second; two slots against one return false,
        /// though the first slot is still typed.
        /// </summary>
        private bool GetDBTypesForFunctionCall(IConnection connection, string schemaName, string ownerName, string functionName,
            List<IDataParameter> dataParams)
        {
            List<IDataParameter>.Enumerator enumerator = dataParams.GetEnumerator();

            // An empty list returns false without looking up any metadata.
            if (enumerator.MoveNext())
            {
                if (connection.Provider is SybaseProvider)
                {
                    FunctionTrl function = ((TrlScheme)connection.Scheme).ImplementTrl("FUNCTION",
                        schemaName ?? GetSchemaName(connection), functionName, string.Empty, ownerName, connection) as FunctionTrl;
                    if (function != null)
                    {
                        foreach (var p in (connection as SybaseConnection).ObtainFunctionParameters(function))
                        {
                            if (enumerator.Current != null)
                            {
                                enumerator.Current.DbType = p.DbType;
                                enumerator.Current.Direction = p.Direction;
                            }

                            if (!enumerator.MoveNext())
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Treats a QNAME node as a possible function call: its children must be one to three
        /// identifiers joined by '.' tokens, then a '(' token, then a PARAM_LIST. Names shift the
        /// same way as in GetParametersFromProcCall. The first PARAM_LIST returns one entry per
        /// PARAM, either the parameter at its offset or null. Any other shape, such as a plain
        /// 't.col' reference that ends before '(', returns null. positionParameterDict must not be
        /// null.
        /// </summary>
        private List<IDataParameter> GetParametersFromFuncCall(IDictionary<int, IDataParameter> positionParameterDict,
            XmlNode functionCallCandidate, out string schemaName, out string ownerName, out string functionName)
        {
            schemaName = null;
            ownerName = null;
            functionName = null;

            FuncCallParsingSteps step = FuncCallParsingSteps.Begin;
            List<IDataParameter> retVal = new List<IDataParameter>();

            foreach (XmlNode child in functionCallCandidate.ChildNodes)
            {
                switch (step)
                {
                    case FuncCallParsingSteps.Begin:
                        if (child.Name == "IDENTIFIER")
                        {
                            schemaName = child.Attributes["value"].Value;
                            step = FuncCallParsingSteps.SchemaName;
                        }
                        else
                            return null;

                        break;
                    case FuncCallParsingSteps.SchemaName:
                        if (child.Name == "TOKEN")
                        {
                            string tokenValue = child.Attributes["value"].Value;
                            if (tokenValue == ".")
                            {
                                step = FuncCallParsingSteps.DotSeparator1;
                            }
                            else if (tokenValue == "(")
                            {
                                // 'f(': the single identifier is the function name.
                                functionName = schemaName;
                                schemaName = null;
                                step = FuncCallParsingSteps.LeftBracket;
                            }
                            else
                                return null;
                        }
                        else
                            return null;

                        break;
                    case FuncCallParsingSteps.DotSeparator1:
                        if (child.Name == "IDENTIFIER")
                        {
                            ownerName = child.Attributes["value"].Value;
                            step = FuncCallParsingSteps.OwnerName;
                        }
                        else if (child.Name == "TOKEN" && child.Attributes["value"].Value == ".")
                        {
                            step = FuncCallParsingSteps.DotSeparator2;
                        }
                        else
                            return null;

                        break;
                    case FuncCallParsingSteps.OwnerName:
                        if (child.Name == "TOKEN")
                        {
                            string tokenValue = child.Attributes["value"].Value;
                            if (tokenValue == ".")
                            {
                                step = FuncCallParsingSteps.DotSeparator2;
                            }
                            else if (tokenValue == "(")
                            {
                                // 'o.f(': the first identifier is the owner and the second is the
                                // function.
                                functionName = ownerName;
                                ownerName = schemaName;
                                schemaName = null;
                                step = FuncCallParsingSteps.LeftBracket;
                            }
                            else
                                return null;
                        }
                        else
                            return null;

                        break;
                    case FuncCallParsingSteps.DotSeparator2:
                        if (child.Name == "IDENTIFIER")
                        {
                            functionName = child.Attributes["value"].Value;
                            step = FuncCallParsingSteps.FunctionName;
                        }
                        else
                            return null;

                        break;
                    case FuncCallParsingSteps.FunctionName:
                        if (child.Name == "TOKEN" && child.Attributes["value"].Value == "(")
                        {
                            step = FuncCallParsingSteps.LeftBracket;
                        }
                        else
                            return null;
                        break;
                    case FuncCallParsingSteps.LeftBracket:
                        // Returns here, so children after the argument list are not examined.
                        if (child.Name == "PARAM_LIST")
                        {
                            foreach (XmlNode param in child.ChildNodes)
                            {
                                if (param.Name != "PARAM")
                                    continue;

                                XmlAttribute offsetAttribute = param.Attributes["offset"];
                                int offset;
                                if (offsetAttribute != null && int.TryParse(offsetAttribute.Value, out offset) &&
                                    positionParameterDict.ContainsKey(offset))
                                {
                                    retVal.Add(positionParameterDict[offset]);
                                }
                                else
                                {
                                    retVal.Add(null);
                                }

                            }
                            return retVal;
                        }

                        return null;
                    default:
                        return null;
                }
            }
            // Reached when the children end before an argument list.
            return null;
        }

        /// <summary>
        /// Second pass: parses the SQL into chunks and pieces. Procedure-call pieces are matched
        /// with GetParametersFromProcCall and typed positionally; in every other piece, each QNAME
        /// element is tried as a function call. Typing works by changing the parameter objects held
        /// in positionParameterDict, which then go in offset order to ParamParser.GetDBTypes. Any
        /// exception stops the matching and passes the same parameters, with whatever types were
        /// already set, to ParamParser.GetDBTypes.
        /// </summary>
        private IDataParameter[] GetDBTypes(SortedDictionary<int, IDataParameter> positionParameterDict, IConnection connection,
            string sql)
        {
            try
            {
                string schemaName = null;
                string ownerName = null;
                string procedureName = null;

                // With no parameters there is nothing to match, so parsing is skipped.
                if (positionParameterDict.Count > 0)
                {
                    foreach (IParserChunk chunk in ((Connection)connection).Parser.Chunks(sql))
                    {
                        foreach (IParsable piece in chunk.Pieces)
                        {
                            if (piece.ChunkType == ChunkTypes.PCALL)
                            {
                                List<IDataParameter> callParams = GetParametersFromProcCall(connection, positionParameterDict, piece,
                                    out schemaName, out ownerName, out procedureName);

                                if (callParams != null)
                                    GetDBTypesForProcedureCall(connection, schemaName, ownerName, procedureName, callParams, false);
                            }
                            else
                            {
                                XmlDocument info = piece.ParseInfo(callParseInfoFlags);

                                // GetElementsByTagName finds QNAME nodes at any depth, so calls
                                // nested inside expressions are also tried.
                                foreach (XmlNode functionCallCandidate in info.GetElementsByTagName("QNAME"))
                                {
                                    List<IDataParameter> funcCallParams = GetParametersFromFuncCall(positionParameterDict, functionCallCandidate,
                                    out schemaName, out ownerName, out procedureName);

                                    if (funcCallParams != null)
                                        GetDBTypesForFunctionCall(connection, schemaName, ownerName, procedureName, funcCallParams);
                                }
                            }
                        }
                    }
                }

                // SortedDictionary yields values in ascending offset order, which is the order the
                // parameters appear in the text.
                return ParamParser.GetDBTypes(
                    positionParameterDict.Select(x => x.Value).ToArray(),
                    connection, sql, false
                );
            }
            catch
            {
                return ParamParser.GetDBTypes(
                    positionParameterDict.Select(x => x.Value).ToArray(),
                    connection, sql, false
                );
            }
        }

        private SortedDictionary<int, System.Data.IDataParameter> EvaluateParameters(IConnection connection, string sql)
        {
            Regex r = new Regex(parseString, RegexOptions.Singleline);
            // Built before the scan so that '@name = ?' matches can be typed; it parses the whole
            // text separately.
            Dictionary<string, Tuple<string, string>> declaredVariableDict = ParseDeclaredVariables(connection, sql);
            Match m = r.Match(sql);
            SortedDictionary<int, IDataParameter> parametersByOffset = new SortedDictionary<int, IDataParameter>();
            HashSet<string> addedParams = new HashSet<string>();
            while (m.Success)
            {
                if (m.Groups[1].Success)
                {
                    string oledbPart = null;
                    if (m.Groups[2].Success)
                        oledbPart = m.Groups[2].Value;

                    if (oledbPart != null)
                    {
                        // The argument text of a braced escape is scanned on its own by recursion.
                        // Every '?' is kept, and only named parameters not already seen are kept,
                        // so a repeated name keeps its first position.
                        foreach (var pair in EvaluateParameters(connection, oledbPart))
                        {
                            if (pair.Value.ParameterName == "?" || !addedParams.Contains(pair.Value.ParameterName))
                            {
                                // Offsets from the recursive scan are relative to the argument
                                // text, so the group's start is added. Example: a '?' at offset 3
                                // of arguments starting at 40 is stored at 43.
                                parametersByOffset[pair.Key + m.Groups[2].Index] = pair.Value;
                                if (pair.Value.ParameterName != "?")
                                    addedParams.Add(pair.Value.ParameterName);
                            }
                        }
                    }
                }
                else
                {
                    string paramName = null;
                    string columnName = null;
                    string typeName = null;
                    string typeDecl = null;
                    if (m.Groups[5].Success)
                    {
                        columnName = m.Groups[5].Value;
                        // connection.ParameterName decides the parameter's name; the raw text,
                        // colon included, is kept as SourceColumn.
                        paramName = connection.ParameterName(m.Groups[5].Value);
                    }
                    else if (m.Groups[6].Success)
                    {
                        string varName = m.Groups[6].Value;
                        // The '@name' part only supplies a type; the parameter itself is the
                        // positional '?'.
                        paramName = "?";
                        Tuple<string, string> type;
                        if (declaredVariableDict.TryGetValue(varName, out type))
                        {
                            typeName = type.Item1;
                            typeDecl = type.Item2;
                        }
                    }
                    else if (m.Groups[4].Success)
                        paramName = "?";

                    bool skip = false;
                    // Only named parameters are checked against earlier ones.
                    if (paramName != null && !paramName.Equals("?"))
                        skip = addedParams.Contains(paramName);

                    // A string, comment or bracketed-identifier match leaves paramName null and
                    // adds nothing.
                    if (!skip && !string.IsNullOrEmpty(paramName))
                    {
                        IDataParameter parameter = connection.CreateParameter(null, null);
                        if (!string.IsNullOrEmpty(paramName))
                            parameter.ParameterName = paramName;
                        if (columnName != null)
                            parameter.SourceColumn = columnName;
                        if (typeName != null)
                            ((Connection)connection).AssignParameterType(parameter, typeName, typeDecl);

                        if (m.Groups[6].Success)
                        {
                            // This match starts at the comma or spaces before '@', so the key
                            // moves to the '?' itself, the position a bare '?' would have.
                            // Example: for ', @a = ?' starting at 20, the key is 27.
                            parametersByOffset.Add(sql.IndexOf('?', m.Index), parameter);
                        }
                        else
                        {
                            parametersByOffset.Add(m.Index, parameter);
                        }
                        if(!paramName.Equals("?"))
                            addedParams.Add(paramName);
                    }
                }
                m = m.NextMatch();
            }
            return parametersByOffset;
        }

        private Dictionary<string, Tuple<string, string>> ParseDeclaredVariables(IConnection connection, string sql)
        {
            Dictionary<string, Tuple<string, string>> declaredVariables = new Dictionary<string, Tuple<string, string>>();
            foreach (IParserChunk chunk in ((Connection)connection).Parser.Chunks(sql))
            {
                if (!chunk.HasErrorMessages)
                {
                    foreach (IParsable piece in chunk.Pieces)
                    {
                        if (piece.ChunkType == ChunkTypes.DECLARE)
                        {
                            XmlDocument info = piece.ParseInfo(ParseInfoFlag.None);
                            if (info != null)
                            {
                                foreach (XmlNode node in info.SelectNodes("/PARSEINFO/PIECE/DECL_SET/VAR_DECL"))
                                {
                                    XmlNode nameNode = node.SelectSingleNode("./QNAME");
                                    XmlNode typeNode = node.SelectSingleNode("./TYPE/QNAME");
                                    XmlNode sizeNode = node.SelectSingleNode("./TYPE/SIZE");
                                    XmlNode scaleNode = node.SelectSingleNode("./TYPE/SCALE");

                                    if (nameNode != null && typeNode != null)
                                    {
                                        XmlAttribute nameAttr = nameNode.Attributes["value"];
                                        XmlAttribute typeAttr = typeNode.Attributes["value"];
                                        if (nameAttr != null && typeAttr != null)
                                        {
                                            string nameValue = nameAttr.Value;
                                            string typeValue = typeAttr.Value;
                                            // The declaration is the size, followed by the
                                            // invariant list separator and the scale when a SCALE
                                            // node exists. Example: size 10 and scale 2 give
                                            // '10,2'; no size and no scale give an empty string.
                                            StringBuilder decl = new StringBuilder();
                                            if (sizeNode != null)
                                            {
                                                XmlAttribute sizeAttr = sizeNode.Attributes["value"];
                                                if (sizeAttr != null)
                                                {
                                                    decl.Append(sizeAttr.Value);
                                                }
                                            }
                                            if (scaleNode != null)
                                            {
                                                decl.Append(CultureInfo.InvariantCulture.TextInfo.ListSeparator);
                                                XmlAttribute scaleAttr = scaleNode.Attributes["value"];
                                                if (scaleAttr != null)
                                                {
                                                    decl.Append(scaleAttr.Value);
                                                }
                                            }
                                            declaredVariables[nameValue] = new Tuple<string, string>(typeValue, decl.ToString());
                                        }
                                    }
                                }
                            }
                        }
                        else if (piece.ChunkType == ChunkTypes.PCALL)
                        {
                            string dbName;
                            string ownerName;
                            string procName;
                            // Named mode: only 'name = value' arguments come back, typed by
                            // matching their names against the procedure's parameters.
                            List<IDataParameter> callParams = GetParametersFromProcCall(connection, null, piece,
                                out dbName, out ownerName, out procName);
                            if (callParams != null && GetDBTypesForProcedureCall(connection, dbName, ownerName, procName, callParams, true))
                            {
                                foreach (IDataParameter parameter in callParams)
                                {
                                    AseParameter asePar = parameter as AseParameter;
                                    SAParameter sapPar = parameter as SAParameter;
                                    if (asePar != null)
                                    {
                                        // The declaration joins size, precision and scale with the
                                        // invariant list separator; for example, size 0, precision
                                        // 10 and scale 2 give '0,10,2'.
                                        declaredVariables[parameter.ParameterName] = new Tuple<string, string>(asePar.AseDbType.ToString(),
                                            string.Join(CultureInfo.InvariantCulture.TextInfo.ListSeparator, asePar.Size, asePar.Precision, asePar.Scale));

                                    }
                                    else if (sapPar != null)
                                    {
                                        declaredVariables[parameter.ParameterName] = new Tuple<string, string>(sapPar.SADbType.ToString(),
                                            string.Join(CultureInfo.InvariantCulture.TextInfo.ListSeparator, sapPar.Size, sapPar.Precision, sapPar.Scale));
                                    }
                                    else
                                        declaredVariables[parameter.ParameterName] = new Tuple<string, string>(parameter.DbType.ToString(), null);
                                }
                            }
                        }
                    }
                }
            }
            return declaredVariables;
        }

        /// <summary>
        /// Always returns true; the fallback for failures lives in GetDBTypes, which receives the
        /// offset-ordered parameters from EvaluateParameters.
        /// </summary>
        public bool TryEvaluateParameters(IConnection connection, string sql, out IDataParameter[] parameters)
        {
            parameters = GetDBTypes(EvaluateParameters(connection, sql), connection, sql);
            return true;
        }

        /// <summary>
        /// States of GetParametersFromProcCall's walk over the name; Parameters is the final state,
        /// reached at the PARAM_LIST.
        /// </summary>
        private enum ProcCallParsingSteps
        {
            Begin,
            SchemaName,
            DotSeparator1,
            OwnerName,
            DotSeparator2,
            ProcedureName,
            Parameters
        };

        /// <summary>
        /// States of GetParametersFromFuncCall's walk; in LeftBracket the next child must be the
        /// PARAM_LIST.
        /// </summary>
        private enum FuncCallParsingSteps
        {
            Begin,
            SchemaName,
            DotSeparator1,
            OwnerName,
            DotSeparator2,
            FunctionName,
            LeftBracket
        };
    }
}
