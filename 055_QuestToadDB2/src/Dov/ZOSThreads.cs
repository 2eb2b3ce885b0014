/*
 * Turns the line-oriented text returned by a DB2 thread display command into grid tables, one per
 * thread category. ZOSThreadsParser reads the text column of the result table and recognises the
 * DSNV message that opens each category section. It takes the member name from that message and
 * forwards each following line to the matching ZOSThreads until the next section or a
 * report-complete line. Each ZOSThreads measures fixed-width columns from the first heading line,
 * turns each unindented line into a row and gathers the tagged or indented lines beneath it as
 * that row's detail. EndData closes the pending row, stores its detail under the hidden Row ID and
 * copies a LUWID and token out of it; Show then binds the table to the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Quest.FastData;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Subsystem;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>
	/// Holds the table, detail text and parse state for one thread category. GetTable must run
	/// before any data is fed, because AddRow and EndData write into the table and the detail
	/// hashtable it creates.
	/// </summary>
	internal sealed class ZOSThreads
	{
		public enum Type
		{
			Active = 0,
			Indoubt = 1,
			Inactive = 2,
			Postponed = 3,
			System = 4
		}

		private readonly Type type;
		private readonly ToadGridControl gridControl;
		private FastTable gridTable;
		/// <summary>
		/// Detail text per row, keyed by the same number written to the hidden Row ID column, so a
		/// grid row can be matched to its detail.
		/// </summary>
		private Hashtable threadDetail;

		/// <summary>
		/// Number of rows added since the last Clear; 0 means no row exists yet, and ProcessData
		/// and EndData then skip detail handling.
		/// </summary>
		private int lastRowID;
		/// <summary>
		/// Set once a heading line has been seen; data lines before it are ignored.
		/// </summary>
		private bool header;
		/// <summary>
		/// True after a detail line has been captured for the current row, so that lines indented
		/// by three spaces count as its continuation; EndData resets it.
		/// </summary>
		private bool addNext;
		/// <summary>
		/// Start offset and width of each parsed field, measured once from the first heading line;
		/// entry i fills grid column i + 1 because column 0 holds the member.
		/// </summary>
		private int[] rowIndexes, rowLengths;

		/// <summary>
		/// Detail lines gathered for the current row, joined by newlines.
		/// </summary>
		private string strThreadDetail = string.Empty;
		/// <summary>
		/// Prefix that marks a heading line, chosen in the constructor by category.
		/// </summary>
		private readonly string strHeaderStart = string.Empty;
		private string strV4Msg = "V4";
		private string strV5Msg = "V5";

		private string strMember = string.Empty;

		private static string strV467 = "V467-";
		private static string strHasLuwid = "HAS LUWID ";
		/// <summary>
		/// Tags searched in this order inside a row's detail; the first one that yields a value
		/// supplies LUWID and token.
		/// </summary>
		private static readonly string[] strLuwidDetail =
			{
				"V444-",
				"V445-",
				"V467-",
				"V471-"
			};

		/// <summary>
		/// gridControl may be null, as the parser passes it; Clear and Show then only touch the
		/// table.
		/// </summary>
		public ZOSThreads(Type type, ToadGridControl gridControl)
		{
			this.type = type;
			this.gridControl = gridControl;

			switch (type)
			{
				case Type.Active:
				case Type.Inactive:
				case Type.System:
					this.strHeaderStart = "NAME";
					break;

				case Type.Indoubt:
				case Type.Postponed:
					this.strHeaderStart = "COORDINATOR";
					break;
			}
		}

		#region Public

		/// <summary>
		/// Resets all parse state, including the column offsets, so the next heading line is
		/// measured again. The table is dropped as well, so GetTable has to be called again before
		/// new data arrives.
		/// </summary>
		public void Clear()
		{
			if (gridControl != null) gridControl.DataSource = null;
			gridTable = null;
			threadDetail = null;

			strThreadDetail = string.Empty;

			lastRowID = 0;
			header = false;
			rowIndexes = null;
			rowLengths = null;
			strMember = string.Empty;
		}

		/// <summary>
		/// Flushes the pending row first so its detail and LUWID are in place before the table is
		/// bound.
		/// </summary>
		public void Show()
		{
			EndData();
			if (gridControl != null)
			{
				gridControl.DataSource = gridTable;
				if (gridControl.GridView.Columns.Contains(gridControl.GridView.Columns.ColumnByFieldName("Row ID")))
				{
					gridControl.GridView.Columns["Row ID"].Visible = false;
				}
			}
		}

		public string Member
		{
			set { strMember = value; }
			get { return this.strMember; }
		}

		public Hashtable ThreadDetail
		{
			get { return this.threadDetail; }
		}

		public ToadGridControl GridControl
		{
			get { return this.gridControl; }
		}

		#endregion

		#region Data

		/// <summary>
		/// Builds the table lazily and returns the same instance on later calls. Each layout puts
		/// Member first and Row ID last, with the fields read from the heading line in between;
		/// SetIndexes and AddRow rely on that order and on the column counts.
		/// </summary>
		public FastTable GetTable()
		{
			if (gridTable != null) return gridTable;
			gridTable = new FastTable();

			switch (type)
			{
				case Type.Active: // V402 && V473
					FastColumn[] columns =
						{
							new FastColumn("Member", typeof(string)),
							new FastColumn("Name", typeof(string)),
							new FastColumn("Status", typeof(string)),
							new FastColumn("Active", typeof(string)),
							new FastColumn("Request count", typeof(int)),
							new FastColumn("Correlation ID", typeof(string)),
							new FastColumn("Auth ID", typeof(string)),
							new FastColumn("Plan name", typeof(string)),
							new FastColumn("ASID", typeof(string)),
							new FastColumn("Token", typeof(int)),
							new FastColumn("LUWID", typeof(string)),
							new FastColumn("Row ID", typeof(int))
						};
					gridTable.Columns.AddRange(columns);
					gridTable.RenameCaption("Member", GlobalString.Member);
					gridTable.RenameCaption("Name", GlobalString.Name);
					gridTable.RenameCaption("Status", GlobalString.Status);
					gridTable.RenameCaption("Active", GlobalString.Active);
					gridTable.RenameCaption("Request count", DB2Captions.RequestCount);
					gridTable.RenameCaption("Correlation ID", DB2Captions.CorrelationID);
					gridTable.RenameCaption("Auth ID", DB2Captions.AuthID);
					gridTable.RenameCaption("Plan name", DB2Captions.PlanName);
					gridTable.RenameCaption("ASID", DB2Captions.ASID);
					gridTable.RenameCaption("LUWID", DB2Captions.LUWID);
					gridTable.RenameCaption("Token", DB2Captions.Token);
					gridTable.HideColumn("Row ID");
					break;
				case Type.Inactive: // V424 && V475
					FastColumn[] columns1 =
						{
							new FastColumn("Member", typeof(string)),
							new FastColumn("Name", typeof(string)),
							new FastColumn("Status", typeof(string)),
							new FastColumn("LUWID", typeof(string)),
							new FastColumn("Token", typeof(string)),
							new FastColumn("Row ID", typeof(int))
						};
					gridTable.Columns.AddRange(columns1);
					gridTable.RenameCaption("Member", GlobalString.Member);
					gridTable.RenameCaption("Name", GlobalString.Name);
					gridTable.RenameCaption("Status", GlobalString.Status);
					gridTable.RenameCaption("LUWID", DB2Captions.LUWID);
					gridTable.RenameCaption("Token", DB2Captions.Token);
					gridTable.HideColumn("Row ID");
					break;
				case Type.Indoubt: // V406 && V474
				case Type.Postponed: // V431 && V476
					FastColumn[] columns2 =
						{
							new FastColumn("Member", typeof(string)),
							new FastColumn("Coordinator", typeof(string)),
							new FastColumn("Status", typeof(string)),
							new FastColumn("Reset", typeof(string)),
							new FastColumn("URID", typeof(string)),
							new FastColumn("Auth ID", typeof(string)),
							new FastColumn("LUWID", typeof(string)),
							new FastColumn("Row ID", typeof(int))
						};
					gridTable.Columns.AddRange(columns2);
					gridTable.RenameCaption("Member", GlobalString.Member);
					gridTable.RenameCaption("Coordinator", DB2Captions.Coordinator);
					gridTable.RenameCaption("Status", GlobalString.Status);
					gridTable.RenameCaption("Reset", DB2Captions.Reset);
					gridTable.RenameCaption("URID", DB2Captions.URID);
					gridTable.RenameCaption("Auth ID", DB2Captions.AuthID);
					gridTable.RenameCaption("LUWID", DB2Captions.LUWID);
					gridTable.HideColumn("Row ID");
					break;
				case Type.System: // V497 && V503
					FastColumn[] columns3 =
						{
							new FastColumn("Member", typeof(string)),
							new FastColumn("Name", typeof(string)),
							new FastColumn("Status", typeof(string)),
							new FastColumn("Active", typeof(string)),
							new FastColumn("Request count", typeof(int)),
							new FastColumn("Correlation ID", typeof(string)),
							new FastColumn("Auth ID", typeof(string)),
							new FastColumn("Plan name", typeof(string)),
							new FastColumn("ASID", typeof(string)),
							new FastColumn("Token", typeof(int)),
							new FastColumn("Row ID", typeof(int))
						};
					gridTable.Columns.AddRange(columns3);
					gridTable.RenameCaption("Member", GlobalString.Member);
					gridTable.RenameCaption("Name", GlobalString.Name);
					gridTable.RenameCaption("Status", GlobalString.Status);
					gridTable.RenameCaption("Active", GlobalString.Active);
					gridTable.RenameCaption("Request count", DB2Captions.RequestCount);
					gridTable.RenameCaption("Correlation ID", DB2Captions.CorrelationID);
					gridTable.RenameCaption("Auth ID", DB2Captions.AuthID);
					gridTable.RenameCaption("Plan name", DB2Captions.PlanName);
					gridTable.RenameCaption("ASID", DB2Captions.ASID);
					gridTable.RenameCaption("Token", DB2Captions.Token);
					gridTable.HideColumn("Row ID");
					break;
			}

			// Created together with the table, so a table obtained here always has a detail store
			// for EndData.
			threadDetail = new Hashtable();

			gridTable.AcceptChanges();
			return gridTable;
		}

		/// <summary>
		/// Classifies one line as detail for the current row, a heading, or a new data row. Detail
		/// is only accepted after a heading and at least one row.
		/// </summary>
		public void ProcessData(string strText)
		{
			if (header && lastRowID > 0)
			{
				string strLine = strText.TrimStart();
				// Because && binds tighter than ||, this reads as a V4/V5 tag with '-' in the
				// fifth position, or a line starting with three spaces while addNext is set; an
				// indented line therefore only counts as detail after a tagged line has started
				// it.
				if ((strLine.StartsWith(strV4Msg) || strLine.StartsWith(strV5Msg)) && strLine.Length >= 5 &&
					strLine[4] == '-' || strText.StartsWith("   ") && addNext)
				{
					if (!string.IsNullOrEmpty(strThreadDetail)) strThreadDetail += Environment.NewLine;
					// The stored text drops the first character of the untrimmed line.
					strThreadDetail += strText.Substring(1);
					addNext = true;
					return;
				}
			}

			// A heading closes the pending row; offsets are measured only from the first heading
			// after construction or Clear, so later headings leave them unchanged.
			if (strText.StartsWith(strHeaderStart))
			{
				EndData();
				header = true;
				if (rowIndexes == null) SetIndexes(strText);
			}
			else
			{
				// Indented lines that did not qualify as detail are ignored, as are empty lines.
				if (strText.Length > 0 && strText[0] != ' ' && header)
				{
					// Each unindented line after a heading starts a new row, after the previous
					// row's detail is stored.
					EndData();
					AddRow(strText);
				}
			}
		}

		/// <summary>
		/// Acts once per row: the Contains check means repeated calls from ProcessData, the parser
		/// and Show store each row's detail only once. Example: detail 'V445-A.B.C=17 more' gives
		/// strStart 'A.B.C=17 more', LUWID 'A.B.C' and token '17'.
		/// </summary>
		public void EndData()
		{
			if (lastRowID > 0 && !threadDetail.Contains(lastRowID))
			{
				int intPos = -1;
				string strStart, strValue = string.Empty, strToken = string.Empty;
				foreach (string strLuwid in strLuwidDetail)
				{
					intPos = strThreadDetail.IndexOf(strLuwid);
					if (intPos >= 0)
					{
						strStart = strThreadDetail.Substring(intPos + strLuwid.Length).TrimStart();

						// A V467- tag only counts when followed by HAS LUWID; otherwise the next
						// tag is tried.
						if (strLuwid == strV467)
						{
							intPos = strStart.IndexOf(strHasLuwid);
							if (intPos >= 0)
								strStart = strStart.Substring(intPos + strHasLuwid.Length).TrimStart();
							else
								continue;
						}
						
						// The LUWID ends at '=' or, without one, at the first space; with neither,
						// the search stops and no value is taken from any tag.
						intPos = strStart.IndexOf("=");
						if (intPos < 0)
						{
							intPos = strStart.IndexOf(" ");
							if (intPos < 0)
								break;
						}
						// Values go to the last row, which is the row this detail belongs to,
						// since AddRow always appends.
						FastRow row = gridTable.Rows[gridTable.Rows.Count - 1];
						strValue = strStart.Substring(0, intPos);
						if (strStart[intPos] == '=')
						{
							strStart = strStart.Substring(intPos + 1).TrimStart();

							// The token ends at the first space, or at the first comma when there
							// is no space; text with neither gives no token.
							if ((intPos = strStart.IndexOf(" ")) >= 0 || (intPos = strStart.IndexOf(",")) >= 0)
								strToken = strStart.Substring(0, intPos);
						}

						if (!string.IsNullOrEmpty(strValue) && gridTable.Columns.Contains("LUWID"))
							row["LUWID"] = strValue;
						// Categories without a Token column keep only the LUWID, and System, which
						// has no LUWID column, keeps only the token.
						if (string.IsNullOrEmpty(strToken) || !gridTable.Columns.Contains("Token"))
							break;
						row["Token"] = strToken;
						break;
					}
				}

				// Stored even when empty, marking the row as finished.
				threadDetail.Add(lastRowID, strThreadDetail);
				strThreadDetail = string.Empty;
				addNext = false;
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Slices the line at the heading offsets. A field starting beyond the line's end becomes 0
		/// or empty according to column type; one running past the end is cut there; and any
		/// exception, such as a negative offset when a heading keyword was missing, falls back the
		/// same way.
		/// </summary>
		private void AddRow(string strText)
		{
			lastRowID++;

			FastRow row = gridTable.AddRowEmpty();
			row[0] = strMember;
			for (int intIndex = 0; intIndex < rowIndexes.Length; intIndex++)
			{
				try
				{
					if (rowIndexes[intIndex] >= strText.Length)
					{
						if (gridTable.Columns[intIndex + 1].DataType == typeof(int))
							row[intIndex + 1] = 0;
						else
							row[intIndex + 1] = string.Empty;
					}
					else if (rowIndexes[intIndex] + rowLengths[intIndex] > strText.Length)
						row[intIndex + 1] =
							strText.Substring(rowIndexes[intIndex], strText.Length - rowIndexes[intIndex]).
								TrimEnd();
					else
						row[intIndex + 1] = strText.Substring(rowIndexes[intIndex], rowLengths[intIndex]).TrimEnd();
				}
				catch
				{
					if (gridTable.Columns[intIndex + 1].DataType == typeof(int))
						row[intIndex + 1] = 0;
					else
						row[intIndex + 1] = string.Empty;
				}
			}
			// Active codes are replaced by readable words; any code other than *, N or W becomes
			// No.
			if (type == Type.Active || type == Type.System)
			{
				switch (row["Active"].ToString().Trim())
				{
					case "*":
						row["Active"] = GlobalString.Yes;
						break;
					case "N":
						row["Active"] = GlobalString.InNetwork;
						break;
					case "W":
						row["Active"] = GlobalString.WaitingNetwork;
						break;
					default:
						row["Active"] = GlobalString.No;
						break;
				}
				// The column right after the parsed fields is LUWID for Active and Token for
				// Inactive; it starts empty so EndData can fill it.
				if (type == Type.Active) row[rowIndexes.Length + 1] = string.Empty;
			}
			else if (type == Type.Inactive)
				row[rowIndexes.Length + 1] = string.Empty;

			// Row ID is always the last column and gets the running number that also keys
			// ThreadDetail.
			row[gridTable.Columns.Count - 1] = lastRowID;
		}

		/// <summary>
		/// The +1 skips the leading blank of the search text so the offset lands on the keyword,
		/// and each width stops one short of the next offset to leave out the separating blank.
		/// Example: in 'NAME     ST', NAME is at 0 and ' ST ' at 8, so Status starts at 9 and Name
		/// is 9 - 1 - 0 = 8 wide.
		/// </summary>
		private void SetIndexes(string strText)
		{
			if (gridTable == null)
				return;
			
			// System reads every column except Member and Row ID; the others leave one more column
			// for later. Inactive gets three slots but fills two, so its third field has offset
			// and width 0 and reads as empty.
			int intSize = type == Type.System ? gridTable.Columns.Count - 2 : gridTable.Columns.Count - 3;
			rowIndexes = new int[intSize];
			rowLengths = new int[intSize];

			switch(type)
			{
				case Type.Active:
				case Type.System:
					rowIndexes[0] = strText.IndexOf("NAME ");
					rowIndexes[1] = strText.IndexOf(" ST ") + 1;
					rowIndexes[2] = strText.IndexOf(" A ") + 1;
					// Without +1, the request count field starts at the first of the two blanks
					// before REQ.
					rowIndexes[3] = strText.IndexOf("  REQ ");
					rowIndexes[4] = strText.IndexOf(" ID ") + 1;
					rowIndexes[5] = strText.IndexOf(" AUTHID ") + 1;
					rowIndexes[6] = strText.IndexOf(" PLAN ") + 1;
					rowIndexes[7] = strText.IndexOf(" ASID ") + 1;
					rowIndexes[8] = strText.IndexOf(" TOKEN") + 1;

					rowLengths[0] = rowIndexes[1] - 1 - rowIndexes[0];
					rowLengths[1] = rowIndexes[2] - 1 - rowIndexes[1];
					rowLengths[2] = rowIndexes[3] - 1 - rowIndexes[2];
					rowLengths[3] = rowIndexes[4] - 1 - rowIndexes[3];
					rowLengths[4] = rowIndexes[5] - 1 - rowIndexes[4];
					rowLengths[5] = rowIndexes[6] - 1 - rowIndexes[5];
					rowLengths[6] = rowIndexes[7] - 1 - rowIndexes[6];
					rowLengths[7] = rowIndexes[8] - 1 - rowIndexes[7];
					// The last field runs to the end of the heading line, so longer data lines are
					// cut at that width.
					rowLengths[8] = strText.Length - rowIndexes[8];
					break;
				case Type.Inactive:
					rowIndexes[0] = strText.IndexOf("NAME ");
					rowIndexes[1] = strText.IndexOf(" ST ") + 1;

					rowLengths[0] = rowIndexes[1] - 1 - rowIndexes[0];
					// Status is read as a fixed two characters.
					rowLengths[1] = 2;
					break;
				case Type.Indoubt:
				case Type.Postponed:
					rowIndexes[0] = strText.IndexOf("COORDINATOR ");
					rowIndexes[1] = strText.IndexOf(" STATUS ") + 1;
					rowIndexes[2] = strText.IndexOf(" RESET ") + 1;
					rowIndexes[3] = strText.IndexOf(" URID ") + 1;
					rowIndexes[4] = strText.IndexOf(" AUTHID") + 1;
					
					rowLengths[0] = rowIndexes[1] - 1 - rowIndexes[0];
					rowLengths[1] = rowIndexes[2] - 1 - rowIndexes[1];
					rowLengths[2] = rowIndexes[3] - 1 - rowIndexes[2];
					rowLengths[3] = rowIndexes[4] - 1 - rowIndexes[3];
					// Auth ID is read as a fixed eight characters.
					rowLengths[4] = 8;
					break;
			}
		}

		#endregion
	}

	/// <summary>
	/// Splits the text of one command result into sections and hands each section's lines to the
	/// ZOSThreads for its category.
	/// </summary>
	internal sealed class ZOSThreadsParser
	{
		private static string strDB2MsgV4 = "DSNV4";
		private static string strDB2MsgV5 = "DSNV5";
		private static string strDB2Msg9 = "DSN9";

		private static string strActive1 = "DSNV402I";
		private static string strActive2 = "DSNV473I";
		private static string strInactive1 = "DSNV424I";
		private static string strInactive2 = "DSNV475I";
		private static string strIndoubt1 = "DSNV406I";
		private static string strIndoubt2 = "DSNV474I";
		private static string strPostponed1 = "DSNV431I";
		private static string strPostponed2 = "DSNV476I";
		private static string strSystem1 = "DSNV497I";
		private static string strSystem2 = "DSNV503I";
		private static string strAt = "@";
		private static string strForMember = "FOR MEMBER: ";
		private static string strReportComplete = " REPORT COMPLETE";

		/// <summary>
		/// typeDisplay, strDispStart and strMemberAt are parallel: entry i pairs a start message
		/// with the category it opens and the marker that precedes the member name in it.
		/// </summary>
		private static readonly ZOSThreads.Type[] typeDisplay =
			{
				ZOSThreads.Type.Active,
				ZOSThreads.Type.Active,
				ZOSThreads.Type.Inactive,
				ZOSThreads.Type.Inactive,
				ZOSThreads.Type.Indoubt,
				ZOSThreads.Type.Indoubt,
				ZOSThreads.Type.Postponed,
				ZOSThreads.Type.Postponed,
				ZOSThreads.Type.System,
				ZOSThreads.Type.System
			};

		private static readonly string[] strDispStart =
			{
				strActive1,
				strActive2,
				strInactive1,
				strInactive2,
				strIndoubt1,
				strIndoubt2,
				strPostponed1,
				strPostponed2,
				strSystem1,
				strSystem2
			};
		private static readonly string[] strMemberAt =
			{
				strAt,
				strForMember,
				strAt,
				strForMember,
				strAt,
				strForMember,
				strAt,
				strForMember,
				strAt,
				strForMember
			};

		public string Command { get; private set; }
		public string Output { get; private set; }

		public Dictionary<ZOSThreads.Type, ZOSThreads> Data
		{
			get;
			set;
		}

		public ThreadDetailTrl Trl { get; private set; }

		/// <summary>
		/// Creates one ZOSThreads per category, without a grid, and builds each table at once so
		/// ProcessData can add rows.
		/// </summary>
		public ZOSThreadsParser(ThreadDetailTrl trl)
		{
			Trl = trl;

			Data = new Dictionary<ZOSThreads.Type, ZOSThreads>();
			foreach (object type in Enum.GetValues(typeof (ZOSThreads.Type)))
			{
				ZOSThreads.Type t = (ZOSThreads.Type) type;
				ZOSThreads threads = new ZOSThreads(t, null);
				threads.GetTable();
				Data.Add(t, threads);
			}
		}

		/// <summary>
		/// The supplied dictionary must contain every category whose start message appears, since
		/// ParseTrlData indexes it directly.
		/// </summary>
		public ZOSThreadsParser(ThreadDetailTrl trl, Dictionary<ZOSThreads.Type, ZOSThreads> data)
		{
			Trl = trl;
			Data = data;
		}

		/// <summary>
		/// An empty result leaves Output unchanged. Return and reason codes come from the first row
		/// only; an unparsable value counts as 0.
		/// </summary>
		public void ParseTrlData(FastTable table)
		{
			Command = Trl.Command;

			if (table.Rows.Count > 0)
			{
				int intRetCodeIndex = table.Columns.IndexOf("RETCODE");
				int intReasonCodeIndex = table.Columns.IndexOf("REASCODE");
				int intTextIndex = table.Columns.IndexOf("TEXTLIN");
				int intRetCode = 0;
				int intReasonCode = 0;

				if (intRetCodeIndex >= 0)
					int.TryParse(table.Rows[0][intRetCodeIndex].ToString(), out intRetCode);
				if (intReasonCodeIndex >= 0)
					int.TryParse(table.Rows[0][intReasonCodeIndex].ToString(), out intReasonCode);

				// A missing RETCODE or TEXTLIN column, or a negative return code, raises an
				// exception whose message includes the codes that were found and every text line.
				if (intRetCodeIndex < 0 || intTextIndex < 0 || intRetCode < 0)
				{
					string strError;
					if (intRetCodeIndex >= 0 && intReasonCodeIndex >= 0)
						strError = Global.GetString("Thread display command \"{0}\" failed, rc({1}), reason({2}).",
							Trl.Command, intRetCode, intReasonCode);
					else if (intRetCodeIndex >= 0)
						strError = Global.GetString("Thread display command \"{0}\" failed, rc({1}).", Trl.Command, intRetCode);
					else
						strError = Global.GetString("Thread display command \"{0}\" failed.", Trl.Command);

					if (intTextIndex >= 0)
					{
						foreach (FastRow row in table.Rows)
							strError += Environment.NewLine + row[intTextIndex];
					}
					throw new global::Quest.Toad.Exceptions.BaseException(strError);
				}

				string strText, strOutput = string.Empty;
				ZOSThreads prevThreads = null, currThreads = null;
				int intPos = -1;
				foreach (FastRow row in table.Rows)
				{
					strText = row[intTextIndex].ToString();
					// Every line, message lines included, is kept in Output.
					strOutput += strText + Environment.NewLine;
					for (int intIndex = 0; intIndex < strDispStart.Length; intIndex++)
						if (strText.StartsWith(strDispStart[intIndex]))
						{
							currThreads = Data[typeDisplay[intIndex]];

							string strMember = string.Empty;
							// The member is the text after the marker up to the next space, so
							// '@M1 ACTIVE' gives M1; with no space after it the member stays
							// empty.
							if ((intPos = strText.IndexOf(strMemberAt[intIndex])) >= 0)
							{
								string strLine = strText.Substring(intPos + strMemberAt[intIndex].Length);
								if ((intPos = strLine.IndexOf(' ')) >= 0)
									strMember = strLine.Substring(0, intPos);
							}

							// The previous section's last row is closed before its lines stop
							// arriving.
							if (prevThreads != null)
								prevThreads.EndData();

							currThreads.Member = strMember;
							prevThreads = currThreads;
							currThreads = null;
							break;
						}
					// Message lines, including the start line just matched, never reach
					// ProcessData. This check comes before the completion check, so a line with
					// one of these prefixes is skipped even if it contains the completion text.
					if (strText.StartsWith(strDB2MsgV4) || strText.StartsWith(strDB2MsgV5) ||
						strText.StartsWith(strDB2Msg9))
						continue;

					// Completion closes the current section; later lines are dropped until another
					// start message.
					if (strText.Contains(strReportComplete))
					{
						if (prevThreads != null)
						{
							prevThreads.EndData();
							prevThreads = null;
						}
						continue;
					}
					if (prevThreads != null)
						prevThreads.ProcessData(strText);
				}
				Output = strOutput;
			}
		}
	}
}
