/*
 * Fills a DB2 procedure model node from the parse tree of a CREATE PROCEDURE statement. Each
 * clause is located by a path query under PROCEDURE_BODY in ParseInfo and copied onto the
 * CNS2Procedure_UDB node. ReadNodeId gives the node its identity, switching to the SPECIFIC name
 * when one is declared, and ProcessStatementImpl then runs FillNode on Node. Most clauses change a
 * property only when they appear in the parse. The parameter list is cleared and rebuilt whenever
 * a parameter list is present.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using System;
using System.Collections.Generic;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL {
	public class CreateProcedureAdapter : BaseStatementAdapter<CNS2Procedure_UDB> {
		/// <summary>
		/// Embedded in the placeholder name given to unnamed parameters, so the name has a fixed
		/// form: the parameter at index 2 becomes backslash, this GUID, backslash, "2".
		/// </summary>
		private const string FakeNameGUID = "FA344223-61F2-4dc8-8A62-CB5757693747";

		/// <summary>
		/// Delegates to FillNode with the adapter's Node, which throws ArgumentNullException if
		/// Node is null.
		/// </summary>
		protected override void ProcessStatementImpl() {
			FillNode(Node);
		}


		/// <summary>
		/// Tells the base adapter to treat the statement's object as a procedure.
		/// </summary>
		public override SQLObject ReadSQLObjectType() {
			return SQLObject.Procedure;
		}

		/// <summary>
		/// Starts from the base identity. When a SPECIFIC clause supplies a name, the id is passed
		/// through GetRenamed with that name, so the node is keyed by its specific name. Otherwise
		/// the base id is returned as is.
		/// </summary>
		public override NodeId ReadNodeId() {
			var nodeId = base.ReadNodeId();
			var routineSpecificName = ReadSpecificName(ParseInfo);
			if (!string.IsNullOrEmpty(routineSpecificName)) {
				return nodeId.GetRenamed(routineSpecificName);
			}
			return nodeId;
		}

		/// <summary>
		/// Returns the dbvalue of the identifier under SPECIFIC_NAME, or null when the clause is
		/// absent. The query always goes through ParseInfo.
		/// </summary>
		string ReadSpecificName(PiItem routinePi) {
			string routineSpecificName = null;
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SPECIFIC_NAME").ElementExists()) {
				routineSpecificName = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SPECIFIC_NAME/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
			}
			return routineSpecificName;
		}

		void FillNode(CNS2Procedure_UDB node) {
			if (node == null)
				throw new ArgumentNullException("node");

			// Uses base.ReadNodeId rather than the overridden ReadNodeId, so TrueName keeps the
			// declared procedure name even when the node id was renamed to the specific name.
			if (string.IsNullOrEmpty(node.TrueName)) {
				node.TrueName = base.ReadNodeId().Name;
			}

			// SpecificName is only assigned when the clause exists, so an earlier value survives a
			// statement without SPECIFIC.
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SPECIFIC_NAME").ElementExists()) {
				node.SpecificName = ReadSpecificName(ParseInfo);
			}

			
			//Language
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_LANGUAGE").ElementExists()) {
				// Each enum name is tested as a case-insensitive substring of this value, in the
				// order below. Later matches overwrite earlier ones, so the more specific names
				// win: "OLEDB" first matches OLE and ends as OLEDB, and "COMPJAVA" passes through
				// C and JAVA before ending as COMPJAVA.
				var routineLanguage = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_LANGUAGE/@value").Value.ToString();
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.Unknown.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.Unknown;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.Blank.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.Blank;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.SQL.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.SQL;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.ASSEMBLE.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.ASSEMBLE;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.C.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.C;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.COBOL.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.COBOL;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.JAVA.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.JAVA;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.COMPJAVA.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.COMPJAVA;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.OLE.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.OLE;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.OLEDB.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.OLEDB;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.PLI.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.PLI;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.REXX.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.REXX;
				if (routineLanguage.IndexOf(CNS2Routine.LanguageInd.CLR.ToString(), StringComparison.OrdinalIgnoreCase) >= 0)
					node.Language = CNS2Routine.LanguageInd.CLR;
			}

			//Deterministic
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/DETERMINISTIC").ElementExists()) {
				// The false passed to ToBool is the fallback value for this conversion.
				node.Deterministic = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/DETERMINISTIC/@value").Value.ToBool(false);
			}

			//Has External Action
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_ACTION").ElementExists()) {
				node.HasExternalAction = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_ACTION/@value").Value.ToBool(false);
			}

			//SQL Access
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/MODIFIES_SQL_DATA").ElementExists()) {
				node.SqlDataAccess = CNS2Routine.DataAccessInd.MODIFIES_SQL_DATA;
			}
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/CONTAINS_SQL").ElementExists()) {
				node.SqlDataAccess = CNS2Routine.DataAccessInd.CONTAINS_SQL;
			}
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/READS_SQL_DATA").ElementExists()) {
				node.SqlDataAccess = CNS2Routine.DataAccessInd.READS_SQL_DATA;
			}
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/NO_SQL").ElementExists()) {
				node.SqlDataAccess = CNS2Routine.DataAccessInd.NO_SQL;
			}
			//NullCall
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/ON_NULL_INPUT").ElementExists()) {
				// The predicate query tests for a NOT token under CALLED. NullCall ends up true
				// unless that token is found.
				var nulCall = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/ON_NULL_INPUT/CALLED/TOKEN/@value='NOT'").ElementExists();
				node.NullCall = (nulCall) ? false : true;
			}
			//InheritRegistry
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SPECIAL_REGISTERS").ElementExists()) {
				// Only ever sets true. A SPECIAL REGISTERS clause without INHERIT leaves the prior
				// value.
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SPECIAL_REGISTERS/INHERIT").ElementExists()) {
					node.InheritSpecialRegisters = true;
				}
			}

			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SAVEPOINT_LEVEL").ElementExists()) {
				// True only when NEW appears under SAVEPOINT_LEVEL. Any other form of the clause
				// sets false.
				node.NewSavePoint = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/SAVEPOINT_LEVEL/NEW").ElementExists();
			}

			//RETURN (SQL PROCEDURE) 
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/STMT").ElementExists()) {
				// Stores the original SQL text of the statement body, not a value taken from one
				// of its tokens.
				node.Body = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/STMT").SqlText.ToString();
			}


			//Parameter
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PARAM_SPEC_LIST").ElementExists()) {
				// Clearing first means a repeated fill does not stack parameters. paramNumber is
				// the zero-based position passed to CreateParameter and used in placeholder names.
				node.Parameters.Clear();
				var procedureParams = ParseInfo.SelectItems("//PROCEDURE_BODY/PARAM_SPEC_LIST/PARAM_SPEC");
				var paramNumber = 0;
				foreach (PiItem parameter in procedureParams) {
					var parameterName = parameter.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value.ToString();
					if (string.IsNullOrEmpty(parameterName)) {
						parameterName = "\\" + FakeNameGUID + "\\" + paramNumber.ToString();
					}
					var p = (CNS2Parameter_UDB)(node.CreateParameter(parameterName, paramNumber));
					paramNumber++;
					// The last mode keyword present wins. With none of IN, OUT or INOUT, Type
					// keeps whatever CreateParameter gave it.
					if (parameter.SelectSingleItem("IN").ElementExists()) {
						p.Type = CNS2Parameter.ParmTypeInd.IN;
					}
					if (parameter.SelectSingleItem("OUT").ElementExists()) {
						p.Type = CNS2Parameter.ParmTypeInd.OUT;
					}
					if (parameter.SelectSingleItem("INOUT").ElementExists()) {
						p.Type = CNS2Parameter.ParmTypeInd.INOUT;
					}

					var paramDatatype = new CNS2Datatype(null);
					// Size prefixes K, M and G multiply the value. The product is formed in long
					// and clamped to int.MaxValue: 16K gives 16384, while 2G gives 2147483648 and
					// is stored as 2147483647.
					if (parameter.SelectSingleItem("TYPE/SIZE").ElementExists()) {
						int factor = 1;
						string prefixValue = parameter.SelectSingleItem("TYPE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
						if (prefixValue.ToUpper() == "M") {
							factor *= 1048576;
						}
						if (prefixValue.ToUpper() == "K") {
							factor *= 1024;
						}
						if (prefixValue.ToUpper() == "G") {
							factor *= 1073741824;
						}
						long precision = (long)factor * parameter.SelectSingleItem("TYPE/SIZE/@value").Value.ToInt();
						paramDatatype.Precision = (int)Math.Min(precision, int.MaxValue);
					}

					if (parameter.SelectSingleItem("TYPE/SCALE").ElementExists()) {
						paramDatatype.Scale = parameter.SelectSingleItem("TYPE/SCALE/@value").Value.ToInt();
					}
					if (parameter.SelectSingleItem("TYPE/ANCHOR").ElementExists()) {
						// For a ROW anchor, the qualified name is looked up in Context.Database as
						// an unknown object type, then as an object, then as an alias. The first
						// id that resolves becomes Custom. If none resolves, AnchoredType is still
						// ROW but Custom is not set.
						if (parameter.SelectSingleItem("TYPE/ANCHOR/TOKEN/@value='ROW'").Value.ToBool()) {
							p.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.ROW;
							var id = parameter.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.Unknown, null, SQLObject.Unknown);
							var node1 = Context.Database.FindNode(id) as CNSNode;
							if (node1 == null) {
								id = parameter.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.Object, null, SQLObject.Unknown);
								var node2 = Context.Database.FindNode(id) as CNSNode;
								if (node2 == null) {
									id = parameter.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.Alias, null, SQLObject.Unknown);
									var node3 = Context.Database.FindNode(id) as CNSNode;
									if (node3 != null) {
										paramDatatype.Custom = id;
									}
								}
								else {
									paramDatatype.Custom = id;
								}
							}
							else {
								paramDatatype.Custom = id;
							}
						}
						else {
							// A non-ROW anchor is read as a function-typed id. It is marked OBJECT
							// only when that id could be read.
							var id = parameter.SelectSingleItem("TYPE/ANCHOR/QNAME").ReadNodeId(SQLObject.Function, null, SQLObject.Unknown);
							if (id != null) {
								p.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.OBJECT;
								paramDatatype.Custom = id;
							}
						}
					}
					else {
						p.AnchoredType = CNS2Parameter_UDB.ParmAnchoredInd.NONE;
					}

					if (parameter.SelectSingleItem("DEFAULT").ElementExists()) {
						// Stores the literal's token text as the default, not a parsed value.
						p.DataDefault = parameter.SelectSingleItem("DEFAULT/LITERAL/TOKEN/@value").Value.ToString();
					}

					//ignore datatype if parameter anchored
					if (p.AnchoredType == CNS2Parameter_UDB.ParmAnchoredInd.NONE) {
						// TypeInd is derived from the type's identifier through ToDataType.
						// Datatype is assigned in every case, so an anchored parameter carries its
						// size, scale and Custom reference without a TypeInd from this step.
						paramDatatype.TypeInd = parameter.SelectSingleItem("TYPE/QNAME/IDENTIFIER/@dbvalue").Value.ToString().ToDataType();
					}
					p.Datatype = paramDatatype;
				}
			}

			//DynamicResultSets
			if ((ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RESULT_SETS")).ElementExists()) {
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RESULT_SETS/DYNAMIC").ElementExists()) {
					// The result-set count is taken only with the DYNAMIC marker and read as a
					// short from the literal.
					node.DynamicResSets = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RESULT_SETS/LITERAL/@dbvalue").Value.ToShort();
				}
			}

			//CommittOnReturn
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/COMMIT_ON_RETURN").ElementExists()) {
				// NO and YES set CommitOnReturn. AUTONOMOUS sets Autonomous on its own and leaves
				// CommitOnReturn unchanged.
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/COMMIT_ON_RETURN/NO").ElementExists()) {
					node.CommitOnReturn = false;
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/COMMIT_ON_RETURN/YES").ElementExists()) {
					node.CommitOnReturn = true;
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/COMMIT_ON_RETURN/AUTONOMOUS").ElementExists()) {
					node.Autonomous = true;
				}
			}

			//PARAMETER ENCODING
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PARAMETER_ENCODING").ElementExists()) {
				// Only UNICODE and ASCII are mapped. Any other CCSID form leaves ParameterCCSID as
				// it was.
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PARAMETER_ENCODING/CCSID/UNICODE").ElementExists()) {
					node.ParameterCCSID = DB2EncodingInd.UNICODE;
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PARAMETER_ENCODING/CCSID/ASCII").ElementExists()) {
					node.ParameterCCSID = DB2EncodingInd.ASCII;
				}

			}

			//ParameterStyle
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_CALLING_CONVENTION").ElementExists()) {
				// The clause's tokens are scanned, skipping the keywords PARAMETER and STYLE, and
				// the last remaining token is taken as the style. For example, PARAMETER STYLE
				// DB2SQL yields "DB2SQL".
				string parameterStyle = null;
				var parameterStyles = ParseInfo.SelectItems("//PROCEDURE_BODY/EXTERNAL_CALLING_CONVENTION/TOKEN");
				foreach (PiItem st in parameterStyles) {
					var v = st.SelectSingleItem("@value").Value.ToString();
					if ((v != "PARAMETER") && (v != "STYLE")) {
						parameterStyle = v;
					}
				}

				// The upper-cased style must equal an enum name exactly. A style matching none of
				// them leaves ParameterStyle unchanged.
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.Blank.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.Blank;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.SQL.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.SQL;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.DB2SQL.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2SQL;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.DB2GENERAL.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2GENERAL;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.DB2DARI.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.DB2DARI;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.JAVA.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.JAVA;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.GENERAL.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.GENERAL;
				}
				if (parameterStyle.ToUpper() == CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS.ToString()) {
					node.ParameterStyle = CNS2Routine.ParameterStyleInd.GENERAL_WITH_NULLS;
				}
			}

			//ExternalName
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_NAME").ElementExists()) {
				// Takes the dbvalue of the literal following EXTERNAL NAME.
				node.ExternalName = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/EXTERNAL_NAME/LITERAL/@dbvalue").Value.ToString();
			}

			//Program type
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROGRAM_TYPE").ElementExists()) {
				// SUB is checked before MAIN. A PROGRAM TYPE clause with neither sets None rather
				// than leaving the prior value.
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROGRAM_TYPE/SUB").ElementExists()) {
					node.ProgramType = CNS2Routine.ProgramTypeInd.SUB;
				}
				else if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROGRAM_TYPE/MAIN").ElementExists()) {
					node.ProgramType = CNS2Routine.ProgramTypeInd.MAIN;
				}
				else {
					node.ProgramType = CNS2Routine.ProgramTypeInd.None;
				}
			}

			//Fenced
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/FENCED").ElementExists()) {
				// Fenced and Threadsafe below each take their clause value through ToBool, with
				// false as the fallback.
				var fenced = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/FENCED/@value").Value.ToBool(false);
				node.Fenced = (fenced) ? true : false;
			}

			//Threadsafe
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/THREADSAFE").ElementExists()) {
				var threadsafe = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/THREADSAFE/@value").Value.ToBool(false);
				node.Threadsafe = (threadsafe) ? true : false;
			}
			//HasDbInfo
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/TOKEN/@value='DBINFO'").Value.ToBool(false)) {
				node.HasDbInfo = true;
			}

			// A SOURCE clause marks the node as sourced and resets SourceRoutine to null first.
			// SourceRoutine stays null unless a procedure-typed id can be read from the source
			// name. The parameter count and server name are optional.
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROCEDURE_SOURCE/TOKEN/@value='SOURCE'").Value.ToBool(false)) {
				node.SourceRoutine = null;
				node.Sourced = true;
				var sourceRoutineId = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROCEDURE_SOURCE/QNAME").ReadNodeId(SQLObject.Procedure_UDB, null, SQLObject.Unknown);
				if (sourceRoutineId != null) {
					node.SourceRoutine = sourceRoutineId;
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROCEDURE_SOURCE/NUMBER_OF_PARAMETERS").ElementExists()) {
					node.SourceParameterCount = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROCEDURE_SOURCE/NUMBER_OF_PARAMETERS/LITERAL/@dbvalue").Value.ToShort();
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROCEDURE_SOURCE/SERVER_NAME").ElementExists()) {
					node.SourceServer = ParseInfo.SelectSingleItem("//PROCEDURE_BODY/PROCEDURE_SOURCE/SERVER_NAME/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
				}
			}

			//Return target
			if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET").ElementExists()) {
				// CALLER with ALL gives CallerAll, and CLIENT with ALL gives ClientAll. CLIENT
				// without ALL gives ClientSpecified together with the listed result sets. CALLER
				// without ALL sets nothing.
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET/CALLER").ElementExists() && ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET/RESULT_SET_LIST/ALL").ElementExists()) {
					node.SourceWithReturn = CNS2Routine_UDB.WithReturnTypeInd.CallerAll;
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET/CLIENT").ElementExists() && ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET/RESULT_SET_LIST/ALL").ElementExists()) {
					node.SourceWithReturn = CNS2Routine_UDB.WithReturnTypeInd.ClientAll;
				}
				if (ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET/CLIENT").ElementExists() && !ParseInfo.SelectSingleItem("//PROCEDURE_BODY/RETURN_TARGET/RESULT_SET_LIST/ALL").ElementExists()) {
					node.SourceWithReturn = CNS2Routine_UDB.WithReturnTypeInd.ClientSpecified;
					PiItemList resSetList = ParseInfo.SelectItems("//PROCEDURE_BODY/RETURN_TARGET/RESULT_SET_LIST/LITERAL");
					// Joins the literal values with ", " and then removes the trailing separator:
					// literals 1 and 3 build "1, 3, " and store "1, 3". An empty list leaves
					// SourceReturnedResultSets untouched.
					var rssPath = new System.Text.StringBuilder();
					foreach (PiItem rss in resSetList) {
						rssPath.Append(rss.SelectSingleItem("@dbvalue").Value.ToString());
						rssPath.Append(", ");
					}
					if (rssPath.Length > 0) {
						var lastIndex = rssPath.ToString().LastIndexOf(", ");
						node.SourceReturnedResultSets = rssPath.ToString().Remove(lastIndex, 2);
					}
				}
			}
		}
	}
}
