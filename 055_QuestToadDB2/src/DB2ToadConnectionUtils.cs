/*
 * Static helpers for a DB2 connection. They fix up DECIMAL casts in command text, pack utility
 * command text into fixed 80-character records, and split DSN command text into continued lines of
 * at most 70 characters. They also check a utility script's reformatted size and keep attribute
 * values in an XML preferences file. The nested RepositoryEditors class picks or builds grid
 * editors by data type and caches them in the caller's repository under their Type tag. Its parse
 * handlers turn edited text or DateTime values into DB2 provider types, and its format and display
 * handlers turn those back into text, showing "{null}" for DBNull.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Types;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.ControlsEx;
using Quest.QP5;
using X = DevExpress.XtraGrid.Views.Base;
using E = DevExpress.XtraEditors;
using R = DevExpress.XtraEditors.Repository;
using C = DevExpress.XtraEditors.Controls;
using P = Quest.Toad.Parser;

namespace Quest.Toad.DB2 {
	public static class DB2ToadConnectionUtils {

		/// <summary>
		/// Lock shared by GetPreference and SetPreference, so a read and a rewrite of the
		/// preferences file by two threads of this process never overlap.
		/// </summary>
		private static readonly object PreferencesSyncRoot = new object();

		/// <summary>
		/// Starts with a backslash because it is appended straight onto ApplicationDataDirectory by
		/// string concatenation.
		/// </summary>
		private const string PreferencesFile = @"\DB2Prefs.xml";

		#region Methods

		/// <summary>
		/// Inserts a blank after the comma of the DEC(p,s) target in CAST expressions of the command text.
		/// </summary>
		public static void FixZosAdapterCommandText( DB2Command command ) {

			// A null command is rejected before any work is done; every other failure is swallowed
			// below.
			if (command == null) {
				throw new ArgumentNullException("command");
			}

			// Any exception from the replace is swallowed, so the command keeps its old text; for
			// example, a null CommandText makes Regex.Replace throw.
			try {
				// The lookbehind requires "CAST(" followed by either " ?" or one or more
				// double-quoted identifiers, then " AS DEC(" and digits. The lookahead requires
				// digits and "))". Only the comma between them matches. For example, "CAST( ? AS
				// DEC(10,2))" becomes "CAST( ? AS DEC(10, 2))", while "DEC(10,2)" outside such a
				// CAST is left alone.
				String newCommandText = Regex.Replace(command.CommandText, @"(?<=CAST\((( \?)|(""[^""]*?"")+) AS DEC\(\d+),(?=\d+\)\))", @", ");
				command.CommandText = newCommandText;
			}
			catch (Exception) {
			}
		}

		/// <summary>
		/// This function first replaces all '\t' characters with spaces and strips all
		/// trailing blanks chracters including '\n' and '\r'
		/// </summary>
		public static string ReformatUtilCmd( string strUtilCmd ) {
			// arrTrimChars strips trailing blanks and carriage returns from each line read; the
			// main buffer shrinks from the front as pieces are taken off it.
			String strMainBuffer, strIncomingLine, strOutgoingLine;
			int i;
			char[] arrTrimChars = new char[] { ' ', '\r' };

			// TrimEnd with an empty array removes all trailing white space, including final
			// newlines, so the loop never meets an empty last line.
			strMainBuffer = strUtilCmd.Replace('\t', ' ').TrimEnd(new char[] { });

			//  remove /n
			const int maxlength = 20000;
			// Inputs over 20000 characters are first flattened into one line. Each non-empty line
			// is trimmed and followed by one blank, and the text after the last newline is
			// appended as is. For example, "A\n\nB" becomes "A B". After this the loop below finds
			// no newline, so every split comes from the 72-character break rules.
			if (strMainBuffer.Length > maxlength) {
				String temp = string.Empty;
				while (!string.IsNullOrEmpty(strMainBuffer)) {
					i = strMainBuffer.IndexOf('\n');
					if (i >= 0) {
						if (i > 0) {
							temp += strMainBuffer.Substring(0, i).Trim() + ' ';
						}
						strMainBuffer = strMainBuffer.Substring(i + 1);
					} else {
						temp += strMainBuffer;
						strMainBuffer = string.Empty;
					}
				}
				strMainBuffer = temp.TrimEnd(new char[] { });
			}

			// strOutgoingLine collects finished 80-character records, recordBuffer holds the
			// record being filled, and strIncomingLine carries the piece read in the previous
			// pass.
			strOutgoingLine = string.Empty;
			strIncomingLine = string.Empty;
			string recordBuffer = string.Empty;
			int pos;
			// Each pass first places the previous piece into recordBuffer and then reads the next
			// piece. Pieces are packed into recordBuffer while the total stays within 72 characters,
			// and each full buffer is written out padded to exactly 80 characters. For example,
			// pieces of 40 and 30 characters share one record, and a following piece of 10 starts
			// a new record.
			while (true) {
				// The first pass has no piece yet, so it only reads one.
				if (strIncomingLine.Length > 0) {
					// if the total length of the lines in the buffer is less
					// than the max length of a line in the .exe input file,
					// add this line to the buffer
					if (recordBuffer.Length + strIncomingLine.Length <= 72) {
						recordBuffer += strIncomingLine;
					} else {
						// write out existing buffer and store this line in the buffer
						if (!string.IsNullOrEmpty(recordBuffer)) {
							// A piece that does not fit flushes the current record padded to 80
							// and starts a new record. No piece is ever longer than 72 characters,
							// so every record is exactly 80 characters and the result length is a
							// multiple of 80.
							strOutgoingLine += recordBuffer.PadRight(80);
						}
						recordBuffer = strIncomingLine;
					}
				}

				// if no more to read, jump out of the loop
				if (string.IsNullOrEmpty(strMainBuffer)) {
					break;
				}

				// read a line from the main buffer
				i = strMainBuffer.IndexOf('\n');
				// For text "LOAD DATA\nINDDN X", the first piece is "LOAD DATA" and the buffer
				// becomes " INDDN X". That has no newline and is short, so it becomes the next
				// piece whole. The two join into one 17-character record, "LOAD DATA INDDN X",
				// padded to 80.
				if (i >= 0) {
					strIncomingLine = strMainBuffer.Substring(0, i).TrimEnd(arrTrimChars);

					// if blank line (ignoring trailing blanks and '\r'), ignore it
					if (string.IsNullOrEmpty(strIncomingLine)) {
						strMainBuffer = strMainBuffer.Substring(i + 1);
						continue;
					}

					// A line of up to 72 characters becomes the next piece as it is. A longer line
					// falls through to the break logic, which works on the whole remaining buffer;
					// the newline stays in the remainder and is handled in a later pass.
					if (strIncomingLine.Length <= 72) {
						// remove the line from p_strMainBuffer							
						strMainBuffer = strMainBuffer.Substring(i + 1).TrimStart(new char[] { });

						// ignore empty lines
						if (string.IsNullOrEmpty(strMainBuffer)) {
							// Nothing follows, so no joining blank is added; the next pass only
							// places this last piece and then leaves the loop.
							continue;
						}
						// add a blank between appended lines if needed
						strMainBuffer = ' ' + strMainBuffer;
						continue;
					}
				}

				// line is too long, break it
				if (strMainBuffer.Length > 72) {
					strIncomingLine = strMainBuffer.Substring(0, 72);

					// break after comma if there is one
					i = strIncomingLine.LastIndexOf(',');

					// break at white space if it comes after last comma
					if ((pos = strIncomingLine.LastIndexOf(' ')) > i) {
						i = pos;
					}

					// break at '(' if it comes after last comma or white space
					if ((pos = strIncomingLine.LastIndexOf('(')) > i) {
						i = pos;
					}

					// break at ')' if it comes after last comma, white space, or '('
					if ((pos = strIncomingLine.LastIndexOf(')')) > i) {
						i = pos;
					}

					// break at '=' if it comes after all of the other split points 
					if ((pos = strIncomingLine.LastIndexOf('=')) > i) {
						i = pos;
					}

					// A non-blank delimiter stays at the end of the piece (i++), while a blank
					// break point is dropped. A non-blank delimiter at index 0 yields a
					// one-character piece. When there is no break point, or only a blank at index
					// 0, the piece is a hard cut of 72 characters. The remainder is then trimmed
					// at its start and given one leading blank. For example, with the last comma
					// at index 60, the piece is the first 61 characters.
					if (i > 0) {
						if (strIncomingLine[i] != ' ') {
							// break after the character
							i++;
						}

						// make incoming line shorter
						strIncomingLine = strMainBuffer.Substring(0, i);
					} else if (i == 0 && strIncomingLine[i] != ' ') {
						strIncomingLine = strMainBuffer.Substring(0, i += 1);
					} else {
						i = 72;
					}

					// remove the line from p_strMainBuffer
					strMainBuffer = ' ' + strMainBuffer.Substring(i).TrimStart(new char[] { });
				} else {
					// The rest fits in one piece and contains no newline, so it is the final
					// piece.
					strIncomingLine = strMainBuffer;
					strMainBuffer = string.Empty;
				}
			}

			// fill last line with blanks and concatenate it to strOutgoingLine
			if (!string.IsNullOrEmpty(recordBuffer)) {
				strOutgoingLine += recordBuffer.PadRight(80);
			}
			// Replacing carriage returns one character for one blank keeps every record at 80
			// characters.
			return strOutgoingLine.Replace('\r', ' ');
		}

		/// <summary>
		/// this function replaces every new line with ' -\n' and every \t with 
		/// a space. After that, the function separates the first 70 characters of
		/// every line and stores them to the outgoing line. The rest of the line is 
		/// stored to the incoming line for the next pass
		/// It first replaces '\t' with ' ' and ignores trailing blanks ('\n' is not included)
		/// </summary>
		public static string ReformatDSNCmd( string strDSNCmd ) {
			string cmd;
			StringBuilder buffer = new StringBuilder();
			int i;
			int apos;
			char[] chs = new[] { '\r' };
			// Tabs become blanks and trailing white space, including trailing newlines, is
			// removed. Each pass then takes one non-blank line, or a piece of at most 70
			// characters of it, and appends it to the buffer.
			string remainingText = strDSNCmd.Replace('\t', ' ').TrimEnd(new char[] { });
			while (!string.IsNullOrEmpty(remainingText)) {
				// apos is moved past the newline so the remainder starts on the next line. Lines
				// that are empty after removing carriage returns are skipped without adding a
				// continuation.
				if ((apos = remainingText.IndexOf('\n')) >= 0) {
					cmd = remainingText.Substring(0, apos).TrimEnd(chs);
					apos++;
					if (string.IsNullOrEmpty(cmd)) {
						remainingText = remainingText.Substring(apos);
						continue;
					}
				} else {
					cmd = remainingText;
					apos = cmd.Length;
				}
				// Before every piece except the first, a continuation is added. If the text
				// already ends in "-", only a newline is added. If it ends in "- ", the trailing
				// blanks are trimmed and a newline is added. Otherwise " -\n" is added. For
				// example, "A\nB" becomes "A -\nB".
				if (buffer.Length > 0) {
					if (buffer.ToString().EndsWith("-")) {
						buffer.Append('\n');
					} else if (buffer.ToString().EndsWith("- ")) {
						string trimmed = buffer.ToString().TrimEnd(new char[] { });
						buffer.Clear();
						buffer.Append(trimmed + '\n');
					} else {
						buffer.Append(" -\n");
					}
				}
				// A line over 70 characters is cut within its first 70 characters. The blank is
				// used if it lies after index 0 and after the last comma; otherwise the comma is
				// used. The break character stays on the piece through apos++, and with neither
				// present the cut is at 70. The rest of the line stays in remainingText and
				// becomes the next, continued piece.
				if (cmd.Length > 70) {
					cmd = remainingText.Substring(0, 70);
					i = cmd.LastIndexOf(',');
					int j = cmd.LastIndexOf(' ');
					apos = (j <= 0) ? i : ((j > i) ? j : i);
					if (apos >= 0) { apos++; } else { apos = 70; }
					cmd = remainingText.Substring(0, apos);
				}
				buffer.Append(cmd);
				// In the split case, apos points inside the line, so the remainder resumes
				// mid-line rather than after the newline.
				remainingText = apos < remainingText.Length ? remainingText.Substring(apos) : string.Empty;
			}
			// Carriage returns left inside lines become blanks.
			return buffer.ToString().Replace('\r', ' ');
		}

		/// <summary>
		/// Parses the script into chunks and sums the ReformatUtilCmd length of chunks whose type
		/// is in DB2ToadConnection.listUtilChunks; BinarySearch needs that list sorted. It returns
		/// false once the sum exceeds 32704. Since record lengths are multiples of 80, 408 records
		/// (32640) pass and 409 records (32720) fail.
		/// </summary>
		public static bool CheckUtilCmdLength( P.IParser parser, string strUtilCmd ) {
			bool result = true;
			int totalLength = 0;
			foreach (P.IParserChunk chunk in parser.Chunks(strUtilCmd)) {
				bool isSemicolon = chunk.ChunkType == ChunkTypes.SemiColon;
				// Leading white space is trimmed before reformatting, so it adds no blank records.
				if (DB2ToadConnection.listUtilChunks.BinarySearch(chunk.ChunkType) >= 0) {
					totalLength += DB2ToadConnectionUtils.ReformatUtilCmd(chunk.Text.TrimStart(new char[] { })).Length;
				}
				// Each chunk is disposed right after use, including the one that makes the check
				// fail.
				chunk.Dispose();
				if (totalLength > 32704) {
					result = false;
					break;
				}
				// The total is cleared after every chunk that is not a semicolon. The limit is
				// thus checked against one chunk's reformatted length, and only a semicolon
				// chunk's length carries into the next chunk.
				if (!isSemicolon) { totalLength = 0; }
			}
			return result;
		}

		/// <summary>
		/// Selects the node at path from the document, then its child element, and returns that
		/// element's attribute through InnerXml, so escaped characters come back in their escaped
		/// markup form. A missing file, node or attribute gives null, and so does any load or XPath
		/// error. GetPreference("A", "B", "x") reads the value SetPreference("A/B", "x", value)
		/// writes.
		/// </summary>
		public static string GetPreference( string path, string element, string attribute ) {
			string preference = null;
			string file = Quest.Toad.Util.Global.ApplicationDataDirectory + PreferencesFile;
			XmlDocument configXmlDocument = new XmlDocument();
			lock (PreferencesSyncRoot) {
				try {
					if (File.Exists(file)) {
						XmlNode node;
						XmlAttribute attrib;
						// The file is read as UTF-8 text and parsed from the string; SetPreference
						// writes it with the same encoding.
						configXmlDocument.LoadXml(File.ReadAllText(file, Encoding.UTF8));
						if ((node = configXmlDocument.SelectSingleNode(path)) != null) {
							if ((node = node.SelectSingleNode(element)) != null) {
								if (node.Attributes != null) {
									if ((attrib = node.Attributes[attribute]) != null) {
										preference = attrib.InnerXml;
									}
								}
							}
						}
					}
				}
				catch (Exception) {
				}
				return preference;
			}
		}

		/// <summary>
		/// Walks path one '/'-separated segment at a time from the document, reusing the first
		/// matching child or appending a new element. It then creates or overwrites the attribute
		/// and rewrites the whole file, indented by two spaces, in UTF-8. Any error is swallowed
		/// and the caller gets no sign of it.
		/// </summary>
		public static void SetPreference( string path, string attribute, string value ) {
			string file = Quest.Toad.Util.Global.ApplicationDataDirectory + PreferencesFile;
			XmlDocument configXmlDocument = new XmlDocument();
			lock (PreferencesSyncRoot) {
				try {
					XmlNode node = configXmlDocument;
					if (File.Exists(file)) {
						configXmlDocument.Load(file);
						// An existing declaration is removed so that WriteContentTo does not
						// repeat the declaration that WriteStartDocument writes.
						XmlNode firstNode = configXmlDocument.FirstChild;
						if (firstNode.Name == "xml") {
							configXmlDocument.RemoveChild(firstNode);
						}
					}
					foreach (string tag in path.Split(new char[] { '/' })) {
						// Each segment is used as an XPath relative to the current node, and only
						// missing steps are created. An existing file therefore keeps its other
						// elements and attributes.
						XmlNode child = (node.SelectSingleNode(tag) ?? node.AppendChild(configXmlDocument.CreateElement(tag)));
						node = child;
					}
					if (node.Attributes != null) {
						XmlAttribute attrib = node.Attributes[attribute] ?? node.Attributes.Append(configXmlDocument.CreateAttribute(attribute));
						attrib.Value = value;
					}
					using (XmlTextWriter textWriter = new XmlTextWriter(file, Encoding.UTF8) { Indentation = 2, IndentChar = ' ', Formatting = System.Xml.Formatting.Indented }) {
						textWriter.WriteStartDocument();
						configXmlDocument.WriteContentTo(textWriter);
						textWriter.WriteEndDocument();
						textWriter.Flush();
						textWriter.Close();
					}
				}
				catch (Exception) {
				}
			}
		}

		#endregion

		#region Nested type: RepositoryEditors

		/// <summary>
		/// Builds DevExpress editors for grid cells and parameters. It caches most of them in the
		/// caller's PersistentRepository, tagged with the Type they edit, and wires the handlers
		/// that convert between editor values and DB2 types.
		/// </summary>
		internal static class RepositoryEditors { 	
			/// <summary>
			/// Display text used for DBNull by the display handlers and for null blob values.
			/// </summary>
			private const string NullText = "{null}";

			#region Methods
			/// <summary>
			/// Attaches date, time or timestamp parse and format handlers to an existing item,
			/// chosen by its string Tag. Removing each handler before adding it leaves exactly one
			/// subscription, even when this runs on the same item again. A tag that is not a
			/// string, or is not listed, leaves the item unchanged; "TIMESTAMP WITH TIME ZONE"
			/// shares the timestamp handlers.
			/// </summary>
			public static void CustomRepositoryItem( R.RepositoryItem item ) {
				String tag = item.Tag as String;
				if (String.IsNullOrEmpty(tag)) { return; }
				switch (tag) {
					case "DATE": {
						item.ParseEditValue -= riDB2ToadDate_ParseEditValue;
						item.ParseEditValue += riDB2ToadDate_ParseEditValue;
						item.FormatEditValue -= riDB2ToadDate_FormatEditValue;
						item.FormatEditValue += riDB2ToadDate_FormatEditValue;
						return;
					}
					case "TIME":
					item.ParseEditValue -= riDB2ToadTime_ParseEditValue;
					item.ParseEditValue += riDB2ToadTime_ParseEditValue;
					item.FormatEditValue -= riDB2ToadTime_FormatEditValue;
					item.FormatEditValue += riDB2ToadTime_FormatEditValue;
					return;
					case "TIMESTAMP":
					case "TIMESTAMP WITH TIME ZONE":
					item.ParseEditValue -= riDB2ToadTimeStamp_ParseEditValue;
					item.ParseEditValue += riDB2ToadTimeStamp_ParseEditValue;
					item.FormatEditValue -= riDB2ToadTimeStamp_FormatEditValue;
					item.FormatEditValue += riDB2ToadTimeStamp_FormatEditValue;
					return;
				}
			}

			/// <summary>
			/// Maps a parameter's DB2Type to a provider type for the shared lookup. Long and
			/// graphic character types get a new memo editor that is not cached. Any DB2Type not
			/// listed leaves itemtype null, which matches no cached item and no branch, so the
			/// result is null. A parameter that is not a DB2Parameter also gives null.
			/// </summary>
			public static R.RepositoryItem GetRepositoryItem( DB2ToadConnection connection, IDataParameter parameter, R.PersistentRepository repository ) {
				DB2Parameter param = parameter as DB2Parameter;

				if (param == null) {
					return null;
				}

				Type itemtype = null;
				switch (param.DB2Type) {
					case DB2Type.Char:
					case DB2Type.VarChar:
						itemtype = typeof(DB2String);
						break;
					case DB2Type.Clob:
					case DB2Type.DbClob:
						itemtype = typeof(DB2Clob);
						break;
					case DB2Type.LongVarChar:
					case DB2Type.Graphic:
					case DB2Type.VarGraphic:
					case DB2Type.LongVarGraphic:
						return new R.RepositoryItemMemoEdit();
					case DB2Type.Binary:
					case DB2Type.VarBinary:
					case DB2Type.Blob:
						itemtype = typeof(DB2Blob);
						break;
				}
				return GetRepositoryItem(connection, itemtype, repository);
			}

			public static R.RepositoryItem GetRepositoryItem( DB2ToadConnection connection, FastData.FastColumn column, R.PersistentRepository repository ) {
				Type itemtype = column.DataType;
				return GetRepositoryItem(connection, itemtype, repository);
			}

			/// <summary>
			/// First returns any repository item whose Type tag equals itemtype. Otherwise it
			/// builds one, and the branches that reach the end are tagged with itemtype and added,
			/// so later calls with the same type reuse them. Items returned from the early branches
			/// carry no Type tag, so the lookup never finds them and each call builds a new one.
			/// </summary>
			static R.RepositoryItem GetRepositoryItem( DB2ToadConnection connection, Type itemtype, R.PersistentRepository repository ) {
				R.RepositoryItem result = null;

				// Plain decimal shares the DB2Decimal editor, so both find the same cached item.
				if (itemtype == typeof(decimal)) {
					itemtype = typeof(DB2Decimal);
				}

				foreach (R.RepositoryItem row in repository.Items) {
					Type rowType = row.Tag as Type;
					if (rowType != null && rowType == itemtype) {
						return row;
					}
				}
				if (itemtype == typeof(DB2String)) {
					result = new R.RepositoryItemTextEdit();
				}
				else if (itemtype == typeof(DB2Clob)) {
					result = new R.RepositoryItemTextEdit();
				}
				else if (itemtype == typeof(DB2Blob)) {
					result = GetBlobEditor();
				}
				else if (itemtype == typeof(byte[]) && connection.IsZos() && !String.IsNullOrEmpty(connection.EbcdicCCSIDs)) {
					R.RepositoryItemPopupContainerEdit repItem = new R.RepositoryItemPopupContainerEdit();
					repItem.PopupControl = new E.PopupContainerControl();
					DB2ZOSBlobEditControl blobEditControl = new DB2ZOSBlobEditControl(connection);
					blobEditControl.Dock = DockStyle.Fill;
					repItem.PopupControl.Controls.Add(blobEditControl);

					repItem.CloseOnOuterMouseClick = false;
					repItem.ShowPopupCloseButton = false;

					repItem.QueryPopUp += repositoryItemDB2ZOSBlobEdit_QueryPopUp;
					repItem.QueryDisplayText += repositoryItemDB2ZOSBlobEdit_QueryDisplayText;
					repItem.QueryResultValue += repositoryItemDB2ZOSBlobEdit_QueryResultValue;
					result = repItem;
				}
				else if (itemtype == typeof(byte[])) {
					R.RepositoryItemPopupContainerEdit binary_repository_item = GetBlobEditor();
					binary_repository_item.ParseEditValue -= repositoryItemBlobEdit_ParseEditValue;
					return binary_repository_item;
				}
				else if (itemtype == typeof(DB2Int16)) {
					result = NewRepositoryItemIntegerEdit();
					result.ParseEditValue += riDB2Int16_ParseEditValue;
				} else if (itemtype == typeof(DB2Int32)) {
					result = NewRepositoryItemIntegerEdit();
					result.ParseEditValue += riDB2Int32_ParseEditValue;
				} else if (itemtype == typeof(DB2Int64)) {
					result = NewRepositoryItemIntegerEdit();
					result.ParseEditValue += riDB2Int64_ParseEditValue;
				}
				else if ((itemtype == typeof(bool)) && !GridSettings.Instance.BitAsNumberFormat) {
					R.RepositoryItemCheckEdit repItem = new R.RepositoryItemCheckEdit { Tag = " CheckEditor", Caption = string.Empty, GlyphAlignment = DevExpress.Utils.HorzAlignment.Near };
					repItem.QueryCheckStateByValue += riBoolean_QueryCheckStateByValue;
					repository.Items.Add(repItem);
					return repItem;
				}
				else if (itemtype == typeof(DB2Real)) {
					result = NewRepositoryItemFloatEdit();
					result.ParseEditValue += riDB2Real_ParseEditValue;
				} else if (itemtype == typeof(DB2Real370)) {
					result = NewRepositoryItemFloatEdit();
					result.ParseEditValue += riDB2Real370_ParseEditValue;
				} else if (itemtype == typeof(DB2Double)) {
					result = NewRepositoryItemFloatEdit();
					result.ParseEditValue += riDB2Double_ParseEditValue;
				}
				else if (itemtype == typeof(DB2Decimal) || itemtype == typeof(DB2ToadDecimal)) {
					result = NewRepositoryItemFloatEdit();
					result.ParseEditValue += riDB2Decimal_ParseEditValue;
				}
				else if (itemtype == typeof(DB2DecimalFloat) || itemtype == typeof(DB2ToadDecimalFloat)) {
					result = NewRepositoryItemFloatEdit();
					result.ParseEditValue += riDB2DecimalFloat_ParseEditValue;
				}
				else if (itemtype == typeof(DB2RowId)) {
					// ROWID values get a plain item with no editor handlers; it is neither tagged
					// nor cached.
					return new R.RepositoryItem();
				}
				else if (itemtype == typeof(DB2ToadDate)) {
					result = NewRepositoryItemDateEdit();
					result.ParseEditValue += riDB2ToadDate_ParseEditValue;
					result.FormatEditValue += riDB2ToadDate_FormatEditValue;
				}
				else if (itemtype == typeof(DB2Date)) {
					result = NewRepositoryItemDateEdit();
					result.ParseEditValue += riDB2Date_ParseEditValue;
				}
				else if (itemtype == typeof(DB2ToadTime)) {
					result = NewRepositoryItemTimeEdit();
					result.ParseEditValue += riDB2ToadTime_ParseEditValue;
					result.FormatEditValue += riDB2ToadTime_FormatEditValue;
				}
				else if (itemtype == typeof(DB2Time)) {
					result = NewRepositoryItemTimeEdit();
					result.ParseEditValue += riDB2Time_ParseEditValue;
				}
				else if (itemtype == typeof(DB2ToadTimeStamp)) {
					result = NewRepositoryItemTimestampEdit();
					result.ParseEditValue += riDB2ToadTimeStamp_ParseEditValue;
					result.FormatEditValue += riDB2ToadTimeStamp_FormatEditValue;
				}
				else if (itemtype == typeof(DB2TimeStamp)) {
					result = NewRepositoryItemTimestampEdit();
					result.ParseEditValue += riDB2TimeStamp_ParseEditValue;
					result.FormatEditValue += riDB2TimeStamp_FormatEditValue;
				}

				// Only items built here and tagged with their Type become cache hits for the
				// lookup at the top.
				if (result != null) {
					result.Tag = itemtype;
					repository.Items.Add(result);
				}
				return result;
			}

			/// <summary>
			/// Calculator editor with the grid's number settings; DBNull shows as "{null}" and
			/// other values use GridSettings.NumberToDisplay.
			/// </summary>
			private static R.RepositoryItem NewRepositoryItemFloatEdit() {
				var repItem = new R.RepositoryItemCalcEdit();
				GridSettings.Instance.SetNumberRepository(repItem);
				repItem.CustomDisplayText += CustomDisplayTextNumber;
				return repItem;
			}

			private static void CustomDisplayTextNumber( Object sender, C.CustomDisplayTextEventArgs e ) {
				e.DisplayText = (e.Value == System.DBNull.Value) ? NullText : GridSettings.Instance.NumberToDisplay(e.Value);
			}

			/// <summary>
			/// Same as the float editor but with integer settings and integer display text.
			/// </summary>
			private static R.RepositoryItemCalcEdit NewRepositoryItemIntegerEdit() {
				R.RepositoryItemCalcEdit result = new R.RepositoryItemCalcEdit();
				GridSettings.Instance.SetIntegerRepository(result);
				result.CustomDisplayText += CustomDisplayTextInteger;
				return result;
			}

			private static void CustomDisplayTextInteger( Object sender, C.CustomDisplayTextEventArgs e ) {
				e.DisplayText = (e.Value == System.DBNull.Value) ? NullText : GridSettings.Instance.IntegerToDisplay(e.Value);
			}

			/// <summary>
			/// Date editor limited to the DB2Date range, so the calendar cannot pick dates outside
			/// it.
			/// </summary>
			private static R.RepositoryItemDateEdit NewRepositoryItemDateEdit() {
				R.RepositoryItemDateEdit result = new R.RepositoryItemDateEdit();
				result.NullText = NullText;
				GridSettings.Instance.SetDateRepository(result);
				result.MinValue = DB2Date.MinValue.Value;
				result.MaxValue = DB2Date.MaxValue.Value;
				result.CustomDisplayText += CustomDisplayTextDate;
				return result;
			}

			private static void CustomDisplayTextDate( Object sender, C.CustomDisplayTextEventArgs e ) {
				e.DisplayText = (e.Value == System.DBNull.Value) ? NullText : GridSettings.Instance.DateToDisplay(e.Value);
			}

			/// <summary>
			/// Time editor that accepts null input and uses an advancing-caret mask built from the
			/// grid's time format and culture.
			/// </summary>
			private static R.RepositoryItemTimeEdit NewRepositoryItemTimeEdit() {
				R.RepositoryItemTimeEdit result = new R.RepositoryItemTimeEdit();
				result.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
				result.NullText = NullText;
				GridSettings.Instance.SetTimeRepository(result);
				result.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
				result.Mask.EditMask = GridSettings.Instance.TimeFormat;
				result.Mask.Culture = GridSettings.Instance.DateTimeCulture;
				result.CustomDisplayText += CustomDisplayTextTime;
				return result;
			}

			private static void CustomDisplayTextTime( Object sender, C.CustomDisplayTextEventArgs e ) {
				e.DisplayText = (e.Value == System.DBNull.Value) ? NullText : GridSettings.Instance.TimeToDisplay(e.Value);
			}

			/// <summary>
			/// Popup editor hosting a TimeStampEditControl. The popup's size is fixed to the
			/// control, and it does not close on lost focus or on an outside click, so a value is
			/// accepted only through CloseUp. QueryPopUp loads the current value into the control
			/// and CloseUp builds a DB2 timestamp from it.
			/// </summary>
			private static R.RepositoryItem NewRepositoryItemTimestampEdit() {
				TimeStampEditControl datetime = new TimeStampEditControl(true, true, 12);
				R.RepositoryItemPopupContainerEdit repItem = new R.RepositoryItemPopupContainerEdit();
				E.PopupContainerControl popupControl = new E.PopupContainerControl();
				repItem.QueryPopUp += repositoryItemTimestampEdit_QueryPopUp;
				repItem.CloseUp += repositoryItemTimestampEdit_CloseUp;
				repItem.CustomDisplayText += CustomDisplayTextDateTime;
				GridSettings.Instance.SetDateTimeRepository(repItem);
				popupControl.Controls.Add(datetime);
				popupControl.ClientSize = datetime.Size;
				datetime.Dock = DockStyle.Fill;
				repItem.PopupSizeable = false;
				repItem.PopupControl = popupControl;
				repItem.CloseOnLostFocus = false;
				repItem.CloseOnOuterMouseClick = false;
				repItem.ShowPopupCloseButton = false;
				return repItem;
			}

			/// <summary>
			/// A null, DBNull or INullable-null value opens the control at the current time with a
			/// zero fraction, no offset and precision 12. A DB2ToadTimeStamp supplies its own
			/// precision, offset and fraction. Any other value is cast to DateTime. Exceptions are
			/// swallowed, leaving the control as it was.
			/// </summary>
			private static void repositoryItemTimestampEdit_QueryPopUp( object sender, System.ComponentModel.CancelEventArgs e ) {
				E.PopupContainerEdit container = sender as E.PopupContainerEdit;
				try {
					if (container != null) {
						TimeStampEditControl datetime = container.Properties.PopupControl.Controls[0] as TimeStampEditControl;
						if (datetime != null) {
							if (container.EditValue == null || container.EditValue == System.DBNull.Value ||
								(container.EditValue is INullable && ((INullable)container.EditValue).IsNull)) {
								datetime.DateTimeValue = DateTime.Now;
								datetime.PartSecond = 0;
								datetime.OffSet = null;
								datetime.Precision = 12;
							} else {
								DateTime value;
								TimeSpan? offset = null;
								if (container.EditValue is DB2ToadTimeStamp) {
									DB2ToadTimeStamp timestamp = (DB2ToadTimeStamp)container.EditValue;
									datetime.Precision = timestamp.Precision;
									offset = timestamp.Offset;
									datetime.PartSecond = Convert.ToInt64(timestamp.Fraction);
									value = (DateTime)timestamp;
								} else {
									value = (DateTime)container.EditValue;
									// Ticks below one second divided by 10 give microseconds,
									// since one tick is 100 ns. For example, 0.1234567 s is
									// 1234567 ticks, which gives 123456 at precision 6.
									long div = (value.Ticks % TimeSpan.TicksPerSecond) / 10;
									datetime.PartSecond = (int)div;
									datetime.Precision = 6;
								}
								datetime.DateTimeValue = value;
								datetime.OffSet = offset;
							}
						}
					}
				}
				catch (Exception) {
				}
			}

			/// <summary>
			/// Runs only on a normal close that the control marks as intentional. A value with an
			/// offset becomes a DB2TimeStampOffset and one without becomes a DB2TimeStamp, both
			/// wrapped in DB2ToadTimeStamp. If construction fails, the message goes to ErrorText
			/// and the value is rejected.
			/// </summary>
			private static void repositoryItemTimestampEdit_CloseUp( object sender, C.CloseUpEventArgs e ) {
				if (e.CloseMode == E.PopupCloseMode.Normal) {
					E.PopupContainerEdit container = sender as E.PopupContainerEdit;
					if (container != null) {
						TimeStampEditControl datetime = container.Properties.PopupControl.Controls[0] as TimeStampEditControl;
						if (datetime != null && datetime.IntentionallyClosed) {
							container.ErrorText = "";
							try {
								DateTime dt = datetime.DateTimeValue;
								long part = datetime.PartSecond;
								// PartSecond holds the fraction at the chosen precision, and this
								// factor scales it to 12 digits. For example, precision 6 with
								// 123456 gives 123456 × 10^6 = 123456000000. Precision 0 passes a
								// zero fraction.
								long microsecondsPart = Convert.ToInt64(Math.Pow(10, (12 - datetime.Precision)));
								if (datetime.OffSet != null) {
									DB2TimeStampOffset stampOffset;
									if (datetime.Precision == 0) {
										stampOffset = new DB2TimeStampOffset(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0, datetime.Precision, (TimeSpan)datetime.OffSet);
									} else {
										stampOffset = new DB2TimeStampOffset(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, part * microsecondsPart, datetime.Precision, (TimeSpan)datetime.OffSet);
									}
									DB2ToadTimeStamp toadTimeStamp = new DB2ToadTimeStamp(stampOffset);
									e.Value = toadTimeStamp;
								}
								else {
									DB2TimeStamp DB2Date;
									if (datetime.Precision == 0) {
										DB2Date = new DB2TimeStamp(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, 0, datetime.Precision);
									} else {
										DB2Date = new DB2TimeStamp(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, part * microsecondsPart, datetime.Precision);
									}
									e.Value = new DB2ToadTimeStamp(DB2Date);
								}
								e.AcceptValue = true;
							} catch (Exception ex) {
								container.ErrorText = Global.GetString("Invalid timestamp entered: {0}", ex.Message);
								e.AcceptValue = false;
							}
						}
					}
				}
			}

			/// <summary>
			/// Popup items tagged "ObjectPaletteControl" show empty text for null or DBNull instead
			/// of "{null}".
			/// </summary>
			private static void CustomDisplayTextDateTime( Object sender, C.CustomDisplayTextEventArgs e ) {
				if (sender is R.RepositoryItemPopupContainerEdit && ((sender as R.RepositoryItemPopupContainerEdit).Tag).ToString() == "ObjectPaletteControl") {
					if (e.Value == System.DBNull.Value || e.Value == null) {
						e.DisplayText = "";
						return;
					}
				}
				e.DisplayText = e.Value == System.DBNull.Value ? NullText : GridSettings.Instance.DateTimeToDisplay(e.Value);
			}

			/// <summary>
			/// Text is parsed through GridSettings.StringToLong and narrowed with Convert, which
			/// throws for values outside the type's range, such as 40000 for Int16. Empty text
			/// leaves the event unhandled for the editor's default conversion.
			/// </summary>
			private static void riDB2Int16_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					Int16 value = Convert.ToInt16(GridSettings.Instance.StringToLong(text));
					e.Value = new DB2Int16(value);
					e.Handled = true;
				}
			}

			private static void riDB2Int32_ParseEditValue(Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					int value = Convert.ToInt32(GridSettings.Instance.StringToLong(text));
					e.Value = new DB2Int32(value);
					e.Handled = true;
				}
			}

			private static void riDB2Int64_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					e.Value = new DB2Int64(GridSettings.Instance.StringToLong(text));
					e.Handled = true;
				}
			}

			/// <summary>
			/// An Int16 of 0 is unchecked and any other Int16 is checked. A Boolean maps directly,
			/// and any other value, including DBNull, shows as indeterminate.
			/// </summary>
			private static void riBoolean_QueryCheckStateByValue( Object sender, C.QueryCheckStateByValueEventArgs e ) {
				if (e.Value is Int16) {
					e.CheckState = ((Int16)e.Value == 0) ? System.Windows.Forms.CheckState.Unchecked : System.Windows.Forms.CheckState.Checked;
				} else if (e.Value is Boolean) {
					e.CheckState = ((Boolean)e.Value) ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
				} else {
					e.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				}
				e.Handled = true;
			}

			private static void riDB2Real_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					// The double from GridSettings is narrowed to float for REAL.
					e.Value = new DB2Real(Convert.ToSingle(GridSettings.Instance.StringToDouble(text)));
					e.Handled = true;
				}
			}

			private static void riDB2Real370_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					e.Value = new DB2Real370(Convert.ToSingle(GridSettings.Instance.StringToDouble(text)));
					e.Handled = true;
				}
			}

			private static void riDB2Double_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) { 
					e.Value = new DB2Double(GridSettings.Instance.StringToDouble(text));
					e.Handled = true;
				}
			}

			private static void riDB2Decimal_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					// Unlike the other numeric handlers, the text goes straight to
					// DB2Decimal.Parse, not through GridSettings.
					e.Value = new DB2ToadDecimal(DB2Decimal.Parse(text));
					e.Handled = true;
				}
			}

			private static void riDB2DecimalFloat_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				String text = e.Value != null ? e.Value.ToString() : null;
				if (!String.IsNullOrEmpty(text)) {
					String customSeperator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
					// The greedy first group means only the last '.' or ',' is replaced by the
					// current culture's decimal separator, and earlier ones stay. For example, in
					// a culture that uses ',', "1.5" becomes "1,5" before DB2DecimalFloat.Parse.
					text = Regex.Replace(text, @"(.*)[.,](.*)", @"$1" + customSeperator + @"$2");
					e.Value = new DB2ToadDecimalFloat(DB2DecimalFloat.Parse(text));
					e.Handled = true;
				}
			}

			/// <summary>
			/// Skips values an earlier handler already converted. A DateTime is wrapped directly.
			/// An empty string becomes DBNull but stays unhandled. Other text is tried with
			/// DateTime.Parse, then with the display format and the grid culture. If both fail, the
			/// raw string is kept as handled. Without a display format, the string is kept and the
			/// event stays unhandled.
			/// </summary>
			private static void riDB2ToadDate_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Handled) { return; }
				if (e.Value != null) {
					if (e.Value is DateTime) {
						e.Value = new DB2ToadDate((DateTime)e.Value);
						e.Handled = true;
					} else if (e.Value is String) {
						if (String.IsNullOrEmpty((String)e.Value)) {
							e.Value = DBNull.Value;
							return;
						}
						try { 
							e.Value = new DB2ToadDate(DateTime.Parse((String)e.Value));
							e.Handled = true;
						}
						catch (FormatException) {
							String format = null;
							if (sender is R.RepositoryItem) {
								format = ((R.RepositoryItem)sender).DisplayFormat.FormatString;
							} else if (sender is E.TextEdit) {
								format = ((E.TextEdit)sender).Properties.DisplayFormat.FormatString;
							}
							if (!String.IsNullOrEmpty(format)) {
								try {
									e.Value = new DB2ToadDate(DateTime.ParseExact((String)e.Value, format, GridSettings.Instance.DateTimeCulture));
									e.Handled = true;
								}
								catch  {
									e.Value = (String) e.Value;
									e.Handled = true;
								}
							}
						}
					}
				}
			}

			private static void riDB2ToadDate_FormatEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Handled) { return; }
				String format = null;
				if (sender is R.RepositoryItem) {
					format = ((R.RepositoryItem)sender).DisplayFormat.FormatString;
				} else if (sender is E.TextEdit) {
					format = ((E.TextEdit)sender).Properties.DisplayFormat.FormatString;
				}

				if (e.Value is DB2ToadDate) {
					// A null DB2ToadDate shows as DBNull, so the editor displays its NullText.
					if (((DB2ToadDate)e.Value).IsNull) {
						e.Value = DBNull.Value;
						e.Handled = true;
						return;
					}
					e.Value = GridSettings.Instance.DateToDisplay((DateTime)(DB2ToadDate)e.Value, format);
					e.Handled = true;
				} else if (e.Value is DateTime) {
					e.Value = GridSettings.Instance.DateToDisplay((DateTime)e.Value, format);
					e.Handled = true;
				}
			}

			/// <summary>
			/// Only DateTime values are converted; any other value is left for the editor.
			/// </summary>
			private static void riDB2Date_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Value != null && e.Value is DateTime) {
					e.Value = new DB2Date((DateTime)e.Value);
					e.Handled = true;
				}
			}

			/// <summary>
			/// A DateTime keeps only hours, minutes and seconds. An empty string becomes DBNull but
			/// stays unhandled. Any other parse failure becomes an InformationException.
			/// </summary>
			private static void riDB2ToadTime_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Handled) { return; }
				if (e.Value != null) {
					if (e.Value is DateTime) {
						int hours = ((DateTime)e.Value).Hour;
						int minutes = ((DateTime)e.Value).Minute;
						int seconds = ((DateTime)e.Value).Second;
						TimeSpan span = new TimeSpan(hours, minutes, seconds);
						e.Value = new DB2ToadTime(span);
						e.Handled = true;
					} else if (e.Value is String) {
						if (String.IsNullOrEmpty((String)e.Value)) {
							e.Value = DBNull.Value;
							return;
						}
						try {
							string timeString = (string)e.Value;
							// TimeSpan.Parse rejects an hour of 24, so "24:00:00" is rewritten as
							// "1.00:00:00", a one-day span. riDB2ToadTime_FormatEditValue turns
							// that back into "24".
							if (timeString.StartsWith("24"))
								timeString = "1.00" + timeString.Substring(2);
							e.Value = new DB2ToadTime(TimeSpan.Parse(timeString));
							e.Handled = true;
						}
						catch {
							throw new InformationException(Global.GetString("Invalid TIME format entered"));
						}
					}
				}
			}

			private static void riDB2ToadTime_FormatEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Handled) { return; }
				String format = null;
				if (sender is R.RepositoryItem) {
					format = ((R.RepositoryItem)sender).DisplayFormat.FormatString;
				} else if (sender is E.TextEdit) {
					format = ((R.RepositoryItem)((E.TextEdit)sender).Properties).DisplayFormat.FormatString;
				}

				// Custom TimeSpan formats need literal separators escaped, so '.', ',' and ':' get
				// a backslash.
				if (format.IndexOfAny(new[] { '.', ',', ':' }) > -1) {
					StringBuilder updatedFormat = new StringBuilder(format);
					updatedFormat.Replace(".", @"\.");
					updatedFormat.Replace(",", @"\,");
					updatedFormat.Replace(":", @"\:");
					format = updatedFormat.ToString();
				}

				if (e.Value is DB2ToadTime) {
					if (((DB2ToadTime)e.Value).IsNull) {
						e.Value = DBNull.Value;
						e.Handled = true;
					} else {
						// TimeSpan custom formats use 'h' for hours and have no 'H'.
						format = format.Replace('H', 'h');
						e.Value = GridSettings.Instance.TimeToDisplay((TimeSpan)(DB2ToadTime)e.Value, format);
						e.Handled = true;
					}
				} else if (e.Value is TimeSpan) {
					format = format.Replace('H', 'h');
					e.Value = GridSettings.Instance.TimeToDisplay((TimeSpan)e.Value, format);
					e.Handled = true;
				}

				// Reverses the parse step for 24:00:00. Formatted text starting with "1." whose
				// first field after it is "0" or "00" gets that field replaced by "24". For
				// example, "1.00:00:00" becomes "24:00:00".
				if (e.Value is string) {
					string timeValue = (string)e.Value;
					if (timeValue.StartsWith("1.")) {
						string trimmedValue = timeValue.Substring(2).Trim();
						if (!String.IsNullOrEmpty(trimmedValue)) {
							var separators = new[] { '/', '-', '.', ':', ' ' };
							string[] splittedStrings = trimmedValue.Split(separators);
							if (splittedStrings.Length >= 1) {
								if (splittedStrings[0] == "0") {
									e.Value = "24" + trimmedValue.Substring(1);
									return;
								}

								if (splittedStrings[0] == "00") {
									e.Value = "24" + trimmedValue.Substring(2);
									return;
								}
							}
						}
					}
				}

			}

			/// <summary>
			/// Only DateTime values are converted, keeping hours, minutes and seconds.
			/// </summary>
			private static void riDB2Time_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Value != null && e.Value is DateTime) {
					int hours = ((DateTime)e.Value).Hour;
					int minutes = ((DateTime)e.Value).Minute;
					int seconds = ((DateTime)e.Value).Second;
					TimeSpan span = new TimeSpan(hours, minutes, seconds);
					e.Value = new DB2Time(span);
					e.Handled = true;
				}
			}

			/// <summary>
			/// Text is tried first as a DB2 timestamp string and, on DB2FormatException, as a
			/// DateTime string. If both fail, the user gets an InformationException. An empty
			/// string becomes DBNull but stays unhandled.
			/// </summary>
			private static void riDB2ToadTimeStamp_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Handled) { return; }
				if (e.Value != null) {
					if (e.Value is DateTime) {
						e.Value = new DB2ToadTimeStamp((DateTime)e.Value);
						e.Handled = true;
					} else if (e.Value is String) {
						if (String.IsNullOrEmpty((String)e.Value)) {
							e.Value = DBNull.Value;
							return;
						}
						try { 
							e.Value = new DB2ToadTimeStamp(DB2TimeStamp.Parse(e.Value.ToString()));
							e.Handled = true;
						}
						catch (DB2FormatException) {
							try {
								e.Value = new DB2ToadTimeStamp(DateTime.Parse(e.Value.ToString()));
								e.Handled = true;
							}
							catch (FormatException) {
								throw new InformationException(Global.GetString("Invalid TIMESTAMP format entered"));
							}
						}
					}
				}
			}

			private static void riDB2ToadTimeStamp_FormatEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Handled) { return; }
				// The grid-wide timestamp format wins; the item's display format is used only when
				// the grid setting is empty.
				String format = GridSettings.Instance.DateTimeFormat;
				if (String.IsNullOrEmpty(format)) {
					if (sender is R.RepositoryItem) {
						format = ((R.RepositoryItem)sender).DisplayFormat.FormatString;
					} else if (sender is E.TextEdit) {
						format = ((R.RepositoryItem)((E.TextEdit)sender).Properties).DisplayFormat.FormatString;
					}
				}

				if (e.Value is DB2ToadTimeStamp) {
					DB2ToadTimeStamp time = (DB2ToadTimeStamp)e.Value;
					if (time.IsNull) {
						e.Value = DBNull.Value;
						e.Handled = true;
						return;
					}
					DB2ToadTimeStamp timeToDisplay = (DB2ToadTimeStamp)e.Value;

					// DB2ToadTimeStamp formats itself with the grid culture.
					e.Value = timeToDisplay.ToString(format, GridSettings.Instance.DateTimeCulture);
					e.Handled = true;
				} else if (e.Value is DateTime) {
					e.Value = GridSettings.Instance.DateTimeToDisplay((DateTime)e.Value, format);
					e.Handled = true;
				}
			}

			private static void riDB2TimeStamp_ParseEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				// Values that are already DB2TimeStamp or DBNull pass through unchanged as
				// handled.
				e.Handled = e.Value is DB2TimeStamp || e.Value is DBNull;
				if (e.Handled) { return; }
				String valueText = e.Value != null ? e.Value.ToString() : null;
				if (e.Value is DateTime) {
					try {
						e.Value = new DB2TimeStamp((DateTime)e.Value);
						e.Handled = true;
					}
					catch (FormatException) {
					}
				} else if (!(e.Value is DB2TimeStamp) && !String.IsNullOrEmpty(valueText)) {
					try {
						e.Value = DB2TimeStamp.Parse(valueText);
						e.Handled = true;
					}
					catch (FormatException) {
						// A string that neither DB2TimeStamp.Parse nor DateTime.Parse accepts
						// leaves the event unhandled with the original text.
						try {
							e.Value = new DB2TimeStamp(DateTime.Parse(valueText));
							e.Handled = true;
						}
						catch (FormatException) {
						}
					}
				}
				else if (e.Value == null) {
					// Null is stored as DBNull.
					e.Value = DBNull.Value;
					e.Handled = true;
				}
			}

			/// <summary>
			/// Shows DB2TimeStamp and DateTime values through GridSettings.DateToString; a null
			/// timestamp or a null value becomes DBNull.
			/// </summary>
			private static void riDB2TimeStamp_FormatEditValue( Object sender, C.ConvertEditValueEventArgs e ) {
				if (e.Value is DB2TimeStamp) {
					if (((DB2TimeStamp)e.Value).IsNull) {
						e.Value = DBNull.Value;
						e.Handled = true;
						return;
					}
					e.Value = GridSettings.Instance.DateToString(((DB2TimeStamp)e.Value).Value);
					e.Handled = true;
				} else if (e.Value is DateTime) {
					e.Value = GridSettings.Instance.DateToString((DateTime)e.Value);
					e.Handled = true;
				} else if (e.Value == null) {
					e.Value = DBNull.Value;
					e.Handled = true;
				}
			}

			/// <summary>
			/// Copies the cell value into the z/OS blob control when the popup opens;
			/// QueryResultValue copies the control's value back when it closes.
			/// </summary>
			private static void repositoryItemDB2ZOSBlobEdit_QueryPopUp( object sender, System.ComponentModel.CancelEventArgs e ) {
				E.PopupContainerEdit container = sender as E.PopupContainerEdit;
				if (container != null) {
					E.PopupContainerControl popupControl = container.Properties.PopupControl;
					DB2ZOSBlobEditControl blobEditControl = popupControl.Controls[0] as DB2ZOSBlobEditControl;
					if (blobEditControl != null) {
						blobEditControl.EditValue = container.EditValue;
					}
				}
			}

			/// <summary>
			/// Byte arrays show as hex through Global.BinaryToHexString, null shows "{null}" and
			/// any other value shows "(Binary)".
			/// </summary>
			private static void repositoryItemDB2ZOSBlobEdit_QueryDisplayText( object sender, C.QueryDisplayTextEventArgs e ) {
				if (e.EditValue == null || e.EditValue == DBNull.Value) {
					e.DisplayText = NullText;
					return;
				}

				byte[] binary = e.EditValue as byte[];
				if (binary != null) {
					e.DisplayText = Global.BinaryToHexString(binary, true);
					return;
				}

				e.DisplayText = "(Binary)";
			}

			private static void repositoryItemDB2ZOSBlobEdit_QueryResultValue( object sender, C.QueryResultValueEventArgs e ) {
				E.PopupContainerEdit container = sender as E.PopupContainerEdit;
				if (container != null) {
					E.PopupContainerControl popupControl = container.Properties.PopupControl;
					DB2ZOSBlobEditControl blobEditControl = popupControl.Controls[0] as DB2ZOSBlobEditControl;
					if (blobEditControl != null) {
						e.Value = blobEditControl.EditValue;
					}
				}
			}

			/// <summary>
			/// Popup editor hosting a BlobEditControl. It fills the control when the popup opens,
			/// reads it back when it closes, shows hex display text and wraps edited bytes in
			/// DB2Blob. The Delete key clears the value.
			/// </summary>
			private static R.RepositoryItemPopupContainerEdit GetBlobEditor() {
				R.RepositoryItemPopupContainerEdit result = new R.RepositoryItemPopupContainerEdit();

				E.PopupContainerControl popupControl = new E.PopupContainerControl();
				BlobEditControl blobEditControl = new BlobEditControl();
				popupControl.Controls.Add(blobEditControl);
				blobEditControl.Dock = DockStyle.Fill;
				result.PopupControl = popupControl;

				result.CloseOnOuterMouseClick = false;
				result.ShowPopupCloseButton = false;

				result.QueryDisplayText += repositoryItemBlobEdit_QueryDisplayText;
				result.QueryResultValue += repositoryItemBlobEdit_QueryResultValue;
				result.QueryPopUp += repositoryItemBlobEdit_QueryPopUp;

				result.ParseEditValue += repositoryItemBlobEdit_ParseEditValue;

				result.KeyDown += repositoryItemBlobEdit_KeyDown;

				return result;
			}

			private static void repositoryItemBlobEdit_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e ) {
				// Delete clears the cell value without opening the popup.
				if (e.KeyCode == System.Windows.Forms.Keys.Delete) {
					((E.BaseEdit)sender).EditValue = null;
				}
			}

			private static void repositoryItemBlobEdit_ParseEditValue( object sender, C.ConvertEditValueEventArgs e ) {
				// DB2Blob and DBNull pass through unchanged. Null becomes DBNull and byte[] is
				// wrapped in DB2Blob; any other type stays unhandled.
				e.Handled = e.Value is DB2Blob || e.Value is System.DBNull;
				if (e.Handled) { return; }
				if (e.Value == null) {
					e.Value = System.DBNull.Value;
					e.Handled = true;
					return;
				}
				byte[] binary = e.Value as byte[];
				if (binary != null) {
					e.Value = new DB2Blob((byte[])e.Value);
					e.Handled = true;
				}
			}

			private static void repositoryItemBlobEdit_QueryPopUp( object sender, System.ComponentModel.CancelEventArgs e ) {
				E.PopupContainerEdit container = sender as E.PopupContainerEdit;
				if (container != null && container.Properties.PopupControl.Controls.Count > 0) {
					BlobEditControl blobEditControl = container.Properties.PopupControl.Controls[0] as BlobEditControl;
					// A null value clears the popup, so it never shows data from its last use.
					if (blobEditControl != null) {
						// A DB2Blob is unwrapped to its bytes, or to null when it is a DB2 null.
						if (container.EditValue is DB2Blob) {
							blobEditControl.EditValue = (((DB2Blob)container.EditValue).IsNull ? null : ((DB2Blob)container.EditValue).Value);
						} else {
							blobEditControl.EditValue = container.EditValue;
						}
					}
				}
			}

			private static void repositoryItemBlobEdit_QueryDisplayText( object sender, C.QueryDisplayTextEventArgs e ) {
				DB2Blob blob = e.EditValue as DB2Blob;
				byte[] value;
				if (blob != null) {
					value = ((DB2Blob)blob).IsNull ? null : blob.Value;
				} else {
					value = e.EditValue as byte[];
				}
				// A null DB2Blob and a null byte array both show "{null}".
				if (value == null) {
					e.DisplayText = NullText;
					return;
				}

				//Check Number format set
				if (IsGenericHexFormat(sender)) {
					// The display format "0x" selects Global.BinaryToHexString output; otherwise
					// the bytes show as a DB2 x'…' literal.
					e.DisplayText = Global.BinaryToHexString(value, true);
					return;
				}

				e.DisplayText = BinaryToHexDB2String(value, true);
			}

			/// <summary>
			/// Reads the display format from either a repository item or a popup edit, whichever
			/// the sender is; any other sender counts as not "0x".
			/// </summary>
			private static bool IsGenericHexFormat( object sender ) {
				DevExpress.Utils.FormatInfo format = null;
				var item = sender as R.RepositoryItem;
				if (item != null) {
					format = item.DisplayFormat;
				} else {
					var edit = sender as E.PopupContainerEdit;
					if (edit != null) {
						format = edit.Properties.DisplayFormat;
					}
				}
				return (format != null) && format.FormatString == "0x";
			}

			private static string BinaryToHexDB2String( object binary, bool truncate ) {
				// Drops the first two characters of Global.BinaryToHexString's result and wraps
				// the rest in x'…'.
				string hexDigits = Global.BinaryToHexString(binary, true).Remove(0, 2);
				return String.Format("x'{0}'", hexDigits);

			}

			/// <summary>
			/// Copies the BlobEditControl's value back into the cell when the popup closes.
			/// </summary>
			private static void repositoryItemBlobEdit_QueryResultValue( object sender, C.QueryResultValueEventArgs e ) {
				E.PopupContainerEdit container = sender as E.PopupContainerEdit;
				if (container != null && container.Properties.PopupControl.Controls.Count > 0) {
					BlobEditControl blobEditControl = container.Properties.PopupControl.Controls[0] as BlobEditControl;
					if (blobEditControl != null) {
						e.Value = blobEditControl.EditValue;
					}
				}
			}
			#endregion
		}

		#endregion
	}
}
