/*
 * Renames columns inside DB2 object text. For each old column name in the supplied list, the body
 * is split into chunks by the parser Shell, each parsable chunk's XML parse tree is walked, and
 * each matching identifier's offset and size are used to splice the new name into the text.
 * GetSQLScript is the entry point: it strips double quotes, resets the result and calls Do, which
 * picks a path by object type (Views for views, tag_Trigger or tag_Functions for triggers and
 * functions, a regular expression in tag_Constains for constraints). Views, triggers and functions
 * edit aBody in place and copy it to aSqlText, while constraint edits accumulate in aSqlText.
 * Within one parse tree, t_i and b carry the length change of earlier replacements so that later
 * parser offsets can be shifted to match the edited text.
 */
using System;
using System.Collections;
using DorleRia.Schema.Common.Pl;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Xml.XPath;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel
{
	public class DependencesParser
	{
		#region Initial data
		/// <summary>
		/// Maps each old column name (its keys) to the new name through GetNewColumnName; this
		/// placeholder instance is replaced by the constructor.
		/// </summary>
		private readonly DependencesColumnsList aList = new DependencesColumnsList("", "");
		/// <summary>
		/// Working SQL text; view, trigger and function replacements are spliced directly into it,
		/// so its contents change while Do runs.
		/// </summary>
		private string aBody = string.Empty;
		/// <summary>
		/// Selects which branch of Do runs; only View, Trigger, Function and Constraint have
		/// handling.
		/// </summary>
		private readonly SQLObject aType;

		private readonly Language aLanguage;
		private readonly ParseInfoVersion aParseVersion;
		private int aBuffer;
		private readonly string TableName = string.Empty;
		private readonly string DBName = string.Empty;
		/// <summary>
		/// Result text returned by Do; constraint replacements accumulate here across column names,
		/// and the other paths copy aBody into it after each pass.
		/// </summary>
		private string aSqlText = string.Empty;
		private Shell shell;
		/// <summary>
		/// Running count of characters by which earlier replacements in the current subtree changed
		/// the text; reset to 0 before each subtree and applied to later offsets by Normalise.
		/// </summary>
		private int t_i;
		/// <summary>
		/// Direction of the most recent length change: true when the text grew, false when it
		/// shrank, null when unchanged or nothing was replaced; Normalise uses it to decide whether
		/// t_i is added or subtracted.
		/// </summary>
		private bool? b;
		/// <summary>
		/// Marks where in the statement a match was found; only Events and TriggerType are ever
		/// assigned.
		/// </summary>
		private enum Block
		{
			QName,
			Trigger_On,
			References,
			Select,
			Update,
			Insert,
			Set,
			TriggerType,
			Events,
		}
		/// <summary>
		/// Controls tag_Qname's name test: DoNotCompare accepts any name, while OldVSNew and
		/// CheckLikeTable both require equality with the expected value.
		/// </summary>
		private enum CheckingValue
		{
			OldVSNew,
			DoNotCompare,
			CheckLikeTable,

		}
		private enum WhatThis
		{
			Table,
			Column,
		}
		/// <summary>
		/// One identifier occurrence found in the parse tree; being a struct, copies stored in an
		/// ArrayList are boxed, so changing a local copy does not change the stored entry.
		/// </summary>
		private struct oldColumn
		{
			/// <summary>
			/// sometimes this can be a Table Reference, even though the class has been called ColumnName
			/// </summary>
			public string TableRefs;
			public string OldName;
			/// <summary>
			/// X is the identifier's character offset and Y its size, as reported by the parser,
			/// not a second coordinate.
			/// </summary>
			public Point Positions;
			/// <summary>
			/// if this is true then we do not need to 
			/// process this for the trigger with no references
			/// </summary>
			public bool IsAlreadyModiFied;
			public Block Location;
			public WhatThis Type;
		}
		#endregion

		#region Initialisation
		/// <summary>
		/// Only stores the inputs; nothing is parsed until GetSQLScript is called. dName and TName
		/// name the database and table whose columns are renamed.
		/// </summary>
		public DependencesParser(string dName, string TName, string Body, DependencesColumnsList List, SQLObject ObjectOfSQL, Language Lang, ParseInfoVersion ParseVersion)
		{
			aList = List;
			aBody = Body;
			aType = ObjectOfSQL;
			aLanguage = Lang;
			aParseVersion = ParseVersion;
			TableName = TName;
			DBName = dName;
		}
		#endregion

		#region Helper methods

		private Point GetQuotes(string inPut)
		{
			Point p = new Point(-1, -1);
			if (inPut[0] == '"')
			{
				if (inPut[inPut.Length - 1] == '"')
				{
					p.X = 0;
					p.Y = inPut.Length - 1;
					return p;
				}
			}
			return p;
		}
		/// <summary>
		/// Rebuilds the replacement for one regex match by wrapping NewColumn in the delimiters
		/// found at the match's ends, so surrounding punctuation survives. Example: FirstChar '('
		/// and SecondChar ' ' with NewColumn YEARS give "(YEARS ". The result is empty whenever
		/// SecondChar is 'n', even if FirstChar was set.
		/// </summary>
		private string NormaliseBracket(string NewColumn, Brackets bracket)
		{
			string Data = string.Empty;
			string ReturnData = string.Empty;
			//first we see if we have bracket in the first chat space
			//then add it 
			if (bracket.FirstChar != 'n')
			{
				// Location.X is always 0 when it comes from LogicString, so this prefixes the
				// delimiter.
				Data = NewColumn.Insert(bracket.Location.X, bracket.FirstChar.ToString());
			}
			if (bracket.SecondChar != 'n')
			{
				//check to see if we need to use the first charter space data
				if (!string.IsNullOrEmpty(Data))
				{
					ReturnData = Data.Insert(Data.Length, bracket.SecondChar.ToString());
				}
				else
				{
					ReturnData = NewColumn.Insert(NewColumn.Length, bracket.SecondChar.ToString());
				}
			}
			return ReturnData;
		}
		/// <summary>
		/// Returns the character unchanged when it is one of the delimiters the constraint regex
		/// accepts, or '.', and 'n' otherwise; 'n' is the no-delimiter marker that NormaliseBracket
		/// tests for.
		/// </summary>
		private char FindBrackets(char br)
		{
			switch (br)
			{
				case ' ':
					return ' ';
				case '>':
					return '>';
				case '<':
					return '<';
				case '-':
					return '-';
				case '+':
					return '+';
				case '*':
					return '*';
				case '.':
					return '.';
				case ')':
					return ')';
				case '(':
					return '(';
				case ',':
					return ',';
				case '"':
					return '"';
				case '\\':
					return '\\';
				case '/':
					return '/';
				case '|':
					return '|';
			}
			return 'n';
		}
		/// <summary>
		/// Reads the first and last characters of a match into a Brackets value, recording index 0
		/// and the last index as Location. Empty or null input leaves both characters as 'n';
		/// FirstModified is true only when a leading delimiter was found.
		/// </summary>
		private Brackets LogicString(string inPut, out bool FirstModified)
		{
			Brackets bracket = new Brackets();
			bracket.FirstChar = 'n';
			bracket.SecondChar = 'n';
			FirstModified = false;
			int i;
			if (!string.IsNullOrEmpty(inPut))
			{
				bracket.FirstChar = FindBrackets(inPut[0]);
				bracket.Location.X = 0;

				i = inPut.Length - 1;
				bracket.SecondChar = FindBrackets(inPut[i]);
				bracket.Location.Y = i;

				if (bracket.FirstChar != 'n')
				{
					FirstModified = true;
				}
			}
			return bracket;
		}
		/// <summary>
		/// If this this has been done
		/// you have to increase the position 
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="NewValue"></param>
        /// <param name="b_direction"></param>
		/// <returns>
		/// return the numebr of charcterrs to
		/// add to internal body string 
		/// </returns>
		private int ReplaceIt(oldColumn oldValue, string NewValue, out bool? b_direction)
		{
			if (!oldValue.IsAlreadyModiFied)
			{
				int n_oldName = oldValue.OldName.Length;
				int n_newName = NewValue.Length;
				// we have exact numbers
				if (n_oldName == n_newName)
				{
					aBody = aBody.Remove(oldValue.Positions.X, oldValue.Positions.Y).Insert(oldValue.Positions.X, NewValue);
					b_direction = null;
					return 0;
				}
				else if (n_newName > n_oldName)
				{
					aBody = aBody.Remove(oldValue.Positions.X, oldValue.Positions.Y).Insert(oldValue.Positions.X, NewValue);
					b_direction = true;
					return n_newName - n_oldName;
				}
				else if (n_newName < n_oldName)
				{
					aBody = aBody.Remove(oldValue.Positions.X, oldValue.Positions.Y).Insert(oldValue.Positions.X, NewValue);
					b_direction = false;
					return n_oldName - n_newName;
				}
			}
			b_direction = null;
			return -1;
		}

		/// <summary>
		/// Shifts a parser offset by the accumulated change so it points into the already edited
		/// aBody: with loc 5 and b true an identifier reported at offset 40 moves to 45, with b
		/// false to 35. A loc of zero or less, or a null direction, leaves the offset unchanged.
		/// </summary>
		private oldColumn Normalise(oldColumn old, int loc, bool? b)
		{
			if (loc > 0)
			{
				if (b == true)
				{
					old.Positions.X += loc;
				}
				else if (b == false)
				{
					old.Positions.X -= loc;
				}
			}
			return old;
		}

		/// <summary>
		/// View splice: removes positions.Y characters at positions.X from Body and inserts
		/// NewName, also storing Body in aSqlText. It returns an empty string, which Do treats as
		/// no change, when either coordinate is 0 or negative (including the (-1, -1) not-found
		/// value) or NewName is empty.
		/// </summary>
		private string ReplaceIt(Point positions, string NewName, string Body)
		{
			aSqlText = Body;
			if (positions.X > 0 && positions.Y > 0)
			{
				if (!string.IsNullOrEmpty(NewName))
				{
					return aSqlText.Remove(positions.X, positions.Y).Insert(positions.X, NewName);
				}
			}
			return string.Empty;
		}
		#endregion

		/// <summary>
		/// Examine the xml reader and return the qname column as an oldColumn 
		/// struct, if the xml has 
		/// column identifier then return the column to be modifed
		/// </summary>
		/// <param name="rd"></param>
		/// <returns>
		/// an oldColumn struct
		/// </returns>
		private oldColumn tag_Qname(XmlReader rd, string OldValue, CheckingValue check)
		{
			oldColumn data = new oldColumn();
			if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "COLUMN") == 0
				|| rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "TRIGGER_ON") == 0
				|| rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "ALIAS") == 0)
			{
				// Two reads move from the wrapper element to the QNAME or IDENTIFIER inside it,
				// which the following checks expect to be the current node.
				rd.Read();
				rd.Read();
			}
			if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "QNAME") == 0)
			{
				rd.Read();
			}

			if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "IDENTIFIER") == 0)
			{
				// The first identifier's value, offset and size are kept: for a single-part name
				// they are the result, and for a two-part name the value becomes the qualifier.
				rd.MoveToAttribute("value");
				string value = rd.Value.Trim('"').Trim(' ');
				rd.MoveToAttribute("offset");
				int offset = int.Parse(rd.Value);
				rd.MoveToAttribute("size");
				int size = int.Parse(rd.Value);
				rd.MoveToElement();
				// Reading once more shows whether a second IDENTIFIER follows, that is, whether
				// the name is qualified.
				rd.Read();
				if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "IDENTIFIER") == 0)
				{
					rd.MoveToAttribute("value");
					if (string.Compare(rd.Value.ToLower().Trim('"').Trim(' '), OldValue.ToLower().Trim('"').Trim(' ')) == 0 || check == CheckingValue.DoNotCompare)
					{
						data.OldName = rd.Value.Trim('"').Trim(' ');
						data.TableRefs = value;
						rd.MoveToAttribute("offset");
						data.Positions.X = int.Parse(rd.Value);
						rd.MoveToAttribute("size");
						data.Positions.Y = int.Parse(rd.Value);
						data.IsAlreadyModiFied = false;
						rd.Read();
					}
				}
				else
				{
					// Only the identifier value is trimmed here; OldValue is compared lower-cased
					// but untrimmed.
					if (string.Compare(value.ToLower(), OldValue.ToLower()) == 0 || check == CheckingValue.DoNotCompare)
					{
						data.OldName = value;
						data.TableRefs = null;
						data.Positions.X = offset;
						data.Positions.Y = size;
						data.IsAlreadyModiFied = false;
					}
				}
				// Both outcomes return the same data; callers continue reading from wherever the
				// reader now stands.
				rd.MoveToElement();
				if (rd.NodeType == XmlNodeType.EndElement && 0 == string.Compare(rd.Name, "QNAME"))
				{
					return data;
				}
			}
			return data;
		}
		/// <summary>
		/// Walks one trigger's parse tree in document order and renames OldColumn where it refers
		/// to TableName. It builds context as it goes: TableMain, the table from TRIGGER_ON (with a
		/// REFERENCING alias stored in its TableRefs); Tables, the TABLE_REF entries naming
		/// TableName; and CallBackData, occurrences already found. Each replacement goes through
		/// Normalise and then ReplaceIt so t_i and b stay in step with aBody, and each occurrence
		/// is marked IsAlreadyModiFied afterwards.
		/// </summary>
		private void tag_Trigger(XmlReader rd, string NewColumn, string OldColumn, string TableName, string DatabaseName)
		{
			ArrayList CallBackData = new ArrayList();
			ArrayList Tables = new ArrayList();
			oldColumn TableMain = new oldColumn();
			oldColumn PreviousAlias = new oldColumn();
			while (rd.Read())
			{
				if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
					"EVENTS") == 0)
				{
					// Two reads step past the EVENTS start before its children are scanned; the
					// scan ends at TRIGGER_TYPE.
					rd.Read();
					rd.Read();
					while (rd.Read())
					{
						if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
							"COLUMN") == 0)
						{
							// Columns listed under EVENTS are renamed as soon as they equal
							// OldColumn and are recorded as already modified.
							oldColumn vals = this.tag_Qname(rd, OldColumn, CheckingValue.OldVSNew);
							if (!string.IsNullOrEmpty(vals.OldName))
							{
								vals.Location = Block.Events;
								vals.Type = WhatThis.Column;
								vals = Normalise(vals, this.t_i, this.b);
								t_i += this.ReplaceIt(vals, NewColumn, out this.b);
								vals.IsAlreadyModiFied = true;
								CallBackData.Add(vals);
							}
						}
						if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
							"TRIGGER_ON") == 0)
						{
							TableMain = this.tag_Qname(rd, TableName, CheckingValue.CheckLikeTable);
						}
						if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
							"REFERENCING") == 0)
						{
							// Each ALIAS in the REFERENCING clause is checked against the
							// collected occurrences; because the entries are boxed structs,
							// updated copies are gathered in l and replace CallBackData
							// afterwards.
							while (rd.Read())
							{
								if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name, "ALIAS") == 0)
								{
									PreviousAlias = this.tag_Qname(rd, string.Empty, CheckingValue.DoNotCompare);
									ArrayList l = new ArrayList();
									for (int i = 0; i < CallBackData.Count; i++)
									{
										oldColumn v = (oldColumn)CallBackData[i];
										// A qualified occurrence not yet renamed is renamed when
										// its qualifier equals this alias.
										if (!string.IsNullOrEmpty(PreviousAlias.OldName) && !string.IsNullOrEmpty(v.TableRefs)
											&& !string.IsNullOrEmpty(v.OldName) && !v.IsAlreadyModiFied)
										{
											if (string.Compare(PreviousAlias.OldName.ToLower(), v.TableRefs.ToLower()) == 0)
											{
												v = Normalise(v, this.t_i, this.b);
												this.t_i += ReplaceIt(v, NewColumn, out this.b);
												v.IsAlreadyModiFied = true;
											}
										}
										else if (!string.IsNullOrEmpty(v.OldName))
										{
											// Otherwise an occurrence not yet renamed is renamed
											// when the trigger's ON table equals TableName and its
											// name equals OldColumn.
											if (!string.IsNullOrEmpty(OldColumn) && !string.IsNullOrEmpty(TableMain.OldName))
											{
												if (string.Compare(TableName.ToLower(), TableMain.OldName.ToLower()) == 0 && string.Compare(OldColumn.ToLower(), v.OldName.ToLower()) == 0 && !v.IsAlreadyModiFied)
												{
													v = Normalise(v, this.t_i, this.b);
													this.t_i += ReplaceIt(v, NewColumn, out this.b);
													v.IsAlreadyModiFied = true;
												}
											}
										}
										l.Add(v);
									}
									// With no occurrences collected yet, the alias is remembered
									// on TableMain so references through it can be matched in the
									// trigger body.
									if (CallBackData.Count <= 0)
									{
										if (!string.IsNullOrEmpty(TableMain.OldName))
										{
											TableMain.TableRefs = PreviousAlias.OldName;
										}
									}
									CallBackData = l;
								}
								if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "REFERENCING") == 0)
								{
									break;
								}
							}
						}
						if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
							"TRIGGER_TYPE") == 0) break;
					}
				}
				// A REFERENCING element met outside EVENTS also sets TableMain's alias, from
				// whatever name tag_Qname reads at this position.
				if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "REFERENCING") == 0)
				{
					PreviousAlias = this.tag_Qname(rd, string.Empty, CheckingValue.DoNotCompare);
					if (!string.IsNullOrEmpty(TableMain.OldName))
					{
						TableMain.TableRefs = PreviousAlias.OldName;
					}
				}
				if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
					"TRIGGER_TYPE") == 0)
				{
					// From TRIGGER_TYPE to the end of TRIGGER_BODY, table references are collected
					// and column references inside expressions are renamed.
					while (rd.Read())
					{
						if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "TABLE_REF_LIST") == 0)
						{
							while (rd.Read())
							{
								if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "TABLE_REF") == 0)
								{
									while (rd.Read())
									{
										if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "QNAME") == 0)
										{
											// Only table references whose name equals TableName
											// are kept; an ALIAS that follows is then read into
											// the local copy's TableRefs.
											oldColumn data = tag_Qname(rd, TableName, CheckingValue.OldVSNew);
											if (!string.IsNullOrEmpty(data.OldName))
											{
												Tables.Add(data);
												data.Type = WhatThis.Table;
												while (rd.Read())
												{
													if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "ALIAS") == 0)
													{
														oldColumn AliasName = this.tag_Qname(rd, string.Empty, CheckingValue.DoNotCompare);
														if (!string.IsNullOrEmpty(AliasName.OldName))
														{
															data.TableRefs = AliasName.OldName;
														}
													}
													// Stops at the end of the alias or of the table
													// reference, whichever comes first.
													if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "ALIAS") == 0 || rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "TABLE_REF") == 0)
													{
														break;
													}
												}
											}
										}
										if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "TABLE_REF") == 0)
										{
											break;
										}
									}
									if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "TABLE_REF") == 0)
									{
										break;
									}
								}
							}
						}
						if (rd.NodeType == XmlNodeType.Element)
						{
							// Inside an EXPR or QNAME, each QNAME or IDENTIFIER is tested as a
							// reference to OldColumn until the closing QNAME.
							if (string.Compare(rd.Name, "EXPR") == 0 || string.Compare(rd.Name, "QNAME") == 0)
							{
								while (rd.Read())
								{
									if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "QNAME") == 0
										|| rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "IDENTIFIER") == 0)
									{
										oldColumn IBData = this.tag_Qname(rd, OldColumn, CheckingValue.OldVSNew);
										if (!string.IsNullOrEmpty(IBData.OldName))// gets back qname and ident
										{
											IBData.Location = Block.TriggerType;//currrent data location
											IBData.Type = WhatThis.Column;

											IBData.IsAlreadyModiFied = false;
											bool FoundThis = false;
											// Checks run from most to least specific, and
											// FoundThis keeps a later check from renaming an
											// occurrence an earlier one handled: a qualifier
											// matching a collected table reference, then a
											// qualifier matching the trigger table's REFERENCING
											// alias, then the bare name.
											if (!string.IsNullOrEmpty(IBData.TableRefs))
											{
												foreach (oldColumn v in Tables)
												{
													if (!string.IsNullOrEmpty(TableMain.TableRefs) && !string.IsNullOrEmpty(IBData.TableRefs) && !string.IsNullOrEmpty(v.TableRefs))
													{
														if (string.Compare(v.TableRefs.ToLower().Trim('"').Trim(' '), IBData.TableRefs.ToLower().Trim('"').Trim(' ')) == 0
															&& string.Compare(v.OldName.ToLower().Trim('"').Trim(' '), OldColumn.ToLower().Trim('"').Trim(' ')) == 0
															&& string.Compare(v.OldName.ToLower().Trim('"').Trim(' '), TableName.ToLower().Trim('"').Trim(' ')) == 0)
														{
															CallBackData.Add(IBData);
															FoundThis = true;
															IBData = this.Normalise(IBData, this.t_i, this.b);
															this.t_i += this.ReplaceIt(IBData, NewColumn, out this.b);
															IBData.IsAlreadyModiFied = true;
														}
													}
												}
											}
											if (!FoundThis && !string.IsNullOrEmpty(TableMain.TableRefs) && !string.IsNullOrEmpty(IBData.TableRefs))
											{
												if (string.Compare(TableMain.TableRefs.ToLower().Trim('"').Trim(' '),
													IBData.TableRefs.ToLower().Trim('"').Trim(' ')) == 0
													&& string.Compare(OldColumn.ToLower().Trim('"').Trim(' '), IBData.OldName.ToLower().Trim('"').Trim(' ')) == 0)
												{
													FoundThis = true;
													CallBackData.Add(IBData);
													IBData = this.Normalise(IBData, this.t_i, this.b);
													this.t_i += this.ReplaceIt(IBData, NewColumn, out this.b);
													IBData.IsAlreadyModiFied = true;
												}
											}
											// tag_Qname only returns names equal to OldColumn, so
											// this last check holds for any occurrence not renamed
											// above, whatever its qualifier.
											if (!FoundThis && string.Compare(OldColumn.ToLower().Trim('"').Trim(' '),
												IBData.OldName.ToLower().Trim('"').Trim(' ')) == 0)
											{
												CallBackData.Add(IBData); ;
												IBData = this.Normalise(IBData, this.t_i, this.b);
												this.t_i += this.ReplaceIt(IBData, NewColumn, out this.b);
												IBData.IsAlreadyModiFied = true;
											}

										}
									}
									if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "QNAME") == 0)
									{
										break;
									}
								}
							}
						}

						// The end of TRIGGER_BODY finishes this trigger's scan.
						if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "TRIGGER_BODY") == 0)
						{
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Renames OldColumn in a function's RETURN section, scanning EXPR and QNAME elements the
		/// same way tag_Trigger scans a trigger body, with the same ordered checks, Normalise and
		/// ReplaceIt splice and FoundThis guard. Matches are tagged with Block.TriggerType as their
		/// location.
		/// </summary>
		private void tag_Functions(XmlReader rd, string NewColumn, string OldColumn, string TableName, string Databasename)
		{
			ArrayList CallBackData = new ArrayList();
			ArrayList Tables = new ArrayList();
			oldColumn TableMain = new oldColumn();
			while (rd.Read())
			{
				if (rd.NodeType == XmlNodeType.Element && String.Compare(rd.Name,
					"RETURN") == 0)
				{
					//now read the rest
					while (rd.Read())
					{
						//look for select expr then move down
						if (rd.NodeType == XmlNodeType.Element)
						{
							if (string.Compare(rd.Name, "EXPR") == 0 || string.Compare(rd.Name, "QNAME") == 0)
							{
								while (rd.Read())
								{
									if (rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "QNAME") == 0
										|| rd.NodeType == XmlNodeType.Element && string.Compare(rd.Name, "IDENTIFIER") == 0)
									{
										oldColumn IBData = this.tag_Qname(rd, OldColumn, CheckingValue.OldVSNew);
										if (!string.IsNullOrEmpty(IBData.OldName))// gets back qname and ident
										{
											IBData.Location = Block.TriggerType;//currrent data location
											IBData.Type = WhatThis.Column;
											bool FoundThis = false;
											if (!string.IsNullOrEmpty(IBData.TableRefs))
											{
												foreach (oldColumn v in Tables)
												{
													if (string.Compare(v.TableRefs.ToLower().Trim('"').Trim(' '), IBData.TableRefs.ToLower().Trim('"').Trim(' ')) == 0
														&& string.Compare(v.OldName.ToLower().Trim('"').Trim(' '), OldColumn.ToLower().Trim('"').Trim(' ')) == 0
														&& string.Compare(v.OldName.ToLower().Trim('"').Trim(' '), TableName.ToLower().Trim('"').Trim(' ')) == 0)
													{
														CallBackData.Add(IBData);
														FoundThis = true;
														IBData = this.Normalise(IBData, this.t_i, this.b);
														this.t_i += this.ReplaceIt(IBData, NewColumn, out this.b);
														IBData.IsAlreadyModiFied = true;
													}
												}
											}
											if (!FoundThis && !string.IsNullOrEmpty(TableMain.TableRefs) && !string.IsNullOrEmpty(IBData.TableRefs))
											{
												if (string.Compare(TableMain.TableRefs.ToLower().Trim('"').Trim(' '),
													IBData.TableRefs.ToLower().Trim('"').Trim(' ')) == 0
													&& string.Compare(OldColumn.ToLower().Trim('"').Trim(' '), IBData.OldName.ToLower().Trim('"').Trim(' ')) == 0)
												{
													FoundThis = true;
													CallBackData.Add(IBData);
													IBData = this.Normalise(IBData, this.t_i, this.b);
													this.t_i += this.ReplaceIt(IBData, NewColumn, out this.b);
													IBData.IsAlreadyModiFied = true;
												}
											}
											if (!FoundThis && string.Compare(OldColumn.ToLower().Trim('"').Trim(' '),
												IBData.OldName.ToLower().Trim('"').Trim(' ')) == 0)
											{
												CallBackData.Add(IBData); ;
												IBData = this.Normalise(IBData, this.t_i, this.b);
												this.t_i += this.ReplaceIt(IBData, NewColumn, out this.b);
												IBData.IsAlreadyModiFied = true;
											}

										}
									}
									if (rd.NodeType == XmlNodeType.EndElement && string.Compare(rd.Name, "QNAME") == 0)
									{
										break;
									}
								}
							}
						}
					}
				}
			}

		}
		/// <summary>
		/// Renames OldColumn in constraint text with the ConstainsCheck_regex pattern, keeping the
		/// delimiter on each side. Example: in CHECK (AGE &gt; 0) with AGE renamed to YEARS, the
		/// match "(AGE " becomes "(YEARS ", giving CHECK (YEARS &gt; 0).
		/// </summary>
		private string tag_Constains(string text_in, string NewColumn, string OldColumn)
		{
			//we need to match the old column 
			string regex_string = string.Format(ConstainsCheck_regex, OldColumn);
			Regex ex_reg = new Regex(regex_string, RegexOptions.Multiline | RegexOptions.ExplicitCapture);
			var matches = ex_reg.Matches(text_in);
			// Matches are applied from last to first so a length change never moves the index of a
			// match still to be applied.
			foreach (Match match in matches.Cast<Match>().Reverse())
			{
				bool FirstMod = false;
				var ReturnedValues = NormaliseBracket(NewColumn, LogicString(match.Value, out FirstMod));
				text_in = text_in.Remove(match.Index, match.Length).Insert(match.Index, ReturnedValues);
			}
			return text_in;
		}

		/// <summary>
		/// Calling the parsing engine
		/// </summary>
		/// <returns></returns>
		private string Do()
		{
			// Only DB2 languages are handled; for others nothing is parsed and aSqlText, empty
			// after GetSQLScript, is returned. The outer loop runs once per old column name, and
			// shell.Chunks is evaluated anew for each name, so later names are parsed from the
			// body as already edited by earlier ones.
			if (aLanguage == Language.SQLCompareDB2 || aLanguage == Language.DB2)
			{
				Shell.Init(0L);
				Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();
				shell = new Shell(aLanguage);
				shell.SetParseInfoVersion(aParseVersion);
				//need to tell compliler to take CREATE TRIGGER as the trigger type and not create function param
				//changed for trigger operand types
				shell.SetLanguageExtensions(LanguageExtensions.ParseTable);
				// An empty body skips all parsing, so the result stays empty.
				if (!string.IsNullOrEmpty(aBody))
					foreach (string CallBack in aList.GetKeys()) // do all all lots of blocks
					{
						foreach (Chunk Buffer in shell.Chunks(this.aBody)) // got through chunks for a specific table
						{
							if (Buffer.CanBeParsed)
							{
								//for all views
								if (aType == SQLObject.View)
								{
									string val = string.Empty;
									// For a view one occurrence, located by Views, is replaced per
									// chunk and column name; an empty result means nothing was
									// found and aBody is kept.
									val = this.ReplaceIt(GetLocations(Buffer.ParseInfo(), CallBack), aList.GetNewColumnName(CallBack), aBody);
									if (!string.IsNullOrEmpty(val))
									{
										aBody = val;
									}
									aSqlText = aBody;
								}
								if (aType == SQLObject.Trigger)
								{
									XmlDocument Parser = Buffer.ParseInfo();
									XPathNavigator Nav = Parser.CreateNavigator();
									XPathNodeIterator it = (XPathNodeIterator)Nav.Evaluate(navigation);
									while (it.MoveNext())
									{
										XmlReader subtree = it.Current.ReadSubtree();
										// t_i is reset so the shift counts only replacements made
										// while walking this subtree.
										t_i = 0;
										tag_Trigger(subtree, aList.GetNewColumnName(CallBack), CallBack, TableName, DBName);
									}
									aSqlText = aBody;
								}
								if (aType == SQLObject.Function)//sp include also
								{
									XmlDocument Parser = Buffer.ParseInfo();
									XPathNavigator Nav = Parser.CreateNavigator();
									XPathNodeIterator it = (XPathNodeIterator)Nav.Evaluate(navigation);//stored procedures also also
									while (it.MoveNext())
									{
										XmlReader subtree = it.Current.ReadSubtree();
										t_i = 0;
										tag_Functions(subtree, aList.GetNewColumnName(CallBack), CallBack, TableName, DBName);
									}
									aSqlText = aBody;
								}
								if (aType == SQLObject.Constraint)
								{
									// Constraint edits build on aSqlText, which is empty on the
									// first pass after GetSQLScript and so falls back to aBody;
									// this runs for every parsable chunk of every column name.
									if (!string.IsNullOrEmpty(aSqlText))
									{
										aSqlText = tag_Constains(aSqlText, aList.GetNewColumnName(CallBack), CallBack);
									}
									else
									{
										aSqlText = tag_Constains(aBody, aList.GetNewColumnName(CallBack), CallBack);
									}
								}
							}
						}
					}
			}
			return aSqlText;
		}
		/// <summary>
		/// views
		/// </summary>
		private Point Views(XmlDocument Doc, string OldColumnName)
		{
			// Finds the offset and size of OldColumnName in a CREATE VIEW select list, returning
			// (-1, -1) when absent. It first scans the table references for one named
			// this.TableName or DBName.TableName, keeping its identifier parts and alias; this
			// local TableName shadows the field, which is read as this.TableName.
			string TableName = string.Empty;
			string GeneratedTable = string.Empty;
			string AliasTable = string.Empty;
			string AliasHash = string.Empty;
			Point ret = new Point(-1, -1);
			XPathNavigator nav1 = Doc.CreateNavigator();
			XPathNodeIterator it = (XPathNodeIterator)nav1.Evaluate(View_XPath_TableRefList);
			while (it.MoveNext())// it will move down one element only so we have to get this right 
			{
				XmlReader subtree = it.Current.ReadSubtree();
				while (subtree.Read())
				{
					if (subtree.NodeType == XmlNodeType.Element && subtree.Name == "QNAME")
					{
						subtree.MoveToAttribute("value");
						if (string.Compare(subtree.Value.ToUpper(), this.TableName.ToUpper()) == 0
							|| string.Compare(subtree.Value.ToUpper(), DBName.ToUpper() + "." + this.TableName.ToUpper()) == 0)
						{
							subtree.MoveToElement();
							XmlReader TableRef = subtree.ReadSubtree();
							while (TableRef.Read())
							{
								// Identifiers equal to the table name fill TableName; any other
								// identifier read here overwrites GeneratedTable, so the last one
								// wins.
								if (TableRef.Name == "IDENTIFIER")
								{
									TableRef.MoveToAttribute("value");
									if (TableRef.Value.ToUpper() == this.TableName.ToUpper())
									{
										TableName = TableRef.Value;
									}
									else
									{
										GeneratedTable = TableRef.Value;
									}
								}
								if (TableRef.NodeType == XmlNodeType.Element && TableRef.Name == "ALIAS")
								{
									XmlReader alias = TableRef.ReadSubtree();
									while (alias.Read())
									{
										if (alias.NodeType == XmlNodeType.Element && alias.Name == "QNAME")
										{
											alias.MoveToAttribute("value");
											AliasTable = alias.Value;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			// With alias V, select-list names are compared with V.column; with no alias AliasHash
			// stays empty, so the bare column name matches instead.
			if (!string.IsNullOrEmpty(AliasTable))
			{
				AliasHash = AliasTable + ".";
			}
			XPathNavigator nav = Doc.CreateNavigator();
			XPathNodeIterator it_ = (XPathNodeIterator)nav.Evaluate(View_XPath_SelectList);
			while (it_.MoveNext())
			{
				XmlReader subtree = it_.Current.ReadSubtree();
				while (subtree.Read())
				{
					//find in EXPR for qname
					if (subtree.NodeType == XmlNodeType.Element && subtree.Name == "QNAME")
					{
						subtree.MoveToAttribute("value");
						// A select item matches as alias.column, table.column or
						// GeneratedTable.table.column, ignoring case. Example: with table ORDERS
						// aliased O and column QTY, both O.QTY and ORDERS.QTY match.
						if (string.Compare(subtree.Value.ToUpper(), AliasHash.ToUpper() + OldColumnName.ToUpper()) == 0
							|| string.Compare(subtree.Value.ToUpper(), TableName.ToUpper() + "." + OldColumnName.ToUpper()) == 0
							|| string.Compare(subtree.Value.ToUpper(), GeneratedTable.ToUpper() + "." + TableName.ToUpper()
							+ "." + OldColumnName.ToUpper()) == 0)
						{
							subtree.MoveToElement();
							XmlReader reades = subtree.ReadSubtree();
							while (reades.Read())
							{
								// Inside the matching name, the IDENTIFIER equal to the column
								// supplies the offset (X) and size (Y).
								if (reades.NodeType == XmlNodeType.Element && reades.Name == "IDENTIFIER")
								{
									reades.MoveToAttribute("value");
									if (string.Compare(reades.Value.ToUpper(), OldColumnName.ToUpper()) == 0)
									{
										reades.MoveToAttribute("offset");
										ret.X = int.Parse(reades.Value);
										reades.MoveToAttribute("size");
										ret.Y = int.Parse(reades.Value);
										break;
									}
								}
							}
						}
					}
					// Scanning of the current select-list subtree stops once a position is found;
					// an offset of 0 counts as not found here.
					if (ret.X > 0 && ret.Y > 0)
					{
						break;
					}
				}
			}
			return ret;
		}
		/// <summary>
		/// Called by function DO()
		/// </summary>
		/// <param name="Doc"></param>
		/// <param name="OldColumnName"></param>
		/// <returns></returns>
		private Point GetLocations(XmlDocument Doc, string OldColumnName)
		{
			// Only views are located by position; for any other aType the (-1, -1) result makes
			// ReplaceIt return empty.
			Point ret = new Point(-1, -1);
			switch (aType)
			{
				case SQLObject.View:
					ret = Views(Doc, OldColumnName);
					break;
			}
			return ret;
		}
		/// <summary>
		/// Every double quote is removed from Body before parsing, so parser offsets and name
		/// comparisons refer to the unquoted text, and the returned script is unquoted too.
		/// Resetting aSqlText makes the constraint path start from this body, not from a previous
		/// call's result.
		/// </summary>
		public string GetSQLScript(string Body)
		{
			aBody = Body.Replace("\"", string.Empty);
			aSqlText = string.Empty;
			return Do();
		}
		#region Properties
		public int Buffer
		{
			get { return aBuffer; }
			set
			{
				aBuffer = value;
			}
		}
		public string TableNames
		{
			get { return TableName; }
		}
		#endregion

		#region Constants
		/// <summary>
		/// XPath to the select list of a CREATE VIEW parse tree, where Views looks for column
		/// references.
		/// </summary>
		private static readonly string View_XPath_SelectList =
			"PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/SELECT_LIST";
		/// <summary>
		/// XPath to the view's table references, where Views finds the renamed table and its alias.
		/// </summary>
		private static readonly string View_XPath_TableRefList =
			"PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/TABLE_REF_LIST";
		/// <summary>
		/// Root of the parse tree; trigger and function subtrees are read from here.
		/// </summary>
		private static readonly string navigation =
			"PARSEINFO";
		/// <summary>
		/// {0} receives the old column name as pattern text; the name must be preceded and followed
		/// by one of | , space " + &gt; &lt; * ( ) - / \, so a name at the very start or end of the
		/// text, or next to a dot, is not matched, and matching is case-sensitive.
		/// </summary>
		private static readonly string ConstainsCheck_regex =
			"((\\|)|(\\,)|(\\ )|(\\\")|(\\+)|(\\>)|(\\<)|(\\*)|(\\()|(\\))|(\\-)|(\\/)|(\\\\)){0}((\\ )|(\\\")|(\\+)|(\\>)|(\\<)|(\\*)|(\\()|(\\))|(\\-)|(\\/)|(\\\\)|(\\,)|(\\|))";

		#endregion

		/// <summary>
		/// Delimiters found at each end of a constraint match, with 'n' meaning none; Location.X
		/// holds the first index (0) and Location.Y the last.
		/// </summary>
		private struct Brackets
		{
			public char FirstChar;
			public char SecondChar;
			public Point Location;
		}
	}
}
