/*
 * Finds bind parameters in SAP HANA SQL text and tries to give them database types.
 * TryEvaluateParameters scans the text with one regex that skips quoted text and comments,
 * collects named colon binds and "?" markers keyed by their character position, and recursively
 * pulls parameters out of double-brace references. GetDBTypes then parses the SQL. For CALL
 * statements and function calls it maps each argument back to a collected parameter by token
 * offset, looks up the routine's declared parameters and assigns types and directions in order.
 * Whatever stays unresolved, and any exception, falls back to ParamParser.GetDBTypes.
 */
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Xml;


namespace Quest.Toad.SAPHana {
	using System.Collections.Generic;
	using System.Collections;
	using System.Data;
	using System.Xml;
	
	using Quest.Toad.Db;
	using Quest.Toad.Parser;
	using Quest.Toad.SAPHana.Trl.SAPHana.Function;
	using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
	using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
	using Quest.Toad.Trl;
	using Quest.Toad.VirtualViews.ToadView;
	using Quest.QP5;
	using Quest.Toad.Editor;
	using Quest.Toad.Util;
	using System.Text.RegularExpressions;
	
	public class SAPHanaSqlFunctionImplementation : ISqlFunctionImplementation {
		/// <summary>
		/// Part of a regular expression, will parse everything outside of a single quoted Hana string
		/// </summary>
		private const string parseString = @"(?:(?:\{.*?\{([^\}\(]+)(?:\((.*?)\))?\}\})|((?:""[^""]*"")|(?:'(?:[^'])*')|(?:\[[^\]]*\])|(?:/\*.*?\*/)|(?:(?:--[^\n]*)|(?://[^\n]*)(?:\n|$)))|(\?)";

		/// <summary>
		/// Part of a regular expression, will find a parameter in the sql statement
		/// </summary>
		private const string bindGroup = @"|((?<![\:a-zA-Z0-9_])\:[a-zA-Z_][a-zA-Z_0-9]*(?:\.[a-zA-Z0-9_][a-zA-Z_0-9]*)?(?:(?=[^\.a-zA-Z0-9])|$)))";

		/// <summary>
		/// Registers one shared instance under the "SAP Hana" connection type key.
		/// </summary>
		public static void Init() {
			SqlFunction.RegisterImplementationForConnectionType("SAP Hana", new SAPHanaSqlFunctionImplementation());
		}

		private string GetSchemaName(IConnection connection) {
			// Prefers the database selected in the active editor, and falls back to the
			// connection's last schema when the active document is not an editor.
			EditorForm editor = Global.MainForm.ActiveDocument as EditorForm;
			if(editor != null) {
				return editor.SelectedDatabase;
			}
			return connection.LastSchema;
		}

		private IDataParameter[] EvaluateParameters(IConnection connection, string sql) {
			IDataParameter[] parameters;
			// This is the recursive entry used for view statements and parenthesized text; the
			// boolean result is ignored because it is always true.
			TryEvaluateParameters(connection, sql, out parameters);
			return parameters;
		}

		private IDataParameter CreateParameter(IConnection connection, string name, bool unnamed) 
		{
			IDataParameter parameter = connection.CreateParameter(null,null);
			
			// The connection creates the parameter; a null or empty name leaves ParameterName as
			// the connection set it.
			if (!string.IsNullOrEmpty(name)) 
			{
				parameter.ParameterName = name;
			}
			return parameter;
		}
		/// <summary>
		/// Walks the flat token list of one piece as a state machine: CALL, an identifier, an
		/// optional dot and identifier, an opening parenthesis, then the arguments. It returns one
		/// entry per top-level argument, or null when the tokens leave that shape or run out before
		/// the closing parenthesis. For example, CALL s.p(:a, 5) gives the parameter keyed at the
		/// offset of the :a token, then null for the literal 5.
		/// </summary>
		private List<IDataParameter> GetParametersFromProcCall(IDictionary<int, IDataParameter> positionParameterDict, IParsable piece
																	, out string schemaName
																	, out string procedureName)
		{
			schemaName = null;
			procedureName = null;

			XmlDocument parsedTokens = piece.ParseInfo(ParseInfoFlag.RootFirstTokenValue | ParseInfoFlag.RecurseSubs | ParseInfoFlag.Tokens);
			const string CallKeyword = "CALL";
			const string Dot = ".";
			const string LeftBracket = "(";
			const string RightBracket = ")";
			const string Comma = ",";
			ProcCallParsingSteps parsingProgress = ProcCallParsingSteps.Begin;
			List<IDataParameter> parameters = new List<IDataParameter>();
			// Counts parentheses inside arguments, so the commas and closing parentheses of nested
			// calls do not end an argument or the list.
			int nestingDepth = 0;
			bool argumentStarted = false;

			foreach (XmlNode token in parsedTokens.SelectNodes("/PARSEINFO/PIECE/TOKEN"))
			{
				var category = token.Attributes["cat"].Value;
				var value = token.Attributes["value"].Value;

				switch (parsingProgress)
				{
					case ProcCallParsingSteps.Begin:
						if (category == "keyword" && value.ToUpperInvariant() == CallKeyword)
						{
							parsingProgress = ProcCallParsingSteps.Call;
						}
						break;
					
					case ProcCallParsingSteps.Call:
						if (category == "identifier")
						{
							schemaName = value;
							parsingProgress = ProcCallParsingSteps.SchemaName;
						}
						else
						{
							return null;
						}
						break;

					case ProcCallParsingSteps.SchemaName:
						if (value == Dot)
						{
							parsingProgress = ProcCallParsingSteps.DotSeparator;
						}
						else if (value == LeftBracket)
						{
							procedureName = schemaName;
							schemaName = null;
							parsingProgress = ProcCallParsingSteps.ProcedureName;
						}
						else
						{
							return null;
						}
						break;

					case ProcCallParsingSteps.DotSeparator:
						if (category == "identifier")
						{
							procedureName = value;
							parsingProgress = ProcCallParsingSteps.ProcedureName;
						}
						else
						{
							return null;
						}
						break;

					case ProcCallParsingSteps.ProcedureName:
						if (value == LeftBracket)
						{
							parsingProgress = ProcCallParsingSteps.LeftBracket;
						}
						else
						{
							return null;
						}
						break;

					case ProcCallParsingSteps.LeftBracket:
						// Only a closing parenthesis at depth zero ends the list and returns the
						// collected arguments.
						if (value == RightBracket && nestingDepth == 0)
						{
							return parameters;
						}
						else if (value == Comma && nestingDepth == 0)
						{
							// A top-level comma starts the next argument.
							argumentStarted = false;
						}
						else
						{
							if (value == LeftBracket)
							{
								nestingDepth++;
							}
							else if (value == RightBracket)
							{
								nestingDepth--;
							}
							// Only the first token of each argument is looked up; the later tokens
							// of the same argument are skipped.
							if (argumentStarted)
							{
								break;
							}
							argumentStarted = true;
							XmlAttribute offsetAttribute = token.Attributes["offset"];
							int IntOffset;
							// A null entry keeps positions aligned with the routine's declared
							// parameters when an argument is not a collected bind.
							if ((offsetAttribute != null) && int.TryParse(offsetAttribute.Value, out IntOffset) &&
								positionParameterDict.ContainsKey(IntOffset))
							{
								parameters.Add(positionParameterDict[IntOffset]);
							}
							else
							{
								// attribute not found, most probably parameter is inside constant value
								parameters.Add(null);
							}
						}
						break;
				}
			}
			// Running out of tokens before the closing parenthesis gives null.
			return null;
		}

		private enum ProcCallParsingSteps
		{
			Begin,
			Call,
			SchemaName,
			DotSeparator,
			ProcedureName,
			LeftBracket
		}

		private enum FuncCallParsingSteps
		{
			Begin,
			SchemaName,
			DotSeparator,
			FunctionName,
			LeftBracket
		}

		/// <summary>
		/// Applies the same idea to the child nodes of one QNAME node: an IDENTIFIER, an optional
		/// dot TOKEN and IDENTIFIER, a "(" TOKEN, then a PARAM_LIST. Each PARAM child is mapped by
		/// offset to a collected parameter, or to null for any other argument. The list is returned
		/// as soon as PARAM_LIST is reached, and any other node shape returns null.
		/// </summary>
		private List<IDataParameter> GetParametersFromFuncCall(IDictionary<int, IDataParameter> positionParameterDict, XmlNode functionCallCandidate
																	, out string schemaName
																	, out string functionName)
		{
			schemaName = null;
			functionName = null;

			FuncCallParsingSteps parsingProgress = FuncCallParsingSteps.Begin;
			List<IDataParameter> parameters = new List<IDataParameter>();

			foreach (XmlNode el in functionCallCandidate.ChildNodes)
			{
				switch (parsingProgress)
				{
					case FuncCallParsingSteps.Begin:
						if (el.Name == "IDENTIFIER")
						{
							schemaName = el.Attributes["value"].Value;
							parsingProgress = FuncCallParsingSteps.SchemaName;
						}
						else
						{
							return null;
						}
						break;

					case FuncCallParsingSteps.SchemaName:
						if (el.Name == "TOKEN")
						{
							var value = el.Attributes["value"].Value;
							if (value == ".")
							{
								parsingProgress = FuncCallParsingSteps.DotSeparator;
							}
							else if (value == "(")
							{
								functionName = schemaName;
								schemaName = null;
								parsingProgress = FuncCallParsingSteps.FunctionName;
							}
							else
							{
								return null;
							}
						}
						else
						{
							return null;
						}
						break;
					case FuncCallParsingSteps.DotSeparator:
						if (el.Name == "IDENTIFIER")
						{
							functionName = el.Attributes["value"].Value;
							parsingProgress = FuncCallParsingSteps.FunctionName;
						}
						else
						{
							return null;
						}
						break;

					case FuncCallParsingSteps.FunctionName:
						if (el.Name == "TOKEN" && el.Attributes["value"].Value == "(")
						{
							parsingProgress = FuncCallParsingSteps.LeftBracket;
						}
						else
						{
							return null;
						}
						break;

					case FuncCallParsingSteps.LeftBracket:
						if (el.Name == "PARAM_LIST")
						{
							foreach (XmlNode paramNode in el.ChildNodes) 
							{
								if (paramNode.Name == "PARAM") 
								{
									XmlAttribute offsetAttribute = paramNode.Attributes["offset"];
									int IntOffset;
									if ((offsetAttribute != null) && int.TryParse(offsetAttribute.Value, out IntOffset) &&
										positionParameterDict.ContainsKey(IntOffset))
									{
										parameters.Add(positionParameterDict[IntOffset]);
									}
									else
									{
										// attribute not required, usually it means is just constant text
										parameters.Add(null);
									}
								}
							}
							return parameters;
						}
						else
						{
							return null;
						}
				}
			}
			return null;
		}

		/// <summary>
		/// Pairs the argument list in order with the procedure's declared parameters and gives each
		/// non-null argument that parameter's datatype and direction; a null argument still uses up
		/// one declared parameter. For example, arguments [p1, null, p2] against declared A, B, C
		/// give p1 type A and p2 type C. It returns true once every argument is consumed, and false
		/// for an empty list, an unknown procedure or more arguments than declared parameters.
		/// </summary>
		private bool GetDBTypesForProcedureCall(IConnection connection, string schemaName, string procedureName, List<IDataParameter> dataParams)
		{
			List<IDataParameter>.Enumerator dataParamEnumerator = dataParams.GetEnumerator();

			if (dataParamEnumerator.MoveNext())
			{
				// An unqualified call is resolved in the current schema from GetSchemaName.
				ProcedureTrl procedureTrl = ((TrlScheme)connection.Scheme).ImplementTrl("STOREDPROC", schemaName ?? GetSchemaName(connection), procedureName, string.Empty, string.Empty, connection) as ProcedureTrl;

				if (procedureTrl != null)
				{
					var parameterTrlCollection = procedureTrl.Parameters.GetTrls();
					foreach (ParameterTrl parameterTrl in parameterTrlCollection)
					{
						if (dataParamEnumerator.Current != null)
						{
							((Connection)connection).AssignParameterType(dataParamEnumerator.Current, parameterTrl.Datatype);
							// update direction (this is the reason why complex retrieving of parameters from procedure is done)
							dataParamEnumerator.Current.Direction = parameterTrl.Direction;
						}

						if (!dataParamEnumerator.MoveNext())
						{
							// stop guessing the types, there are no parameter instances anymore
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Pairs arguments the same way as for procedures, but only Input and InputOutput declared
		/// parameters take an argument, so the function's output parameters are skipped.
		/// </summary>
		private bool GetDBTypesForFunctionCall(IConnection connection, string schemaName, string functionName, List<IDataParameter> dataParams)
		{
			List<IDataParameter>.Enumerator dataParamEnumerator = dataParams.GetEnumerator();

			if (dataParamEnumerator.MoveNext())
			{
				FunctionTrl functionTrl = ((TrlScheme)connection.Scheme).ImplementTrl("FUNCTION", schemaName ?? GetSchemaName(connection), functionName, string.Empty, string.Empty, connection) as FunctionTrl;

				if (functionTrl != null)
				{
					var parameterTrlCollection = functionTrl.Parameters.GetTrls();
					foreach (ParameterTrl parameterTrl in parameterTrlCollection)
					{
						// only consider input direction
						if ((parameterTrl.Direction == ParameterDirection.Input) ||
							(parameterTrl.Direction == ParameterDirection.InputOutput))
						{
							if (dataParamEnumerator.Current != null)
							{
								((Connection)connection).AssignParameterType(dataParamEnumerator.Current, parameterTrl.Datatype);
								// update direction (this is the reason why complex retrieving of parameters from procedure is done)
								dataParamEnumerator.Current.Direction = parameterTrl.Direction;
							}

							if (!dataParamEnumerator.MoveNext())
							{
								// stop guessing the types, there are no parameter instances anymore
								return true;
							}
						}
					}
				}
			}
			return false;
		}

        private IDataParameter[] GetDBTypes(SortedDictionary<int, IDataParameter> positionParameterDict, IConnection connection, string sql)
		{
			// Types parameters from routine metadata where the SQL calls a procedure or function,
			// then falls back to ParamParser.GetDBTypes; an exception anywhere takes the same
			// fallback.
			try
			{		
				string schemaName = null;
				string callableName = null;

				if (positionParameterDict.Count > 0)
				{
					IParserChunk[] chunks = ((Connection)connection).Parser.Chunks(sql).ToArray();

					foreach (IParserChunk chunk in chunks)
					{
						foreach (IParsable piece in chunk.Pieces)
						{
							if (piece.ChunkType == ChunkTypes.ProcCall)
							{
								var dataParams = GetParametersFromProcCall(positionParameterDict, piece, out schemaName, out callableName);
									
								if (dataParams != null)
								{
									// The first CALL whose arguments are fully typed returns at
									// once and skips ParamParser; output-direction parameters are
									// left out of that result.
									if (GetDBTypesForProcedureCall(connection, schemaName, callableName, dataParams))
									{
										return (from x in positionParameterDict
														 select x.Value).Where(x => x.Direction != ParameterDirection.Output).ToArray();
									}
								}
							}
							else
							{
								XmlDocument d = piece.ParseInfo(ParseInfoFlag.Operators | ParseInfoFlag.RootFirstTokenValue | ParseInfoFlag.RecurseSubs | ParseInfoFlag.Tokens);
								// For all other pieces, each QNAME node in the parse tree is tried
								// as a function call. Its success flag is not checked because the
								// fallback below runs anyway.
								XmlNodeList callableNodes = d.GetElementsByTagName("QNAME");
								foreach (XmlNode callableNode in callableNodes)
								{
									var dataParams = GetParametersFromFuncCall(positionParameterDict, callableNode, out schemaName, out callableName);
									if (dataParams != null)
									{
										GetDBTypesForFunctionCall(connection, schemaName, callableName, dataParams);
									}
								}
							}
						}
					}
				}
        		// SortedDictionary yields values in key order, so parameters reach ParamParser in
        		// text order, with nested ones first.
        		return ParamParser.GetDBTypes(positionParameterDict.Select(x => x.Value).ToArray(), connection, sql, false);
			}
			catch
			{
				return ParamParser.GetDBTypes(positionParameterDict.Select(x => x.Value).ToArray(), connection, sql, false);
			}
		}

		/// <summary>
		/// Returns the first free negative key: -1, then -2 if -1 is taken, and so on. Real binds
		/// are keyed by non-negative text positions, so these keys never collide with them and sort
		/// before them, newest first.
		/// </summary>
		private int GetUniqIndexOutsideSqlString(SortedDictionary<int, IDataParameter> positionParameterDict)
		{
			int idx = -1;

			while (positionParameterDict.ContainsKey(idx)) idx--;

			return idx;
		}

		public bool TryEvaluateParameters(IConnection connection, string sql, out IDataParameter[] parameters) {
			// Scans the text once with the combined pattern; each match either adds parameters or
			// is skipped as quoted text or a comment. The method always returns true.
			Regex regExBind = new Regex(
				parseString + bindGroup
				, RegexOptions.Singleline);
			Match match = regExBind.Match(sql);

			// Keys are bind offsets, or negative keys for nested parameters, so the final list
			// follows text order; names stops a repeated named bind from being added twice.
			SortedDictionary<int,IDataParameter> positionParameterDict = new SortedDictionary<int,IDataParameter>();
			HashSet<string> names = new HashSet<string>();

			for (; match.Success; match = match.NextMatch()) {
				if (match.Groups[1].Success) {
					if (!match.Groups[2].Success) {
						// A double-brace reference without parentheses names a Toad view. Its
						// statement is evaluated recursively and its parameters merged; nothing is
						// added when no such view exists.
						ToadViewTrl viewTrl = ToadViewScheme.FindView(match.Groups[1].Value, null);
						if (viewTrl != null) {
							foreach (IDataParameter vparameter in EvaluateParameters(connection, viewTrl.Statement)) {
								// Named parameters are added once per name, while "?" ones are
								// always added.
								if (vparameter.ParameterName != "?") {
									if (!names.Contains(vparameter.ParameterName)) {
										int idx = GetUniqIndexOutsideSqlString(positionParameterDict);
										positionParameterDict.Add(idx, vparameter);
										names.Add(vparameter.ParameterName);
									}
								} else {
									int idx = GetUniqIndexOutsideSqlString(positionParameterDict);
									positionParameterDict.Add(idx, vparameter);
								}
							}
						}
					} else {
						// With parentheses, the enclosed text itself is evaluated recursively and
						// merged the same way.
						foreach (IDataParameter hparameter in EvaluateParameters(connection, match.Groups[2].Value)) {
							if (hparameter.ParameterName != "?") {
								if (!names.Contains(hparameter.ParameterName)) {
									int idx = GetUniqIndexOutsideSqlString(positionParameterDict);
									positionParameterDict.Add(idx, hparameter);
									names.Add(hparameter.ParameterName);
								}
							} else {
								int idx = GetUniqIndexOutsideSqlString(positionParameterDict);
								positionParameterDict.Add(idx, hparameter);
							}
						}
					}
				} else {
					// A group 3 match (quoted text or a comment) sets no bind group, leaves name
					// null and adds nothing.
					string name = null;
					string column = null;
					bool unnamed = false;
					if (match.Groups[5].Success) { // named bind
						column = match.Groups[5].Value;
						// In text that starts with CREATE PROCEDURE, FUNCTION or TRIGGER, colon
						// names stay unnamed, so they produce no parameter.
						bool procedure = Regex.IsMatch(sql, @"^\s*CREATE\s*(PROCEDURE|FUNCTION|TRIGGER)\s*", RegexOptions.IgnoreCase);
						if (!procedure) {
							name = connection.ParameterName(match.Groups[5].Value);
						}
					} else if (match.Groups[6].Success) { // named bind
						column = match.Groups[6].Value;
						name = connection.ParameterName(match.Groups[6].Value);
					} else if (match.Groups[4].Success) { // unnamed bind
						// The unnamed binding is numbered by how many parameters are already
						// collected; for example, a marker found after two collected parameters
						// gets index 2.
						string binding = connection.UnnamedBinding(positionParameterDict.Count);
						name = connection.ParameterName(binding);
						unnamed = true;
					}
					if (!string.IsNullOrEmpty(name)) {
						bool found = false;
						// "?" is never deduplicated, so each unnamed marker gets its own entry.
						if (!name.Equals("?")) {
							found |= names.Contains(name);
						}
						if (!found) {
							IDataParameter param = CreateParameter(connection, name, unnamed);
							if (column != null) {
								param.SourceColumn = column;
							}
							// The key is match.Index, the bind's offset in the text, which the
							// CALL and function parsers later compare with token offsets.
							positionParameterDict.Add(match.Index,param);
							if(!name.Equals("?"))
							{
								names.Add(param.ParameterName);
							}
						}
					}
				}
			}

			// Types are assigned only after the whole text is scanned, so routine arguments can
			// refer to any collected parameter.
			parameters = GetDBTypes(positionParameterDict, connection, sql);

			return true;
		}
	}
}
