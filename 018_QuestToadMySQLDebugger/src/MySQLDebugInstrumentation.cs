/*
 * Builds a debug copy of a MySQL stored procedure or function in the questdebug schema and
 * redirects calls to that copy. PrepareCode reads the routine's last_altered time and return type
 * from information_schema. It then creates a wrapper named by a SHA-1 hex of schema.name; the
 * wrapper calls DEBUGENTER and DEBUGLEAVE around a second routine whose name ends in "impl". When
 * that impl copy is missing or older than the source, PrepareMethod rewrites the source so each
 * statement is preceded by DEBUGSET, DEBUGDELETE and DEBUGTRACE calls, and PrepareCode records the
 * traced lines in DEBUGTARGET. Routines referenced from the body are instrumented in turn and
 * renamed to their questdebug copies. Init must run first so the Sql objects have MySQL text, and
 * ReplaceCall rewrites calls to one routine in other code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Parser;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.MySQL;

namespace Quest.Toad.MySQL.Debugger
{
	public static class MySQLDebugInstrumentation
	{
		/// <summary>
		/// One SHA-1 instance shared by every InstrumentedName call; its 20-byte digest becomes a
		/// 40-character lowercase hex routine name.
		/// </summary>
		private static readonly SHA1CryptoServiceProvider hash = new SHA1CryptoServiceProvider();

		/// <summary>
		/// Its text, set in Init, returns last_altered and dtd_identifier for a routine type, a
		/// lowercased schema and a lowercased name.
		/// </summary>
		private static readonly Sql methodInfoSql = new Sql(typeof(MySQLDebugInstrumentation), "MethodInfo", "Get information about a method");

		private static readonly Sql initialMethodSql = new Sql(typeof(MySQLDebugInstrumentation), "InitialMethod", "Default initial instrumentation method");

		private static readonly Sql clearTargetSql = new Sql(typeof(MySQLDebugInstrumentation), "ClearTarget", "Clear target for a specific method");

		private static readonly Sql insertTargetLineSql = new Sql(typeof(MySQLDebugInstrumentation), "InsertTargetLine", "Add target breakable line for a specific method");

		/// <summary>
		/// Locations being instrumented right now; PrepareMethod calls PrepareCode for each routine
		/// it references, so this stops endless recursion on self or mutual calls.
		/// </summary>
		private static readonly List<string> currentlyInstrumenting = new List<string>();

		/// <summary>
		/// Returns true when the routine was found or is already being instrumented, and false when
		/// the trl is not a CodeTrl or information_schema has no such routine.
		/// </summary>
		public static bool PrepareCode(ITrl trl, bool justInitial)
		{
			lock (currentlyInstrumenting)
			{
				// This return happens before the try, so the finally block does not run and the
				// entry owned by the outer call stays in place; a recursive reference is still
				// renamed because true is returned.
				if (currentlyInstrumenting.Contains(trl.Location))
					return true;
				currentlyInstrumenting.Add(trl.Location);
			}
			try
			{
				CodeTrl code = trl as CodeTrl;
				if (code == null)
					return false;

				// information_schema.routines and CREATE/DROP use PROCEDURE, so the parser's
				// STOREDPROC type is mapped to it.
				string type = trl.Parser.Type;
				if (type == "STOREDPROC")
					type = "PROCEDURE";

				IDbConnection db = trl.Connection.Db();
				bool found = false;
				string returntype = null;
				DateTime updated = DateTime.Now;
				// Queries on this shared connection are serialized on its sync object.
				object syncObject = ((Connection)trl.Connection).SyncObject(db);
				lock (syncObject)
				{
					IDataReader reader = null;
					try
					{
						// A reader with exactly one field is disposed and the query is run again;
						// the loop ends only once a reader with some other field count comes back.
						while (reader == null || reader.FieldCount == 1)
						{
							if (reader != null)
								reader.Dispose();
							reader = trl.Connection.Query(db, methodInfoSql.String(trl.Connection, false),
								type, trl.Parser.Schema.ToLower(), trl.Parser.DatabaseObject.ToLower());
						}
						// No row leaves found false, so the method falls through to return false.
						// dtd_identifier is NULL for procedures, which leaves returntype null and
						// later drops the RETURNS clause.
						if (reader.Read())
						{
							found = true;
							updated = reader.GetDateTime(0);
							returntype = reader.IsDBNull(1) ? null : reader.GetString(1);
						}
					}
					finally
					{
						reader.Dispose();
					}
				}
				if (found)
				{
					string instrname = InstrumentedName(trl);
					// The cache is invalidated before Source is read below, so the instrumented
					// text is read again after the lookup.
					code.InvalidateCache();
					PrepareInitial(code, updated, type, instrname, returntype);
					string code1 = code.Source;
					using (IDataReader reader = trl.Connection.Query(methodInfoSql.String(trl.Connection, false), type, "questdebug", instrname + "impl"))
					{
						// The impl is rebuilt when it is missing or when the source was altered at
						// or after the impl. For example, source 10:05 and impl 10:00 rebuilds,
						// while impl 10:10 is kept.
						if (!reader.Read() || updated >= reader.GetDateTime(0))
						{
							reader.Close();
							List<int> breakableLines = new List<int>();
							string code2 = PrepareMethod(code, code1, type, instrname, returntype, breakableLines);
							try
							{
								// DROP errors from either MySQL provider are ignored, so a missing
								// impl does not stop the rebuild.
								trl.Connection.Execute(string.Format("DROP {0} questdebug.{1}impl", type, instrname));
							}
							catch (Devart.Data.MySql.MySqlException)
							{
							}
							catch (MySql.Data.MySqlClient.MySqlException)
							{
							}

							// Old target rows are deleted first. Sorting and skipping equal
							// neighbours inserts each line once, so lines [7,3,7] insert 3 and
							// then 7.
							trl.Connection.Execute(clearTargetSql.String(trl.Connection, false), type, code.Parser.Schema.ToLower(), code.Parser.DatabaseObject.ToLower());
							breakableLines.Sort();
							int last = -1;
							foreach (int nextLine in breakableLines)
							{
								if (last != nextLine)
									trl.Connection.Execute(insertTargetLineSql.String(trl.Connection, false),
										type, code.Parser.Schema.ToLower(), code.Parser.DatabaseObject.ToLower(), nextLine);
								last = nextLine;
							}
							try
							{
								trl.Connection.Execute(code2);
							}
							catch (Devart.Data.MySql.MySqlException ex)
							{
								// The generated CREATE text goes along as the inner exception so
								// the failing SQL can be seen.
								throw new DatabaseException(ex.Message, trl.Connection, new BaseException(code2));
							}
							catch (MySql.Data.MySqlClient.MySqlException ex)
							{
								throw new DatabaseException(ex.Message, trl.Connection, new BaseException(code2));
							}
						}
					}
                    // True is returned whether the impl was rebuilt or kept.
                    return true;
				}
			}
			finally
			{
				lock (currentlyInstrumenting)
				{
					// Removing the location lets later calls instrument the routine again.
					currentlyInstrumenting.Remove(trl.Location);
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the CREATE text for questdebug.&lt;hash&gt;impl and fills breakableLines with
		/// the traced lines, counted from the chunk's first line. It throws when no CREATE chunk
		/// holds a body element of codetype.
		/// </summary>
		private static string PrepareMethod(CodeTrl trl, string code, string codetype, string instrname, string returntype, ICollection<int> breakableLines)
		{
			IParser parser = ((Connection)trl.Connection).Parser;
			StringBuilder chunk = new StringBuilder("CREATE " + codetype + " questdebug.");
			chunk.Append(instrname + "impl(");

			ParameterListTrl parameters = new ParameterListTrl(trl, trl.Location + "/PARAMS", trl.Connection);
			// variables is a scope stack with parameters at index 0. update holds names whose
			// values must be re-sent with DEBUGSET before the next trace.
			List<Dictionary<string,int>> variables = new List<Dictionary<string,int>>();
			Dictionary<string, object> update = new Dictionary<string, object>();

			variables.Add(new Dictionary<string, int>());
			// Used to qualify unqualified table references, since the copy lives in questdebug and
			// unqualified names would otherwise resolve there.
			string schema = trl.Connection.Scheme.NeedsQuoteInSql(trl.Connection, trl.Parser.Schema)
				? trl.Connection.Scheme.Quote(trl.Connection, trl.Parser.Schema, true) : trl.Parser.Schema;
			bool first = true;
			foreach (DeclarationTrl param in parameters.GetTrls())
			{
				if (first)
					first = false;
				else
					chunk.Append(", ");
				// Only procedures get IN/OUT/INOUT; function parameters are written without a
				// direction keyword.
				if (codetype == "PROCEDURE")
				{
					switch (param.Direction)
					{
						case ParameterDirection.Input:
							chunk.Append("IN"); break;
						case ParameterDirection.Output:
							chunk.Append("OUT"); break;
						case ParameterDirection.InputOutput:
							chunk.Append("INOUT"); break;
					}
					chunk.Append(" ");
				}
				chunk.Append(param.Name);
				chunk.Append(" ");
				chunk.Append(param.Datatype);
				variables[0][param.Name.ToLower()] = 0;
				update[param.Name] = null;
			}
			chunk.Append(")");
			// A non-null return type marks a function, so RETURNS and READS SQL DATA are added.
			if (returntype != null)
			{
				chunk.Append(" RETURNS ");
				chunk.Append(returntype);
				chunk.Append(" READS SQL DATA");
			}
			chunk.Append("\r\n");

			// Walk through each statement in the code
			foreach (IParserChunk chnk in parser.Chunks(code))
			{
				if (chnk.ChunkType == ChunkTypes.CREATE_BODY || chnk.ChunkType == ChunkTypes.CREATE_STATEMENT)
				{
					XmlDocument xml = chnk.ParseInfo();
					// Find the body of the method
					XmlElement body = xml.SelectSingleNode("/PARSEINFO/CHUNK/CREATE/" + codetype + "_BODY") as XmlElement;
					if (body != null)
					{
						List<Statement> statements = new List<Statement>();
						// The last child of the body element is the body statement; it starts at
						// depth 1.
						statements.Add(new Statement(body.ChildNodes[body.ChildNodes.Count - 1], 1));

						bool moreEnd;
						// A body that is a single statement is wrapped in BEGIN ... END so that
						// the trace calls can precede it. The statement's ";" and the matching END are appended at the end.
						if (statements[0].Element.Name != "BLOCK") 	{
							moreEnd = true;
							chunk.Append("BEGIN ");
						} else {
							moreEnd = false;
						}
							
						int lastOffset = statements[0].Offset;
						int index = 0;
						bool startOfStatement = true;
						// Worklist expansion: a node that is kept advances index and its children
						// are appended at the end, while a removed node leaves index unchanged so
						// the next entry slides into place.
						while (statements.Count > index)
						{
							Statement stmt = statements[index];
							switch (stmt.Element.Name)
							{
								case "BLOCK":
									// A BLOCK is replaced by its children one level deeper, so
									// each BEGIN ... END adds one scope level.
									statements.RemoveAt(index);
									foreach (XmlElement child in stmt.Element.ChildNodes)
										statements.Add(new Statement(child, stmt.StackDepth + 1));
									break;
								case "ELSE":
									index++;
									foreach (XmlElement child in stmt.Element.ChildNodes)
										statements.Add(new Statement(child, stmt.StackDepth + 1));
									break;
								case "CASE_STMT":
									// The CASE itself is kept, but its selector expression is not
									// a statement.
									index++;
									foreach (XmlElement child in stmt.Element.ChildNodes)
									{
										if (child.Name != "QNAME" && child.Name != "EXPR" && child.Name != "LITERAL")
											statements.Add(new Statement(child, stmt.StackDepth + 1));
									}
									break;
								case "LOOP":
								case "IF":
								case "ELSIF":
								case "CASE_STMT_WHEN":
								case "CASE_STMT_ELSE":
									{
										// Only the first END or UNTIL token is kept, so "END IF"
										// yields one point. Nested ELSIF/ELSE keep the parent's
										// depth so they sit as siblings of the IF.
										index++;
										bool hitEnd = false;
										foreach (XmlElement child in stmt.Element.ChildNodes)
										{
											switch (child.Name)
											{
												case "QNAME":
												case "EXPR":
												case "LITERAL":
													break;
												case "TOKEN":
													{
														string s = child.GetAttribute("value");
														if (string.Compare(s, "end", true) == 0 || string.Compare(s, "until", true) == 0)
														{
															if (!hitEnd)
															{
																statements.Add(new Statement(child, stmt.StackDepth + 1));
																hitEnd = true;
															}
														}
														else if (string.Compare(s, "flush", true) == 0 || 
															string.Compare(s, "commit", true) == 0 || 
															string.Compare(s, "rollback", true) == 0 || 
															string.Compare(s, "start", true) == 0 ||
															string.Compare(s, "savepoint", true) == 0 ||
															string.Compare(s, "release", true) == 0 ||
															string.Compare(s, "show", true) == 0 ||
															string.Compare(s, "do", true) == 0 ||
															string.Compare(s, "repeat", true) == 0 ||
															string.Compare(s, "loop", true) == 0 ||
															string.Compare(s, "then", true) == 0 ||
															string.Compare(s, "else", true) == 0 ||
															string.Compare(s, ";", true) == 0)
															// These statements are "flexible", so we'll keep them in the debugtracetarget list
															// in case they have inline statements using keywords
															statements.Add(new Statement(child, stmt.StackDepth + 1));
													}
													break;
												case "ELSIF":
												case "ELSE":
													statements.Add(new Statement(child, stmt.StackDepth));
													break;
												default:
													statements.Add(new Statement(child, stmt.StackDepth + 1));
													break;
											}
										}
										break;
									}
								// The select list can still matter if it's a SELECT ... INTO statement, but we'll catch that in the "SELECT" element
								case "QNAME":
								case "LITERAL":
								case "EXPR":
									// Expression nodes are dropped without advancing index.
									statements.RemoveAt(index);
									break;
								case "TOKEN":
									{
										// Separator keywords start a new statement and are
										// dropped. The token after one is kept only if it starts a
										// keyword-only statement such as END or COMMIT, and any
										// other token is dropped. This relies on the order in
										// which the worklist is processed.
										string s = stmt.Element.GetAttribute("value");
										if (string.Compare(s, "do", true) == 0 ||
											string.Compare(s, "begin", true) == 0 || 
											string.Compare(s, "repeat", true) == 0 ||
											string.Compare(s, "loop", true) == 0 ||
											string.Compare(s, "then", true) == 0 ||
											string.Compare(s, "else", true) == 0 ||
											string.Compare(s, ";", true) == 0)
										{
											startOfStatement = true;
											statements.RemoveAt(index);
										}
										else if (startOfStatement)
										{
											if (string.Compare(s, "end", true) == 0 || 
												string.Compare(s, "until", true) == 0 ||
											string.Compare(s, "flush", true) == 0 || 
											string.Compare(s, "commit", true) == 0 || 
											string.Compare(s, "rollback", true) == 0 || 
											string.Compare(s, "start", true) == 0 ||
											string.Compare(s, "savepoint", true) == 0 ||
											string.Compare(s, "release", true) == 0 ||
											string.Compare(s, "show", true) == 0) {
												index++;
											} else {
												statements.RemoveAt(index);
											}
											startOfStatement = false;
										}
										else
											statements.RemoveAt(index);
									}
									break;
								default:
									index++;
									break;
							}
						}

						// Sorting the statements by offset without a breadth-first search will make the XML children only process every other statement
						statements.Sort();

						// The backward pass gives each statement the next one's offset as
						// NextOffset, the bound for rewrites inside it. A LABEL is merged into the
						// following statement, so the trace goes before "lbl:" rather than between
						// label and loop.
						Statement[] stmtcpy = statements.ToArray();
						for (int i = stmtcpy.Length - 1; i > 0; i--)
						{
							Statement thisStmt = stmtcpy[i];
							Statement lastStmt = stmtcpy[i - 1];

							if (lastStmt.Element.Name == "LABEL")
							{
								statements.RemoveAt(i - 1);
								thisStmt.Offset = lastStmt.Offset;
								thisStmt.Line = lastStmt.Line;
								i--;
								if (i <= 0)
									break;
								lastStmt = stmtcpy[i - 1];
							}
							lastStmt.NextOffset = thisStmt.Offset;
						}

						// Build instrumented method code here
						StringBuilder defaultvars = new StringBuilder();
						bool expectingEndIfForCaseStmt = false;
						foreach (Statement stmt2 in statements)
						{
							if (stmt2.Offset != lastOffset)
							{
								// Source text between the previous write position and this
								// statement is copied unchanged.
								chunk.Append(code.Substring(lastOffset, stmt2.Offset - lastOffset));
								lastOffset = stmt2.Offset;
							}
							// Deeper scopes are popped when depth drops. duplicate ends true only
							// when no outer scope holds the name case-insensitively, so with x
							// declared both outside and inside, popping the inner x emits no
							// delete.
							while (variables.Count > stmt2.StackDepth)
							{
								foreach (KeyValuePair<string, int> pair in variables[variables.Count - 1])
								{
									bool duplicate = true;
									for (int j = 0; j < variables.Count - 1; j++)
									{
										foreach (KeyValuePair<string, int> pair2 in variables[j])
										{
											if (string.Compare(pair2.Key, pair.Key, true) == 0)
											{
												duplicate = false;
												break;
											}
										}
									}
									if (duplicate)
									{
										defaultvars.Append("CALL questsoftware.DEBUGDELETE('" + pair.Key + "');");
										update.Remove(pair.Key);
									}
								}
								variables.RemoveAt(variables.Count - 1);
							}
							if (stmt2.Element.Name == "CASE_STMT")
							{
								expectingEndIfForCaseStmt = true;
							}
							// Declarations get no trace because MySQL requires DECLAREs to precede
							// other statements in a block.
							if (stmt2.Element.Name != "VAR_DECL" && stmt2.Element.Name != "CURSOR_DECL")
							{
								bool trace = true;
								if (stmt2.Element.Name == "CASE_STMT_WHEN" || stmt2.Element.Name == "CASE_STMT_ELSE")
								{
									// The first WHEN/ELSE after a CASE is not traced, since
									// nothing may stand between CASE and its first branch and the
									// CASE itself was just traced.
									if (expectingEndIfForCaseStmt)
									{
										trace = false;
										expectingEndIfForCaseStmt = false;
									}
								}

								if (trace)
								{
									chunk.Append(defaultvars);
									defaultvars = new StringBuilder();
									// Every variable in every scope is added, so each trace
									// re-sends all visible values; names in the parameter scope
									// are tagged P and the rest L.
									foreach (Dictionary<string, int> dict in variables)
									{
										foreach (string varname in dict.Keys)
										{
											update[varname] = null;
										}
									}
									foreach (string s in update.Keys)
									{
										string scope = variables[0].ContainsKey(s) ? "P" : "L";
										chunk.Append("CALL questsoftware.DEBUGSET('" + s + "','" + scope + "'," + s + ");");
									}
									update.Clear();
									int line = stmt2.Line - chnk.Line + 1;
									if (codetype == "FUNCTION")
									{
										// Function traces pass NULL for schema and name.
										chunk.AppendFormat("CALL questsoftware.DEBUGTRACE('FUNCTION',NULL,NULL,{0});", line);
									}
									else
									{
										chunk.AppendFormat("CALL questsoftware.DEBUGTRACE('PROCEDURE','{0}','{1}',{2});", trl.Parser.Schema, trl.Parser.DatabaseObject, line);
									}
									breakableLines.Add(line);
								}
							}

							switch (stmt2.Element.Name)
							{
								// Assignment always refreshes for now
								case "ASSIGN_LIST":
									// Assignment targets, declared names and SELECT ... INTO
									// targets are marked for DEBUGSET at the next trace. VAR_DECL
									// adds empty scopes until the stack reaches its depth and
									// records names at depth-1.
									foreach (XmlElement varname in stmt2.Element.SelectNodes("ASSIGN/LHS/QNAME"))
										update[varname.GetAttribute("value")] = null;
									break;
								// Tracking scope of local variables
								case "VAR_DECL":
									foreach (XmlElement varname in stmt2.Element.SelectNodes("QNAME"))
									{
										while (variables.Count < stmt2.StackDepth)
											variables.Add(new Dictionary<string, int>());
										string name = varname.GetAttribute("value");
										variables[stmt2.StackDepth - 1][name] = stmt2.StackDepth;
										update[name] = null;
									}
									break;
								case "SELECT":
									foreach (XmlElement into in stmt2.Element.SelectNodes("EXPR/INTO_LIST/QNAME"))
										update[into.GetAttribute("value")] = null;
									break;
							}

							// Selects table references, function-call names (a QNAME holding a "("
							// token) and the first token of a CALL name.
							foreach (XmlElement exp in stmt2.Element.SelectNodes("descendant::TABLE_REF_LIST/TABLE_REF/QNAME|" +
								"descendant::QNAME/TOKEN[@value = '(']|" +
								"descendant-or-self::CALL/QNAME/TOKEN[1]"))
							{
								XmlNodeList children;
								if (exp.Name == "QNAME")
								{
									children = exp.SelectNodes("IDENTIFIER/TOKEN");
									if (children.Count == 1)
									{
										XmlElement child = (XmlElement)children[0];
										int offset = int.Parse(child.GetAttribute("offset"));
										// A reference at or past NextOffset belongs to a later
										// statement, so the scan of this statement stops.
										if (stmt2.NextOffset <= offset) break;
										if (offset != lastOffset)
										{
											// A one-part table name gets the original schema and a
											// dot inserted before it.
											chunk.Append(code.Substring(lastOffset, offset - lastOffset));
											chunk.Append(schema);
											chunk.Append(".");
											lastOffset = offset;
										}
									}
								}
								else
								{
									// The parent QNAME's identifiers give schema and name. One
									// part uses the routine's own schema; any count other than one
									// or two stops the scan.
									children = exp.ParentNode.SelectNodes("IDENTIFIER/TOKEN");
									int start, end;
									string schemaName, tableName;
									if (children.Count == 1)
									{
										XmlElement child = (XmlElement)children[0];
										tableName = child.GetAttribute("value");
										start = int.Parse(child.GetAttribute("offset"));
										end = int.Parse(child.GetAttribute("size")) + start;
										schemaName = trl.Parser.Schema;
									}
									else if (children.Count == 2)
									{
										XmlElement child = (XmlElement)children[0];
										schemaName = child.GetAttribute("value");
										start = int.Parse(child.GetAttribute("offset"));
										child = (XmlElement)children[1];
										end = int.Parse(child.GetAttribute("size")) + int.Parse(child.GetAttribute("offset"));
										tableName = child.GetAttribute("value");
									}
									else
									{
										break;
									}
									if (lastOffset <= start) // This is merely to ensure we don't double-apply an earlier instrumentation
									{
										if (stmt2.NextOffset <= start) break;

										// The referenced routine is instrumented first. Only on
										// success is its name span replaced, so "CALL s.p("
										// becomes "CALL questdebug.<hash>(" and unknown names such
										// as built-ins stay as written.
										string type2 = stmt2.Element.Name == "CALL" ? "STOREDPROC" : "FUNCTION";
										ITrl otherTrl = TrlScheme.CreateTrl(type2, schemaName, tableName, trl.Connection);
										if (PrepareCode(otherTrl, true))
										{
											chunk.Append(code.Substring(lastOffset, start - lastOffset));
											chunk.Append("questdebug.");
                                            chunk.Append(InstrumentedName(otherTrl));
											lastOffset = end;
										}
									}
								}
							}
						}
						// The remaining source is appended, and a body wrapped in BEGIN gets its
						// closing ";" and END.
						if (lastOffset < code.Length)
							chunk.Append(code.Substring(lastOffset));
                        if (moreEnd)
                            chunk.Append(";\r\nEND"); 
                        return chunk.ToString();
					}
				}
			}
			// Reached when no chunk is a CREATE with a body element of codetype.
			throw new InformationException(SystemIcons.Error, Global.GetString("Due to an internal error, the method could not be instrumented for debugging"));
		}

		/// <summary>
		/// One instrumentation point: its XML element, scope depth, lazily computed source offset
		/// and line, and the offset of the following statement.
		/// </summary>
		private class Statement : IComparable<Statement>
		{
			public readonly XmlElement Element;
			public readonly int StackDepth;
			private int offset;
			private int line;
			public int NextOffset;
			public Statement(XmlNode element, int stackDepth)
			{
				Element = element as XmlElement;
				StackDepth = stackDepth;
			}

			public int Offset
			{
				get
				{
					// Zero means not yet computed, so a statement at offset 0 recomputes on every
					// read; the setters used for LABEL merging override the values.
					if (offset == 0)
						CalculateOffsets();
					return offset;
				}
				set
				{
					offset = value;
				}
			}

			public int Line
			{
				get
				{
					if (offset == 0)
						CalculateOffsets();
					return line;
				}
				set
				{
					line = value;
				}
			}

			private void CalculateOffsets()
			{
				// A TOKEN uses its own position. Assignments and declarations use the nearest
				// TOKEN sibling before them, and other elements use their first descendant TOKEN.
				if (Element.Name == "TOKEN")
				{
					AssignFromElement(Element);
				}
				else if (Element.Name == "ASSIGN_LIST" || Element.Name == "VAR_DECL")
				{
					XmlElement last = null;
					foreach (XmlNode node in Element.ParentNode.ChildNodes)
					{
						if (node == Element)
							break;
						else if (node.Name == "TOKEN")
							last = node as XmlElement;
					}
					AssignFromElement(last);
				}
				else
				{
					foreach (XmlElement child in Element.SelectNodes("descendant::TOKEN"))
					{
						AssignFromElement(child);
						break;
					}
				}
			}

			private void AssignFromElement(XmlElement element)
			{
				offset = int.Parse(element.GetAttribute("offset"));
				line = int.Parse(element.GetAttribute("line"));
			}

			public int CompareTo(Statement other)
			{
				// Ascending by source offset, which is what Sort uses.
				return Offset - other.Offset;
			}

			public override string ToString()
			{
				return Element.Name;
			}
		}

		/// <summary>
		/// Creates the wrapper questdebug.&lt;hash&gt; when it is missing or not newer than the
		/// source. towrite holds the parameter declarations and towrite2 the bare argument names.
		/// </summary>
		private static void PrepareInitial(CodeTrl trl, DateTime updated, string type, string name, string returntype)
		{
			using (IDataReader reader = trl.Connection.Query(methodInfoSql.String(trl.Connection, false), type, "questdebug", name))
			{
				if (!reader.Read() || updated >= reader.GetDateTime(0))
				{
					reader.Close();
					ParameterListTrl parameters = new ParameterListTrl(trl, trl.Location + "/PARAMS", trl.Connection);
					StringBuilder towrite = new StringBuilder();
					StringBuilder towrite2 = new StringBuilder();
					foreach (DeclarationTrl param in parameters.GetTrls())
					{
						if (towrite2.Length > 0)
							towrite2.Append(", ");
						towrite2.Append(param.Name);
						if (towrite.Length > 0)
							towrite.Append(", ");
						if (type == "PROCEDURE")
						{
							switch (param.Direction)
							{
								case ParameterDirection.Input: towrite.Append("IN"); break;
								case ParameterDirection.Output: towrite.Append("OUT"); break;
								case ParameterDirection.InputOutput: towrite.Append("INOUT"); break;
							}
							towrite.Append(" ");
						}
						towrite.Append(param.Name);
						towrite.Append(" ");
						towrite.Append(param.Datatype);
					}

					try
					{
						// If this was an initial instrumentation, and not a call during runtime, then the method might already exist
						trl.Connection.Execute(string.Format("DROP {0} questdebug.{1}", type, name));
					}
					catch (Devart.Data.MySql.MySqlException)
					{
					}
					catch (MySql.Data.MySqlClient.MySqlException)
					{
					}

					// Placeholders map as {0} name, {1} type, {2} schema, {3} object, {4}
					// declarations, {5} arguments, {6} CALL or "SET ret =", {7} RETURNS, {8}
					// RETURN ret, {9} DECLARE ret, {10} READS SQL DATA. A function then assigns
					// the impl result to ret and returns it after DEBUGLEAVE.
					trl.Connection.Execute(string.Format(initialMethodSql.String(trl.Connection, false),
						name, type, trl.Parser.Schema, trl.Parser.DatabaseObject, towrite, towrite2, type == "PROCEDURE" ? "CALL" : "SET ret =", 
						returntype == null ? string.Empty : "RETURNS " + returntype, returntype == null ? string.Empty : "  RETURN ret;\r\n",
						returntype == null ? string.Empty : "  DECLARE ret " + returntype + ";\r\n",
						type == "PROCEDURE" ? "" : "READS SQL DATA"));
				}
			}
		}

		/// <summary>
		/// Registers the MySQL text for each Sql object under MySQL 5.0.3; "?" marks are filled in
		/// the order of the arguments given to Query or Execute.
		/// </summary>
		public static void Init()
		{
			methodInfoSql.Add(@"SELECT last_altered, dtd_identifier FROM information_schema.routines
 WHERE routine_type = ? AND LOWER(routine_schema) = ? AND LOWER(routine_name) = ?", "MySQL", "5.0.3");

			initialMethodSql.Add(@"CREATE {1} questdebug.{0}({4}) {7}
{10}
BEGIN
{9}  CALL questsoftware.DEBUGENTER('{1}','{2}','{3}','{0}');
  {6} questdebug.{0}impl({5});
	CALL questsoftware.DEBUGLEAVE();
{8}END", "MySQL", "5.0.3");

			clearTargetSql.Add("DELETE FROM questsoftware.DEBUGTARGET WHERE type = ? AND db = ? AND name = ?", "MySQL", "5.0.3");
			
			insertTargetLineSql.Add("INSERT INTO questsoftware.DEBUGTARGET (type,db,name,line) VALUES (?,?,?,?)", "MySQL", "5.0.3");
		}

		/// <summary>
		/// Lowercases schema and name and quotes each where the scheme requires. It then hashes
		/// "schema.name" as UTF-8, so names differing only in case map to the same 40-character hex
		/// name.
		/// </summary>
		public static string InstrumentedName(ITrl trl)
		{
			StringBuilder instrname = new StringBuilder();
			ITrlScheme scheme = trl.Connection.Scheme;
			string schema = trl.Parser.Schema.ToLower();
			string name = trl.Parser.DatabaseObject.ToLower();
			if (scheme.NeedsQuoteInSql(trl.Connection, schema))
				schema = scheme.Quote(trl.Connection, schema, true);
			if (scheme.NeedsQuoteInSql(trl.Connection, name))
				name = scheme.Quote(trl.Connection, name, true);
			foreach (byte b in hash.ComputeHash(Encoding.UTF8.GetBytes(schema + "." + name)))
			{
				instrname.AppendFormat("{0:x2}", b);
			}
			return instrname.ToString();
		}

		/// <summary>
		/// Points at the wrapper in questdebug, not at the impl.
		/// </summary>
		public static ITrl InstrumentedTrl(ITrl trl)
		{
			TrlParser parser = new TrlParser(trl);
			parser.Schema = "questdebug";
            parser.DatabaseObject = InstrumentedName(trl);
			return new CodeTrl(parser.Trl, null, trl.Connection);
		}

		/// <summary>
		/// Rewrites calls to trl's own routine in code so they target questdebug.&lt;hash&gt;,
		/// copying every other span unchanged.
		/// </summary>
		public static string ReplaceCall(ITrl trl, string code)
		{
			IParser parser = ((Connection)trl.Connection).Parser;
			string schema = null;
			string dbObject = null;
			StringBuilder towrite = new StringBuilder(code.Length + 50); // Assume a few changes
			int lastWrote = 0;
			int lastType = 0;
			string type = "FUNCTION";
			// Identify functions
			foreach (IParserChunk chnk in parser.Chunks(code))
			{
				XmlDocument xml = chnk.ParseInfo();
				string lastToken = null;
				foreach (XmlNode node in xml.SelectNodes("//TOKEN"))
				{
					XmlElement token = node as XmlElement;
					if (token != null)
					{
						string val = token.GetAttribute("value");
						int offset = int.Parse(token.GetAttribute("offset"));
						// "call" makes the next "(" resolve as a stored procedure; the type
						// returns to FUNCTION after each "(".
						if (string.Compare(val, "call", true) == 0)
						{
							type = "STOREDPROC";
						}
						else if (val == ".")
						{
							schema = lastToken;
						}
						else if (val == "(")
						{
							// At "(" the latest identifier, with the schema taken from the token
							// before any ".", is compared with trl by type and case-insensitive
							// schema and name. For example, with trl db.p, "CALL db.p(1)" becomes
							// "CALL questdebug.<hash>(1)".
							ITrl otherTrl = Quest.Toad.Trl.TrlScheme.CreateTrl(type, schema, dbObject, trl.Connection);
							if (otherTrl.Parser.Type == trl.Parser.Type && string.Compare(otherTrl.Parser.Schema, trl.Parser.Schema, true) == 0
								&& string.Compare(otherTrl.Parser.DatabaseObject, trl.Parser.DatabaseObject, true) == 0)
							{
								if (lastWrote != lastType)
									towrite.Append(code, lastWrote, lastType - lastWrote);
								towrite.Append("questdebug.");
								towrite.Append(InstrumentedName(trl));
								towrite.Append("(");
								lastWrote = offset + int.Parse(token.GetAttribute("size"));
							}
							else
							{
								offset = offset + int.Parse(token.GetAttribute("size"));
								towrite.Append(code, lastWrote, offset - lastWrote);
								lastWrote = offset;
							}
							type = "FUNCTION";
						}
						else
						{
							dbObject = val;
							if (lastToken != ".")
							{
								schema = null;
								// lastType marks where a name starts, so a qualified "db.p" is
								// replaced from "db" onward.
								lastType = offset;
							}
						}
						lastToken = val;
					}
				}
			}
			// Copies whatever follows the last rewritten or copied "(".
			towrite.Append(code, lastWrote, code.Length - lastWrote);
			return towrite.ToString();
		}
	}
}
