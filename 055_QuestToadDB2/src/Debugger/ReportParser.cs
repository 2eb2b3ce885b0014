/*
 * Turns the DB2 debugger's XML reports into debugger state: the call stack, the current code
 * location, the execution state, several per-report flags, and variable definitions and values
 * stored on the provider's routines. There are two entry points. Parse handles SQL/PSM reports,
 * and ParseUnified handles a report plus a reply document whose Reply attributes identify the
 * current routine and stack frame. Each parse loads the XML, clears a few per-report fields, then
 * runs the Process steps in a fixed order, because later steps read what earlier ones stored
 * (routines, callStack, atLocation, Replyrid). Variable values come either from element text or
 * from a slice of the accompanying byte buffer, located by the boffset and bsize attributes.
 * callStack, atLocation and atState carry over between parses until a step overwrites them or
 * Reset is called.
 */
using System;
using System.Xml;
using System.Collections;
using Quest.Toad.Debugger;

namespace Quest.Toad.DB2.Debugger
{
	/// <summary>
	/// Holds the result of the most recent parse. Callers run Parse or ParseUnified and then read
	/// the properties.
	/// </summary>
	public sealed class ReportParser
	{
		/// <summary>
		/// Reused for every report; each LoadXml replaces its previous contents.
		/// </summary>
		private readonly XmlDocument xmlDoc;
		/// <summary>
		/// Only ParseUnified loads this document; it holds the Reply elements.
		/// </summary>
		private readonly XmlDocument xmlReplyDoc;
		/// <summary>
		/// The root that every Process step searches. In ParseUnified it points at the reply root
		/// while Reply elements are scanned, then at the report root.
		/// </summary>
		private XmlElement rootElement;
		/// <summary>
		/// These three hold attributes of the last Reply element scanned. Each iteration overwrites
		/// them, so if the last Reply lacks an attribute the field becomes null.
		/// </summary>
		private XmlNode ReplyconnID;
		private XmlNode Replyframe;
		private XmlNode Replyrid;
		private readonly DB2DebugProvider provider;
		/// <summary>
		/// The byte buffer from the current parse. Variable values are sliced out of it by boffset
		/// and bsize.
		/// </summary>
		private byte[] binary;
		private CallStack callStack;
		/// <summary>
		/// Only the at-node steps change this to Break or BreakPoint, and ProcessUnifiedAddRoutines
		/// or Reset set it back to Running. A report with no at node therefore keeps the previous
		/// state.
		/// </summary>
		private ExecutionState atState = ExecutionState.Running;
		private CodeLocation atLocation;
		private bool timedOut;
		private bool moreData;
		private bool endRun;
		private bool endSession;
		/// <summary>
		/// Together with IsZos and Variable.IsLarge, this decides whether SQL/PSM text values are
		/// decoded from the binary buffer instead of taken from element text.
		/// </summary>
		private bool isVersionAtLeast82;
        private bool isSpecialReport;
		/// <summary>
		/// Set by an AtException node and cleared at the start of each parse.
		/// </summary>
		private bool exception;
		/// <summary>
		/// Filled only from the state attribute of the chosen at node in ProcessAtNodes.
		/// </summary>
		private string sqlState = string.Empty;

		public ReportParser(DB2DebugProvider provider)
		{
			this.provider = provider;

			xmlDoc = new XmlDocument();
			xmlReplyDoc = new XmlDocument();
		}

		/// <summary>
		/// Both documents are logged and loaded before any processing. If either load fails, the
		/// message is logged and the exception is rethrown, leaving the parser's state from the
		/// previous report.
		/// </summary>
		public void ParseUnified(string xmlReply, string xmlText, byte[] binary)
		{
			Logging(xmlReply, binary);
			Logging(xmlText, binary);
			
			// Only these fields and binary are cleared here. Flags such as timedOut and endRun are
			// recomputed later by their Process steps.
			isSpecialReport = false;
			exception = false;
			sqlState = string.Empty;
			this.binary = binary;
			try
			{
				// The report is loaded before the reply, so a malformed report means the reply
				// document keeps its previous contents.
				this.xmlDoc.LoadXml(xmlText);
				this.xmlReplyDoc.LoadXml(xmlReply);
			}
			catch (Exception e)
			{
				provider.Logging(e.Message);
				throw;
			}

			rootElement = xmlReplyDoc.DocumentElement; 
			XmlNodeList replyListings = rootElement.SelectNodes("//Reply");
			// Non-empty rid and stackFrame values are pushed to the provider. Missing or empty
			// values leave the provider's earlier values in place.
			foreach (XmlNode node in replyListings)
			{
				ReplyconnID = node.Attributes.GetNamedItem("connectionID");
				Replyrid = node.Attributes.GetNamedItem("rid");

				if (Replyrid != null && Replyrid.Value.Length > 0)
				{
					provider.ReplyRid = Replyrid.Value;
				}

				Replyframe = node.Attributes.GetNamedItem("stackFrame");

				if (Replyframe != null && Replyframe.Value.Length > 0)
				{
					provider.ReplystackFrame = Replyframe.Value;
				}

			}

			// From here on, every Process step searches the report document, not the reply.
			rootElement = xmlDoc.DocumentElement;
			
			// Failure nodes occur at hops that have extra constants or other nodes that cause issue in the UDF debugger
			if(ProcessFailure())
			{
				// Returning here skips every later step, so MoreData, TimedOut, EndRun, EndSession
				// and IsSpecialReport keep the values from the previous report.
				return;
			}

			// Routines are registered first so that GetRoutine can resolve their rids in the call
			// stack, variable and at-node steps.
			this.ProcessUnifiedAddRoutines();

			// Runs before the at nodes, so the at-node fallback location uses the freshly built
			// stack.
			this.ProcessUnifiedCallStack();

			// In unified mode this step handles VarDefine and VarValue elements, resolved against
			// the Reply routine.
			this.ProcessRoutineUpdates();

			this.ProcessUnifiedAtNodes();

			// Each of these four steps recomputes its flag purely from whether its element is
			// present in this report.
			this.ProcessMoreData();
			this.ProcessTimedOut();
			this.ProcessEndNodes();
			this.ProcessSpecialNodes();
		}

		/// <summary>
		/// Handles an SQL/PSM report with a single document. Unlike ParseUnified, it has no Failure
		/// check and no reply document.
		/// </summary>
		public void Parse(string xmlText, byte[] binary)
		{
			Logging(xmlText, binary);

			isSpecialReport = false;
			exception = false;
			sqlState= string.Empty;
			this.binary = binary;
			try
			{
				this.xmlDoc.LoadXml(xmlText);
			}
			catch(Exception e)
			{
				provider.Logging(e.Message);
				throw;
			}

			rootElement = xmlDoc.DocumentElement;

			//Process SQL/PSM
			this.ProcessAddRoutines();

			// Runs after AddRoutines so that routines added in the same report can receive their
			// variable definitions.
			this.ProcessRoutineUpdates();
			// The stack is rebuilt before ProcessAtNodes, so the at-node fallback indexes into
			// this report's stack.
			this.ProcessCallStack();
			this.ProcessAtNodes();
			this.ProcessMoreData();
			this.ProcessTimedOut();
			this.ProcessEndNodes();
			this.ProcessSpecialNodes();
			
		}

		/// <summary>
		/// Writes only when the "db2debuglogreports" command-line argument is present. The text is
		/// appended to one file in the application data directory, and the buffer, decoded as
		/// UTF-8, to a second file.
		/// </summary>
		private void Logging(string xmlText, byte[] binary)
		{
			if (Quest.Toad.Util.Global.CommandLineArguments["db2debuglogreports"] != null)
			{
				try
				{
					// The inner catch lets the binary log still be attempted when the text append
					// fails. The outer catch keeps any logging error from reaching the parse.
					try
					{
						System.IO.File.AppendAllText(Quest.Toad.Util.Global.ApplicationDataDirectory + "\\toad_db2_report_log.txt",
						                             xmlText + Environment.NewLine);
					}
					catch
					{
					}

					if (binary != null)
					{
						System.IO.File.AppendAllText(Quest.Toad.Util.Global.ApplicationDataDirectory + "\\toad_db2_report_log_bin.txt",
						                             new string(System.Text.Encoding.UTF8.GetChars(binary, 0, binary.Length)) + Environment.NewLine,
						                             System.Text.Encoding.UTF8);
					}
				}
				catch
				{
					
				}
			}
		}

		/// <summary>
		/// Clears the per-session results. The configuration flags (IsVersionAtLeast82, IsZos,
		/// IsUnifiedDebugger) and the loaded XML documents are left unchanged.
		/// </summary>
		public void Reset()
		{
			this.rootElement = null;
			this.binary = null;
			this.callStack = null;
			this.atState = ExecutionState.Running;
			this.atLocation = null;
			this.timedOut = false;
			this.moreData = false;
			this.endRun = false;
			this.endSession = false;
			this.exception = false;
			this.isSpecialReport = false;
			this.sqlState = string.Empty;
		}

		public bool IsVersionAtLeast82
		{
			get { return isVersionAtLeast82; }
			set { isVersionAtLeast82 = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating if the debuger is connected to zOS instance.
		/// </summary>
		public bool IsZos { get; set; }

		/// <summary>
		/// Selects the unified variable path in ProcessRoutineUpdates. It also makes
		/// ProcessVariableDefineNode detect binary variables by type code instead of by element
		/// name.
		/// </summary>
		public bool IsUnifiedDebugger { get; set; }

		public CallStack CallStack
		{
			get { return this.callStack; }
		}

		public bool TimedOut
		{
			get { return timedOut; }
		}

		public bool Exception
		{
			get { return this.exception; }
			set { this.exception = value; }
		}

		public bool MoreData
		{
			get { return moreData; }
		}

		/// <summary>
		/// Prefers atLocation; otherwise it returns index 0 of the stack. For an SQL/PSM stack
		/// built from Routine elements A, B, C, index 0 is C, because ProcessCallStack reverses the
		/// order. A unified stack keeps document order, so index 0 is A.
		/// </summary>
		public CodeLocation CurrentLocation
		{
			get 
			{
				if (atLocation != null)
				{
					return atLocation;
				}
				
				if (callStack != null)
				{
					return callStack.GetLocations()[0];
				}

				return null;
			}
		}

		public bool EndRun
		{
			get { return endRun; }
		}

		public bool EndSession
		{
			get { return endSession; }
		}

		/// <summary>
		/// The frame count minus one, so three frames give 2. It needs a non-null callStack.
		/// </summary>
		public int RecursionLevel
		{
			get { return callStack.GetLocations().Length - 1; }
		}

		public ExecutionState AtState
		{
			get { return atState; }
		}

		public bool IsSpecialReport
		{
			get { return isSpecialReport; }
		}

		public string SqlState
		{
			get { return sqlState; }
		}

		#region SQL/PSM
		/// <summary>
		/// Works in two phases. First, every CallStack element with event "exit" rebuilds the stack
		/// without the frames of the current location's routine. Then any CallStack/Routine
		/// elements replace the stack entirely with frames in document order, and atLocation ends
		/// up as the last frame built.
		/// </summary>
		private void ProcessUnifiedCallStack()
		{
			XmlNode routineXmlNode = null;
			XmlNodeList callStackExitList = this.rootElement.SelectNodes("//CallStack");
			if(callStackExitList.Count > 0)
			{
				foreach(XmlNode node in callStackExitList)
				{
					XmlNode callStackExitLocation = node.Attributes.GetNamedItem("event");
					if(callStackExitLocation.Value == "exit")
					{
						ArrayList newLocations = new ArrayList();
						
						// Every frame whose CodeTrl compares equal to the current location's
						// CodeTrl is dropped. A stack of frames A, B, B with the current location
						// in B therefore becomes just A.
						foreach (CodeLocation existingLocation in callStack.GetLocations() )
						{
							if(existingLocation.CodeTrl != this.CurrentLocation.CodeTrl)
							{
								newLocations.Add(existingLocation);
							}
						}
						
						callStack = new CallStack((CodeLocation[])newLocations.ToArray(typeof(CodeLocation)));
					}
				}
			}
			
			// Process CallStack -> Routine
			XmlNodeList callStackList = this.rootElement.SelectNodes("//CallStack/Routine");
			if(callStackList.Count > 0)
			{
				ArrayList locations = new ArrayList(callStackList.Count);
				
				foreach (XmlNode node in callStackList)
				{
					routineXmlNode = node.Attributes.GetNamedItem("rid");
					
					XmlNode frameXmlNode = node.Attributes.GetNamedItem("stackFrame");
					// The frame id is pushed to both the request and the provider only when the
					// Routine carries a stackFrame attribute, and the request's current rid is set
					// with it.
					if (frameXmlNode != null)
					{
						provider.Request.FrameID = frameXmlNode.Value;
						provider.Request.SetCurrentRid(routineXmlNode.Value);
						//Placing the assignment to FrameID here.  It was incorrectly being placed within the sql/psm and pl debugger.
						provider.FrameID = frameXmlNode.Value;
					}
					XmlNode lineXmlNode = node.Attributes.GetNamedItem("line");
					// A "-" line is rewritten to "0" in the XML node itself so that int.Parse
					// succeeds; it then becomes line "1" below.
					if (lineXmlNode.Value == "-") 
					{
						lineXmlNode.Value = "0";
					}
					
					// The server's line is shifted by one: line "4" becomes "5". atLocation is
					// overwritten on each pass, so after the loop it is the last Routine's
					// location.
					atLocation = Utility.CodeLocationFromServer(provider.GetRoutine(routineXmlNode.Value), (int.Parse(lineXmlNode.Value) + 1).ToString(), provider.Connection);
					locations.Add(atLocation);
				}
				
				if (locations.Count > 0)
				{
					this.callStack = new CallStack((CodeLocation[])locations.ToArray(typeof(CodeLocation)));
					
					
					// If atLocation is on deepest routine on CallStack,
					// I will make atLocation CodeLocation with the corresponding CallStack line.
					if(atLocation != null)
					{
						CodeLocation[] stackLocations = this.callStack.GetLocations();
						
						if(atLocation.CodeTrl.Location == stackLocations[stackLocations.Length - 1].CodeTrl.Location)
						{
							stackLocations[stackLocations.Length - 1].Line = atLocation.Line;
							
							return;
						}
					}
				}
				else
				{
					callStack = null;
				}
			}
		}

		/// <summary>
		/// Builds the SQL/PSM stack from CallStack/Routine elements. The routine name is the
		/// element's inner text, and the line is passed through without adjustment. Each Routine
		/// after the first is inserted at index 0, so XML order A, B, C yields stack C, B, A.
		/// </summary>
		private void ProcessCallStack()
		{
            XmlNodeList nodes = rootElement.SelectNodes("//CallStack/Routine");
			if (nodes != null)
			{
				provider.Logging(Environment.NewLine + "PSMD ProcessCallStack In");
			}
            if (nodes.Count > 0)
            {
                ArrayList locations = new ArrayList(nodes.Count);

                foreach (XmlNode node in nodes)
                {
                    XmlNode line = node.Attributes.GetNamedItem("line");

                    if (locations.Count == 0)
                    {
                        locations.Add(Utility.CodeLocationFromServer(provider.GetRoutine(node.InnerText), line.Value,
                            provider.Connection));
                    }
                    else
                    {
                        locations.Insert(0, Utility.CodeLocationFromServer(provider.GetRoutine(node.InnerText), line.Value,
                            provider.Connection));
                    }
                }

                if (locations.Count > 0)
                {
                    callStack = new CallStack((CodeLocation[])locations.ToArray(typeof(CodeLocation)));

					// If atLocation is on deepest routine on CallStack,
					// I will make atLocation CodeLocation with the corresponding CallStack line.
					if(atLocation != null)
					{
						CodeLocation[] stackLocations = this.callStack.GetLocations();

						if(atLocation.CodeTrl.Location == stackLocations[stackLocations.Length - 1].CodeTrl.Location)
						{
							stackLocations[stackLocations.Length - 1].Line = atLocation.Line;
						}
					}
                }
                else
                {
                    callStack = null;
                }
			}
			if (nodes != null)
			{
				provider.Logging(Environment.NewLine + "PSMD ProcessCallStack Out");
			}
        }

		/// <summary>
		/// Each AddRoutine element registers a routine. Its rid is split by Routine.UnifiedRidObj
		/// and Routine.UnifiedRidVersion, and the execution state is reset to Running. atLocation
		/// is moved to line "1" of that routine, and that line is synced onto the deepest stack
		/// frame when the frame is in the same routine.
		/// </summary>
		private void ProcessUnifiedAddRoutines()
		{
			XmlNodeList nodes = null;

			nodes = rootElement.SelectNodes("//AddRoutine");
			
			XmlNode ownerNode = null;
			XmlNode routineNode = null;
			XmlNode typeNode;
			XmlNode specificNode = null;
			XmlNode ridNode = null;

			foreach(XmlNode node in nodes)
			{
				ownerNode = node.Attributes.GetNamedItem("schema");
				routineNode = node.Attributes.GetNamedItem("name");
				typeNode = node.Attributes.GetNamedItem("type");
				specificNode = node.Attributes.GetNamedItem("specificName");
				ridNode = node.Attributes.GetNamedItem("rid");
	
				provider.AddRoutine(new Routine(ownerNode.Value, routineNode.Value,
					specificNode.Value, typeNode.Value, Routine.UnifiedRidObj(ridNode.Value), Routine.UnifiedRidVersion(ridNode.Value)));
				
				// With several AddRoutine elements, provider.Rid ends up holding the last
				// element's raw rid.
				provider.Rid = ridNode.Value;

				this.atState = ExecutionState.Running;
				if(ridNode != null)
				{
					this.atLocation = Utility.CodeLocationFromServer(provider.GetRoutine(ridNode.Value), "1", provider.Connection);		
				}
				if(this.atLocation == null)
				{
					this.atLocation = new CodeLocation(this.callStack.GetLocations()[0].CodeTrl, 1);
				}
				
				if(this.atLocation != null && this.callStack != null)
				{
					CodeLocation[] stackLocations = this.callStack.GetLocations();

					if(stackLocations.Length > 0)
					{
						if(atLocation.CodeTrl.Location == stackLocations[stackLocations.Length - 1].CodeTrl.Location)
						{
							stackLocations[stackLocations.Length - 1].Line = atLocation.Line;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// SQL/PSM reports use the attribute names "specific" and "trid" rather than "specificName"
		/// and "rid", and they carry no version part.
		/// </summary>
		private void ProcessAddRoutines()
		{
			XmlNodeList nodes = rootElement.SelectNodes("//AddRoutines/Routine");
			if (nodes != null)
			{
				provider.Logging(Environment.NewLine + "PSMD ProcessAddRoutines In");
			}
			foreach(XmlNode node in nodes)
			{
				XmlNode ownerNode = node.Attributes.GetNamedItem("schema");
				XmlNode routineNode = node.Attributes.GetNamedItem("name");
				XmlNode typeNode = node.Attributes.GetNamedItem("type");
				XmlNode specificNode = node.Attributes.GetNamedItem("specific");
				XmlNode ridNode = node.Attributes.GetNamedItem("trid");

				provider.AddRoutine(new Routine(ownerNode.Value, routineNode.Value,
					specificNode.Value, typeNode.Value, ridNode.Value, null));
			}
			if (nodes != null)
			{
				provider.Logging(Environment.NewLine + "PSMD ProcessAddRoutines Out");
			}
		}

		/// <summary>
		/// In unified mode this delegates and returns. Otherwise each RoutineUpdates element whose
		/// rid resolves to a known routine has its children dispatched by element name. Children
		/// with neither a tvid nor a vid attribute are skipped, and tvid takes precedence when both
		/// are present.
		/// </summary>
		private void ProcessRoutineUpdates()
		{
			if(IsUnifiedDebugger)
			{
				this.ProcessUnifiedVarUpdates();
				
				this.ProcessUnifiedVariableValue();
				
				return;
			}
			
			XmlNodeList nodes = this.rootElement.SelectNodes("//RoutineUpdates");
			
			if (nodes != null)
			{
				provider.Logging(Environment.NewLine + "PSMD ProcessRoutineUpdates() in");
			}
			foreach (XmlNode node in nodes)
			{
				XmlNode ridNode = node.Attributes.GetNamedItem("rid");
				if (ridNode != null)
				{
					Routine routine = provider.GetRoutine(ridNode.Value);
					if (routine != null)
					{
						foreach(XmlNode updateNode in node.ChildNodes)
						{
							XmlNode vidNode = updateNode.Attributes.GetNamedItem("tvid");
                            if (vidNode == null)
                            {
                                vidNode = updateNode.Attributes.GetNamedItem("vid");
                            }
                            if (vidNode != null)
							{
								string variableId = vidNode.Value;
								// The checks run in order on substrings, so a name containing both
								// "Define" and "Value" is handled as a definition. Names that also
								// contain "BitVar" or "Large" go to ProcessVariableDefineNode,
								// which reads those substrings itself.
								if (updateNode.Name.IndexOf("Define") != -1)
								{
									this.ProcessVariableDefineNode(routine, updateNode);
								}
								else if (updateNode.Name.IndexOf("Value") != -1)
								{
									ProcessVariableValue(routine.GetVariable(variableId), updateNode);
								}
								else if (updateNode.Name.IndexOf("Visibility") != -1)
								{
									// An inner text of "0" hides the variable; any other text,
									// including empty text, shows it.
									string value = updateNode.InnerText;
									Variable var = routine.GetVariable(variableId);
									if (var != null)
									{
										var.Visible = (value != "0");
									}
								}
								else if (updateNode.Name == "VarNull")
								{
									Variable var = routine.GetVariable(variableId);
									if (var != null)
									{
										var.IsNull = true;
									}
								}
							}
						}
					}
				}
			}
			if (nodes != null)
			{
				provider.Logging(Environment.NewLine + "PSMD ProcessRoutineUpdates() out");
			}
		}
		
		/// <summary>
		/// Every VarDefine element in the report is attached to the routine named by the Reply rid.
		/// When there is no Reply rid or the routine is unknown, the definitions are ignored.
		/// </summary>
		private void ProcessUnifiedVarUpdates()
		{
			provider.Logging(Environment.NewLine + "ProcessUnifiedVarUpdates In");
			
			XmlNodeList nodes = rootElement.SelectNodes("//VarDefine");
			
			if(nodes.Count > 0)
			{
				Routine routine = null;
				if(Replyrid != null)
				{
					routine = provider.GetRoutine(Replyrid.Value);
				}
			
				if(Replyrid != null)
				{
					routine = provider.GetRoutine(Replyrid.Value);
					provider.Logging(Environment.NewLine + "Replyrid.Value = " + Replyrid.Value);
				}
				foreach (XmlNode node in nodes)
				{
					XmlNode vidNode = node.Attributes.GetNamedItem("vid");
                    if (vidNode == null)
                    {
                        vidNode = node.Attributes.GetNamedItem("vid");
                    }
					string variableId = vidNode.Value;
					if(routine != null)
					{
						this.ProcessVariableDefineNode(routine, node);
					}
				}
			}
			
			provider.Logging(Environment.NewLine + "ProcessUnifiedVarUpdates Out");
		}

		/// <summary>
		/// Each VarValue element is matched by vid to a variable of the Reply routine. The
		/// variable's IsBinary, set when it was defined, selects the byte or text path. Unlike
		/// ProcessVariableValue, IsNull is not cleared here.
		/// </summary>
		private void ProcessUnifiedVariableValue()
		{
			XmlNodeList nodes = rootElement.SelectNodes("//VarValue");
			
			if(nodes.Count > 0)
			{
				Routine routine = null;
				if(Replyrid != null)
				{
					routine = provider.GetRoutine(Replyrid.Value);
				}

				foreach (XmlNode node in nodes)
				{
					XmlNode vidNode = node.Attributes.GetNamedItem("vid");
                    if (vidNode == null)
                    {
                        vidNode = node.Attributes.GetNamedItem("vid");
                    }
					string variableId = vidNode.Value;

					if(routine != null)
					{
						Variable variable = routine.GetVariable(variableId);
						if(!variable.IsBinary)
						{
							this.ProcessUnifiedVariableTextValue(variable, node);
						}
						else
						{
							this.ProcessUnifiedVariableBinaryValue(variable, node);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the first at node present is used, checked in the order AtLine, AtBreak, AtBreakPt,
		/// AtException. AtLine takes its line from an attribute and the others from inner text.
		/// With no at node, line stays empty and nothing else changes.
		/// </summary>
		private void ProcessUnifiedAtNodes()
		{
			provider.Logging(Environment.NewLine + "ProcessUnifiedAtNodes In");
			XmlNode atLine = rootElement.SelectSingleNode("//AtLine");
			XmlNode atBreak = rootElement.SelectSingleNode("//AtBreak");
			XmlNode atBreakPt = rootElement.SelectSingleNode("//AtBreakPt");
			XmlNode atException = rootElement.SelectSingleNode("//AtException");
			
			XmlNode sqlstateNode = null;
			
			string line = string.Empty;
			if (atLine != null)
			{
				line = atLine.Attributes.GetNamedItem("line").Value;
				atState = ExecutionState.Break;
				sqlstateNode = atLine.Attributes.GetNamedItem("statement");
				provider.Logging(Environment.NewLine + "atLine line = " + line + " State = " + atState.ToString());
			}
			else if (atBreak != null)
			{
				line = atBreak.InnerText;
				atState = ExecutionState.Break;
                provider.Logging(Environment.NewLine + "atBreak line = " + line + " State = " + atState.ToString());
			}
			else if (atBreakPt != null)
			{
				line = atBreakPt.InnerText;
				atState = ExecutionState.BreakPoint;
				provider.Logging(Environment.NewLine + "atBreakPt line = " + line + " State = " + atState.ToString());
			}
			else if (atException != null)
			{
				line = atException.InnerText;
				atState = ExecutionState.Break;
				exception = true;
                provider.Logging(Environment.NewLine + "atException line = " + line + " State = " + atState.ToString());
			}

			if(line != string.Empty)
			{
				// The location is built from the Reply routine, and the line is passed unchanged.
				if(Replyrid != null && Replyrid.Value.Length > 0)
				{
					provider.Logging("Replyrid = "+ Replyrid.Value);
					atLocation = Utility.CodeLocationFromServer(provider.GetRoutine(Replyrid.Value), line, provider.Connection);		
				}

				// This is reached only when no location has been set yet, by this report or an
				// earlier one. It uses the first stack frame with the line reduced by one, so "7"
				// becomes 6.
				if(this.atLocation == null)
				{
					if(this.callStack != null)
					{
						if(line.Length > 0)
							atLocation = new CodeLocation(this.callStack.GetLocations()[0].CodeTrl, int.Parse(line) - 1);
					}
				}

				// Copies the new line onto the deepest (last) stack frame when that frame belongs
				// to the same routine, so the stack view matches the current position.
				if(this.atLocation != null && this.callStack != null)
				{
					if(line.Length > 0)
					{
						CodeLocation[] stackLocations = this.callStack.GetLocations();
	
						if(atLocation.CodeTrl.Location == stackLocations[stackLocations.Length - 1].CodeTrl.Location)
						{
							stackLocations[stackLocations.Length - 1].Line = atLocation.Line;
						}
					}
				}
			}
			provider.Logging(Environment.NewLine + "ProcessUnifiedAtNodes Out");
		}
		
		/// <summary>
		/// Uses the same priority of at nodes as the unified version, but also takes rid and state
		/// attributes from the chosen node.
		/// </summary>
		private void ProcessAtNodes()
		{
			XmlNode atLine = rootElement.SelectSingleNode("//AtLine");
			XmlNode atBreak = rootElement.SelectSingleNode("//AtBreak");
			XmlNode atBreakPt = rootElement.SelectSingleNode("//AtBreakPt");
			XmlNode atException = rootElement.SelectSingleNode("//AtException");
			XmlNode state = null;
			XmlNode rid = null;
			string line = string.Empty;
			if (atLine != null)
			{
				line = atLine.Attributes.GetNamedItem("line").Value;
				atState = ExecutionState.Break;
				rid = atLine.Attributes.GetNamedItem("rid");
				state = atLine.Attributes.GetNamedItem("state");
			}
			else if (atBreak != null)
            {
                line = atBreak.InnerText;
				atState = ExecutionState.Break;
				rid = atBreak.Attributes.GetNamedItem("rid");
				state = atBreak.Attributes.GetNamedItem("state");
			}
			else if (atBreakPt != null)
			{
				line = atBreakPt.InnerText;
				atState = ExecutionState.BreakPoint;
				rid = atBreakPt.Attributes.GetNamedItem("rid");
				state = atBreakPt.Attributes.GetNamedItem("state");
			}
			else if (atException != null)
			{
				line = atException.InnerText;
				atState = ExecutionState.Break;
				rid = atException.Attributes.GetNamedItem("rid");
				state = atException.Attributes.GetNamedItem("state");
				this.exception = true;
			}

			if (state != null)
			{
				// An empty state attribute turns a Break back into Running, while a non-empty one
				// is kept as SqlState. With no state attribute, SqlState stays empty from the
				// start of the parse.
				sqlState = state.Value;
				if (sqlState.Length == 0) atState = ExecutionState.Running;
			}

			if (rid != null)
			{
				atLocation = Utility.CodeLocationFromServer(
					provider.GetRoutine(rid.Value), line, provider.Connection);
			}
			
			// This is a workaround for the server's reporting of line number.
			if (atLocation == null)
			{
				if (callStack != null)
				{
					if(line.Length > 0)
						atLocation = new CodeLocation(callStack.GetLocations()[0].CodeTrl, int.Parse(line) - 1);
				}
			}
			
			if(this.atLocation != null && this.callStack != null)
			{
				if(line.Length > 0)
				{
					CodeLocation[] stackLocations = this.callStack.GetLocations();

					if(atLocation.CodeTrl.Location == stackLocations[stackLocations.Length - 1].CodeTrl.Location)
					{
						stackLocations[stackLocations.Length - 1].Line = atLocation.Line;
					}
				}
			}
		}

		/// <summary>
		/// TimedOut also makes ProcessSpecialNodes mark the report as special.
		/// </summary>
		private void ProcessTimedOut()
		{
			this.timedOut = (rootElement.SelectSingleNode("//TimedOut") != null);
			if (this.timedOut)
			{
				provider.Logging(Environment.NewLine + "ProcessTimedOut timedOut found ");
			}
		}

		private void ProcessMoreData()
		{
			this.moreData = rootElement.SelectSingleNode("//MoreData") != null;
		}

		private void ProcessEndNodes()
		{
			this.endRun = rootElement.SelectSingleNode("//EndRun") != null;
			this.endSession = rootElement.SelectSingleNode("//EndSession") != null;
		}

		/// <summary>
		/// The report is special when any one of these four elements appears anywhere in it.
		/// </summary>
		private void ProcessSpecialNodes()
		{
			this.isSpecialReport = rootElement.SelectSingleNode("//SessionTimeOut") != null
				|| rootElement.SelectSingleNode("//TimedOut") != null 
				|| rootElement.SelectSingleNode("//MaxVarReportSize") != null
				|| rootElement.SelectSingleNode("//LogXML") != null;
		}

		/// <summary>
		/// Replaces any variable with the same id by a fresh Variable, so its old value and flags
		/// are discarded. The id comes from tvid, otherwise vid, otherwise it is empty. Optional
		/// attributes are parsed only when present, and the provider is subscribed to the new
		/// variable's ValueUpdated event.
		/// </summary>
		private void ProcessVariableDefineNode(Routine routine, XmlNode node)
		{
			string id = string.Empty;
			if (node.Attributes.GetNamedItem("tvid") != null)
			{
				id = node.Attributes.GetNamedItem("tvid").Value;
			}
            else if (node.Attributes.GetNamedItem("vid") != null)
            {
                id = node.Attributes.GetNamedItem("vid").Value;
            }
			Variable var = new Variable(routine, id);
			Variable oldVar = routine.GetVariable(id);
			if (oldVar != null)
			{
				routine.RemoveVariable(oldVar);
			}
			routine.AddVariable(var);

			if (node.Attributes.GetNamedItem("line") != null) 
			{
				var.Line = int.Parse(node.Attributes.GetNamedItem("line").Value);
			}
			if (node.Attributes.GetNamedItem("name") != null) 
			{
				var.Name = node.Attributes.GetNamedItem("name").Value;
			}
			if (node.Attributes.GetNamedItem("size") != null) 
			{
				var.Size = int.Parse(node.Attributes.GetNamedItem("size").Value);
			}
			if (node.Attributes.GetNamedItem("scale") != null) 
			{
				var.Scale = byte.Parse(node.Attributes.GetNamedItem("scale").Value);
			}
			if (node.Attributes.GetNamedItem("type") != null) 
			{
				var.Type = node.Attributes.GetNamedItem("type").Value;
			}
						
			string nodeName = node.Name;
			if (IsUnifiedDebugger)
			{
				// In unified mode, binary status comes only from the type code: "20" or "21" means
				// binary. IsLarge is not set on this path.
				var.IsBinary = (node.Attributes.GetNamedItem("type").Value == "20") || (node.Attributes.GetNamedItem("type").Value == "21");
			}
			else
			{
				var.IsBinary = (nodeName.IndexOf("BitVar") != -1);
				var.IsLarge = (nodeName.IndexOf("Large") != -1);
			}

			var.ValueUpdated += new ValueUpdatedHandler(provider.VariableValueUpdated);
		}

		private void ProcessVariableValue(Variable var, XmlNode node)
		{
			// Clearing IsNull first means a later Value element overrides an earlier VarNull for
			// the same variable.
			var.IsNull = false;
			if (!var.IsBinary)
			{
				this.ProcessVariableTextValue(var, node);
			}
			else
			{
				this.ProcessVariableBinaryValue(var, node);
			}
		}

		/// <summary>
		/// Attributes present on the node update the variable's stored size and offsets, and the
		/// presence of bsize, not its value, enables the buffer path. On that path, UTF-8 bytes
		/// starting at BOffset are decoded into a char buffer at LargeOffset; otherwise the element
		/// text becomes the value.
		/// </summary>
		private void ProcessVariableTextValue(Variable var, XmlNode node)
		{	
			string id = node.Attributes.GetNamedItem("vid").Value;
			if (node.Attributes.GetNamedItem("size") != null) 
			{
				var.Size = int.Parse(node.Attributes.GetNamedItem("size").Value);
			}
			if (node.Attributes.GetNamedItem("boffset") != null)
			{
				var.BOffset = int.Parse(node.Attributes.GetNamedItem("boffset").Value);
			}
			bool nonzeroBsize = true;
			if (node.Attributes.GetNamedItem("bsize") != null) 
			{
				var.BSize = int.Parse(node.Attributes.GetNamedItem("bsize").Value);
			}
			else
			{
				nonzeroBsize = false;
			}

			if (var.IsLarge && node.Attributes.GetNamedItem("offset") != null) 
			{
				var.LargeOffset = int.Parse(node.Attributes.GetNamedItem("offset").Value);
			}
			if (nonzeroBsize && (var.IsLarge || this.isVersionAtLeast82 || this.IsZos))
			{
				// When BOffset lies past the end of the buffer, Data keeps its previous value.
				if (var.BOffset < binary.Length)
				{
					char[] temp = var.Data as char[];
					// A missing or larger existing buffer is replaced by an empty one of Size
					// chars. A smaller one is grown and keeps its contents, so a 10-char buffer
					// and Size 16 give 16 chars with the first 10 kept. Equal sizes reuse the
					// buffer.
					if ((temp == null) || var.Size < temp.Length)
					{
						var.Data = new char[var.Size];
					}
					else if (var.Size > temp.Length)
					{
						char[] data = new char[var.Size];
						temp.CopyTo(data, 0);
						temp = data;
						var.Data = temp;
					}
					System.Text.Encoding.UTF8.GetChars(binary, var.BOffset, var.BSize, (char[])var.Data, var.LargeOffset);
				   
				}
			}
			else
			{
				var.Data = node.InnerText;
			}
		}

		/// <summary>
		/// Unlike the SQL/PSM version, the buffer is sized by BSize (a byte count) rather than
		/// Size, and LargeOffset is not read from the node. A "null" attribute of "1" clears Data,
		/// but only when there is no bsize.
		/// </summary>
		private void ProcessUnifiedVariableTextValue(Variable var, XmlNode node)
		{
			provider.Logging(Environment.NewLine + "ProcessUnifiedVariableTextValue in " + node.OuterXml);
			string id = node.Attributes.GetNamedItem("vid").Value;

			if (node.Attributes.GetNamedItem("boffset") != null)
			{
				var.BOffset = int.Parse(node.Attributes.GetNamedItem("boffset").Value);
			}
			bool nonzeroBsize = true;
			if (node.Attributes.GetNamedItem("bsize") != null) 
			{
				var.BSize = int.Parse(node.Attributes.GetNamedItem("bsize").Value);
			}
			else
			{
				nonzeroBsize = false;
			}

			if (nonzeroBsize)
			{
				if (var.BOffset < binary.Length)
				{
					char[] temp = var.Data as char[];
					if ((temp == null) || var.BSize < temp.Length)
					{
						var.Data = new char[var.BSize];
					}
					else if (var.BSize > temp.Length)
					{
						char[] data = new char[var.BSize];
						temp.CopyTo(data, 0);
						temp = data;
						var.Data = temp;
					}
					System.Text.Encoding.UTF8.GetChars(binary, var.BOffset, var.BSize, (char[])var.Data, var.LargeOffset);

				}
			}
			else if (node.Attributes.GetNamedItem("null") != null && node.Attributes.GetNamedItem("null").Value == "1")
			{
				var.Data = null;
			}
			else
			{
				var.Data = node.InnerText;
			}

			provider.Logging(Environment.NewLine + "ProcessUnifiedVariableTextValue out " + node.OuterXml);
		}

		/// <summary>
		/// Behaves like the text version but copies BSize raw bytes. It does not require a bsize
		/// attribute, so an absent one reuses the BSize stored from an earlier value.
		/// </summary>
		private void ProcessVariableBinaryValue(Variable var, XmlNode node)
		{
			string id = node.Attributes.GetNamedItem("vid").Value;
			if (node.Attributes.GetNamedItem("size") != null) 
			{
				var.Size = int.Parse(node.Attributes.GetNamedItem("size").Value);
			}
			if (node.Attributes.GetNamedItem("boffset") != null)
			{
				var.BOffset = int.Parse(node.Attributes.GetNamedItem("boffset").Value);
			}
			if (node.Attributes.GetNamedItem("bsize") != null) 
			{
				var.BSize = int.Parse(node.Attributes.GetNamedItem("bsize").Value);
			}
			if (var.IsLarge && node.Attributes.GetNamedItem("offset") != null) 
			{
				var.LargeOffset = int.Parse(node.Attributes.GetNamedItem("offset").Value);
			}
			if (var.BOffset < binary.Length)
			{
				byte[] temp = var.Data as byte[];
				if ((temp == null) || var.Size < temp.Length)
				{
					var.Data = new byte[var.Size];
				}
				else if (var.Size > temp.Length)
				{
					byte[] data = new byte[var.Size];
					temp.CopyTo(data, 0);
					temp = data;
					var.Data = temp;
				}
				Array.Copy(binary, var.BOffset, (byte[])var.Data, var.LargeOffset, var.BSize);
			}
		}

		/// <summary>
		/// The byte buffer is sized by the Size stored from the definition, while BSize bytes are
		/// copied from BOffset to LargeOffset.
		/// </summary>
		private void ProcessUnifiedVariableBinaryValue(Variable var, XmlNode node)
		{
			provider.Logging(Environment.NewLine + "ProcessUnifiedVariableBinary in " + node.OuterXml);
			
			if (node.Attributes.GetNamedItem("boffset") != null)
			{
				var.BOffset = int.Parse(node.Attributes.GetNamedItem("boffset").Value);
			}
			if (node.Attributes.GetNamedItem("bsize") != null) 
			{
				var.BSize = int.Parse(node.Attributes.GetNamedItem("bsize").Value);
			}

			provider.Logging(Environment.NewLine + "binary length = " + binary.Length.ToString());
			
			if (var.BOffset < binary.Length)
			{
				byte[] temp = var.Data as byte[];
				if ((temp == null) || var.Size < temp.Length)
				{
					var.Data = new byte[var.Size];
				}
				else if (var.Size > temp.Length)
				{
					byte[] data = new byte[var.Size];
					temp.CopyTo(data, 0);
					temp = data;
					var.Data = temp;
				}
				Array.Copy(binary, var.BOffset, (byte[])var.Data, var.LargeOffset, var.BSize);
				
				System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
				provider.Logging(Environment.NewLine + "binary  = " + encoding.GetString(binary));
			}
		}
		
	/// <summary>
	/// Returns true when a Failure element appears anywhere in the report, which makes ParseUnified
	/// stop before any other step.
	/// </summary>
	private bool ProcessFailure()
	{
		XmlNodeList nodes = rootElement.SelectNodes("//Failure");
		
		if(nodes.Count > 0)
		{
			return true;
		}
		
		return false;
	}
		#endregion
	}
}
