/*
 * Fetches the z/OS data sets that match a user-typed name mask and keeps them sorted by data set
 * name for indexed or cursor-style reading. BuildDsnList runs three steps in order: it validates
 * the function code, rewrites the mask into a wildcard pattern, then opens a DB2 connection. Over
 * that connection it inserts a request row into QUEST.QC_UTILOBJ and reads rows from the
 * QUEST.QC200DSVOLSTATS table function in one transaction. Each failing step leaves a message in
 * _errorMessage, which ErrorMessage hands out once and then clears. CheckPdsDsn is an independent
 * call on its own connection that asks QUEST.QC200CHECKPDS for a data set's organisation.
 */
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.ZosDatasetList
{
	public class ZosDatasetList
	{
		/// <summary>
		/// Cursor index for GetFirstEntry and GetNextEntry; BuildDsnList sets it back to 0.
		/// </summary>
		private int _listPosition;
		/// <summary>
		/// Set by checkFunction, formatMask and fetchDsnList, and cleared by BuildDsnList and by
		/// each read of ErrorMessage.
		/// </summary>
		private string _errorMessage;

		/// <summary>
		/// Request values copied into the QC_UTILOBJ row by fetchDsnList; fetchDsnList trims each
		/// non-empty value and sends any null one as an empty string.
		/// </summary>
		private readonly string _utilType;
		private readonly string _vcatName;
		private readonly string _dbName;
		private readonly string _pageSet;
		private readonly string _nodePrefix;
		private readonly string _partNum;
		private readonly string _objType;
		private readonly string _objStatus;

		private readonly List<DATASET_LIST_ENTRY> _dsnList = new List<DATASET_LIST_ENTRY>();

		/// <summary>
		/// The fields are readonly and set only here, so every instance sends utility type "s",
		/// part "0", object type "d" and status "b", with VCAT, database, page set and node prefix
		/// empty.
		/// </summary>
		public ZosDatasetList()
		{
			_utilType = "s";
			_vcatName = null;
			_dbName = null;
			_pageSet = null;
			_nodePrefix = null;
			_partNum = "0";
			_objType = "d";
			_objStatus = "b";
		}

		public int CurrentListPosition { get { return _listPosition; } }

		public bool DsNamesAvailable
		{
			get
			{
				return (_dsnList.Count > 0) ? true : false;
			}
		}

		public int DsNamesCount { get { return _dsnList.Count; } }

		/// <summary>
		/// Reading this property moves the cursor back to 0; it returns null when the list is
		/// empty.
		/// </summary>
		public DATASET_LIST_ENTRY GetFirstEntry
		{
			get
			{
				_listPosition = 0;

				return (_listPosition >= _dsnList.Count) ? null : _dsnList[_listPosition];
			}
		}

		/// <summary>
		/// Advances before reading, so after GetFirstEntry it returns index 1. With two entries the
		/// reads go first [0], next [1], next null. Past the end the position keeps growing and
		/// each further read returns null.
		/// </summary>
		public DATASET_LIST_ENTRY GetNextEntry
		{
			get
			{
				_listPosition = _listPosition + 1;

				return (_listPosition >= _dsnList.Count) ? null : _dsnList[_listPosition];
			}
		}

		public bool ErrorMsgAvailable
		{
			get
			{
				return !string.IsNullOrEmpty(_errorMessage);
			}
		}

		/// <summary>
		/// Read-once: a second read without a new error returns "". Check ErrorMsgAvailable before
		/// reading.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				var local = _errorMessage;
				_errorMessage = "";
				return local;
			}
		}

		//----------------------------  GetListEntry  ---------------------------
		public DATASET_LIST_ENTRY GetListEntry(int i)
		{
			// Only the upper bound is checked; a negative index reaches the List indexer, which
			// throws ArgumentOutOfRangeException.
			if (i >= _dsnList.Count)
				return null;

			return _dsnList[i];
		}

		//----------------------------  GetListEntryDsn  --------------------------
		public string GetListEntryDsn(int i)
		{
			if (i >= _dsnList.Count)
				return null;

			return _dsnList[i].dsn;
		}

		//----------------------------  Build  -----------------------------------
		public bool BuildDsnList(int Function, string Mask, string DbAlias, string UserId, string Password)
		{
			// Clears any previous results and error first. The && chain stops at the first step
			// that returns false, so a bad function code never touches the mask or the database.
			// Only the formatted mask reaches fetchDsnList. The result is true only when at least
			// one row came back.
			bool returnValue = false;
			string formattedMask;

			_dsnList.Clear();
			_errorMessage = "";
			_listPosition = 0;

			if ((checkFunction(Function) == true) && (formatMask(Mask, out formattedMask) == true) && (fetchDsnList(Function, formattedMask, DbAlias, UserId, Password) == true))
			{
				returnValue = true;
			}

			return returnValue;
		}

		//------------------------------  CheckPdsDataset  -------------------------
		public bool CheckPdsDsn(string DsnName, string DbAlias, string UserId, string Password)
		{
			// Stays "" when the query fails or returns no rows, so the method then returns false;
			// with several rows the last value read wins.
			string dsorg = "";

			string con_string;

			con_string = "DATABASE=" + DbAlias + ";UID=" + UserId + ";PWD=" + Password;
			
			using (new Busy())
			{
				using (DB2Connection db2Conn = new DB2Connection(con_string))
				{
					try
					{
						db2Conn.Open();

						using (DB2Command reader = db2Conn.CreateCommand())
						{
							// Single quotes in the name are doubled so it fits inside the SQL
							// string literal.
							string query = "SELECT VALUE FROM TABLE(QUEST.QC200CHECKPDS(CHAR('" + DsnName.Trim().Replace("'", "''") + "')))AS V FOR FETCH ONLY";

							reader.CommandText = query;

							using (DB2DataReader readerTwo = reader.ExecuteReader())
							{
								while (readerTwo.Read())
								{
									dsorg = readerTwo.GetString(0);
								}
							}
						}
					}
					catch (DB2Exception dbex)
					{
						// DB2 errors are reported to NotificationManager and not rethrown, so the
						// caller only sees a false result.
						NotificationManager.Exception(this, dbex);
					}
				}
			}

			if (dsorg.Trim() == "PDS")
				return true;
			else
				return false;
		}

		//----------------------------  checkFunction  -----------------------------
		private bool checkFunction(int FuncType)
		{
			// Accepts function codes 0, 10, 11, 12, 16, 17 and 20; fetchDsnList passes the code
			// unchanged to the table function as a SMALLINT.
			bool returnValue = true;

			switch (FuncType)
			{
				case 0:
				case 10:
				case 11:
				case 12:
				case 16:
				case 17:
				case 20:
					break;

				default:

					_errorMessage = "Invalid function type (" + FuncType + ")";
					returnValue = false;
					break;
			}
			return returnValue;
		}

		//  The mask is completed with *.**, .** or ** at its end
		//  for the sql query function.
		//---------------------------  formatMask  -------------------------------
		private bool formatMask(string DsnMask, out string EditedMask)
		{
			// perPos and astPos are 1-based positions of the first period and asterisk in the
			// remaining mask, with -1 for none; orgPerPos and orgAstPos keep the 0-based indexes
			// used to look at neighbouring characters.
			int maskLength, perPos, astPos, orgPerPos, orgAstPos;
			string Mask, dsn, tempNode;

			bool OneAsterisk = false;

			Mask = DsnMask.ToUpper();

			maskLength = Mask.Length;

			//--  Check appropriate length of mask
			if (maskLength == 0)
			{
				_errorMessage = "Search mask error: Search mask must contain at least one character.";
				EditedMask = "";
				return false;
			}

			//---  Find the first period and/or asterik from left to right all searching for multiple periods are done in next segment
			perPos = Mask.IndexOf('.');
			astPos = Mask.IndexOf('*');

			orgPerPos = perPos;
			orgAstPos = astPos;

			//--  Adjust the counter to the index
			if (perPos != -1)
			{
				perPos++;
			}

			if (astPos != -1)
			{
				astPos++;
			}

			//--  Neither period nor asterisk in the mask
			if ((perPos == -1) && (astPos == -1))
			{
				//--  If there is no period and no asterik and the mask length is less than 9 (8 is the max )
				//--  we will tack on that asterik.
				if (maskLength < 9)
				{
					Mask = Mask + "*.**";
					EditedMask = Mask;
					return true;
				}

				//--  if the mask is 9 or more then we have a format error
				if (maskLength > 8)
				{
					_errorMessage = "Search mask error: Not more than 8 characters allowed in dsn nodes.";
					EditedMask = "";
					return false;
				}
			}

			//--  If the first character is a period or an asterik, that is an error
			if ((perPos == 1) || (astPos == 1))
			{
				_errorMessage = "Search mask error: Asterisk and period not allowed as first character.";
				EditedMask = "";
				return false;
			}

			//--  Ok no more than 8 characters in a pds node name
			if (perPos > 9)
			{
				_errorMessage = "Search mask error: Not more than 8 characters allowed in dsn nodes.";
				EditedMask = "";
				return false;
			}

			//--  A single node that ends in a period only gets ** on the right end.
			if ((maskLength < 10) && (perPos == maskLength) && (astPos == -1))
			{
				Mask = Mask + "**";
				EditedMask = Mask;
				return true;
			}

			//--  Alright we have a valid formated beginning search mask.
			//--  Now we must parse it node by node.
			tempNode = "";
			dsn = "";

			//--  Let's do the parsing...

			while (maskLength > 0)
			{
				//--  Check for violations on the asteriks
				if (astPos != -1)
				{
					// Only the first asterisk of the remaining mask is checked, and only when it
					// lies in the current node or no period is left. Its two neighbours must not
					// be asterisks, so "AB**.C" fails.
					if ((astPos < perPos) || (perPos == -1))
					{
						//--  Check the characters on either side of the asterik.  If one is an asterik we have a problem
						int tempAstPos1 = orgAstPos - 1;
						int tempAstPos2 = orgAstPos + 1;
						if ((tempAstPos1 >= 0) && (Mask[tempAstPos1] == '*'))
						{
							_errorMessage = "Search mask error: Multiple asterisks not allowed.";
							EditedMask = "";
							return false;
						}
						else if ((tempAstPos2 < maskLength) && (Mask[tempAstPos2] == '*'))
						{
							_errorMessage = "Search mask error: Multiple asterisks not allowed.";
							EditedMask = "";
							return false;
						}

						// OneAsterisk is reset each time a node is consumed, so it only tracks
						// the current node.
						if (!OneAsterisk)
						{
							astPos = -1;
							OneAsterisk = true;
						}
						else
						{
							_errorMessage = "Search mask error: Multiple asterisks not allowed without or preceding period.";
							EditedMask = "";
							return false;
						}
					}
				}

				//--  Test for a node with more than eight characters
				if (perPos > 9)
				{
					_errorMessage = "Search mask error: Not more than 8 characters allowed in dsn nodes.";
					EditedMask = "";
					return false;
				}
				else if ((perPos != -1) && (perPos < maskLength))
				{
					// perPos counts the period, so the node and its period move to dsn together.
					// For "SYS1.PROC*", "SYS1." moves over and "PROC*" remains.
					tempNode = Mask.Substring(0, perPos);
					Mask = Mask.Substring(perPos, maskLength - perPos);

					dsn = dsn + tempNode;
					tempNode = "";
					OneAsterisk = false;
				}
				else
				{
					//--  Complete the last node with the trailing wildcards
					if (Mask[maskLength - 1] == '.')
					{
						dsn = dsn + Mask + "**";
						EditedMask = dsn;
						return true;
					}
					else if (Mask[maskLength - 1] == '*')
					{
						dsn = dsn + Mask + ".";
						dsn = dsn + "**";
						EditedMask = dsn;
						return true;
					}
					else
					{
						dsn = dsn + Mask + "*.";
						dsn = dsn + "**";
						EditedMask = dsn;
						return true;
					}
				}
				maskLength = Mask.Length;
				perPos = Mask.IndexOf('.');
				astPos = Mask.IndexOf('*');
				orgPerPos = perPos;
				orgAstPos = astPos;

				//--  Adjust counter to index
				if (perPos != -1)
				{
					perPos++;
				}

				if (astPos != -1)
				{
					astPos++;
				}
			}
			_errorMessage = "Search mask error: Mask parsing failed to produce valid mask.  Length = " + maskLength + " Per Pos = " + perPos + " Ast Pos = " + astPos;
			EditedMask = "";
			return false;
		}

		//----------------------------  fetchDsnList  --------------------------
		private bool fetchDsnList(int FuncType, string DsnMask, string DbAlias, string UserId, string Password)
		{
			bool returnValue = false;

			string userId = "";
			string utilType = "";
			string vcat = "";
			string db = "";
			string ps = "";
			string partNum = "0";
			string pre = "";
			string objType = "";
			string objStatus = "";

			_dsnList.Clear();

			//--  Build the current date/time
			DateTime temp = DateTime.Now;
			// The request timestamp comes from the local clock to the millisecond. Its text form
			// appears in both the INSERT and the table-function call, together with the same
			// quote-escaped userId.
			DB2TimeStamp CtlDate = new DB2TimeStamp(temp.Year, temp.Month, temp.Day,
													 temp.Hour, temp.Minute, temp.Second,
													 temp.Millisecond);

			//--  Copy variables from the classes private areas here.
			//--  Need to have defaults set if string in class library is empty.
			if (!string.IsNullOrEmpty(UserId))
			{
				// The quote-doubled user id goes into the SQL text; the connection string below
				// uses the UserId argument as given.
				userId = UserId.Trim().Replace("'", "''");
			}

			if (!string.IsNullOrEmpty(_utilType))
			{
				utilType = _utilType.Trim();
			}

			if (!string.IsNullOrEmpty(_vcatName))
			{
				vcat = _vcatName.Trim();
			}

			if (!string.IsNullOrEmpty(_dbName))
			{
				db = _dbName.Trim();
			}

			if (!string.IsNullOrEmpty(_pageSet))
			{
				ps = _pageSet.Trim();
			}

			if (!string.IsNullOrEmpty(_nodePrefix))
			{
				pre = _nodePrefix.Trim();
			}

			if (!string.IsNullOrEmpty(_partNum))
			{
				partNum = _partNum.Trim();
			}

			if (!string.IsNullOrEmpty(_objType))
			{
				objType = _objType.Trim();
			}

			if (!string.IsNullOrEmpty(_objStatus))
			{
				objStatus = _objStatus.Trim();
			}
			
			string con_string;

			con_string = "DATABASE=" + DbAlias + ";UID=" + UserId + ";PWD=" + Password;

			using (new Busy())
			{
				using (DB2Connection db2Conn = new DB2Connection(con_string))
				{
					try
					{
						db2Conn.Open();

						using (DB2Command cmd = db2Conn.CreateCommand())
						{
							// The insert and the read share one transaction, which is committed
							// only after every row has been read; on a DB2Exception the commit is
							// skipped here.
							cmd.Transaction = db2Conn.BeginTransaction();

							string sql = "INSERT INTO QUEST.QC_UTILOBJ (TIMEST, USERID, UTILTYPE, HLQ, DB, PS, I, PART, DSN, OBJTYPE, STATUS)" +
								"VALUES (TIMESTAMP('" + CtlDate.ToString() + "'), '" + userId + "', '" + utilType + "', '" + vcat + "', '" + db +
								"', '" + ps + "', '" + pre + "', " + partNum + ", '" + DsnMask.Replace("'", "''") + "', '" + objType + "', '" + objStatus + "')";

							cmd.CommandText = sql;

							cmd.ExecuteNonQuery();

							string query = "SELECT DSN, VOL, TOTEXT, TOTVOL, VOLNO, ERASE, TYPE, ALLOC, USED, FREE FROM TABLE " +
											"(QUEST.QC200DSVOLSTATS(TIMESTAMP('" + CtlDate.ToString() + "'), CHAR('" + userId + "'), " +
											"SMALLINT(" + FuncType + "))) AS DS FOR FETCH ONLY";

							cmd.CommandText = query;

							using (DB2DataReader reader = cmd.ExecuteReader())
							{

								while (reader.Read())
								{
									// Getter order and types follow the SELECT list: DSN and VOL
									// as strings, TOTEXT to VOLNO as 16-bit integers, ERASE and
									// TYPE as chars, ALLOC to FREE as 32-bit integers.
									DATASET_LIST_ENTRY le = new DATASET_LIST_ENTRY(reader.GetString(0), reader.GetString(1), reader.GetInt16(2), reader.GetInt16(3),
																	 reader.GetInt16(4), reader.GetChar(5), reader.GetChar(6), reader.GetInt32(7),
																		reader.GetInt32(8), reader.GetInt32(9));

									_dsnList.Add(le);
									returnValue = true;

								}
							}
							cmd.Transaction.Commit();
						}
					}
					catch (DB2Exception dbex)
					{
						// Errors are reported but not rethrown; rows already added stay in the
						// list and are still sorted below.
						NotificationManager.Exception(this, dbex);
					}
				}
			}
			// Sorting uses DATASET_LIST_ENTRY.CompareTo, which orders entries by a
			// culture-sensitive comparison of dsn.
			_dsnList.Sort();

			if (!returnValue)
				_errorMessage = "No dataset names found matching the dataset mask.";

			return returnValue;
		}

		/// <summary>
		/// One row from the table function, holding read-only fields; the internal constructor
		/// means only this assembly creates entries.
		/// </summary>
		public sealed class DATASET_LIST_ENTRY : IComparable
		{
			public readonly string dsn;
			public readonly string vol;
			public readonly short totExt;
			public readonly short totVol;
			public readonly short volNo;
			public readonly char erase;
			public readonly char type;
			public readonly int alloc;
			public readonly int used;
			public readonly int free;

			internal DATASET_LIST_ENTRY(string dsnIn, string volIn, short totExtIn, short totVolIn,
										short volNoIn, char eraseIn, char typeIn, int allocIn,
										int usedIn, int freeIn)
			{
				dsn = dsnIn;
				vol = volIn;
				totExt = totExtIn;
				totVol = totVolIn;
				volNo = volNoIn;
				erase = eraseIn;
				type = typeIn;
				alloc = allocIn;
				used = usedIn;
				free = freeIn;
			}

			public int CompareTo(object obj)
			{
				// The cast throws InvalidCastException if the list ever holds anything but entries
				// of this type.
				DATASET_LIST_ENTRY y = (DATASET_LIST_ENTRY)obj;
				return (dsn.CompareTo(y.dsn));
			}
		}
	}
}
