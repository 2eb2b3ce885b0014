using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Util;
using Quest.Toad;
using Quest.Toad.Toc;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.DB2.DBModel;
using Quest.Toad.DB2.Source;

namespace Quest.Toad.DB2.DB
{
	public sealed class DBUtil
	{
        static private Regex s_regexStandartName;
        static private Regex s_regexUserTypedStandardName;
        static private Regex s_regexFirstChar;

        /// <summary>
        /// Returns the string with double quotes if it is not of the standard format.
        /// </summary>
        /// <param name="sName">Name to quote if necessary.</param>
        /// <returns>Quoted name if sName is not a standard name otherwise it just returns sName.</returns>
        public static string DoubleQuoteIfNotStandard(string sName)
        {
            if (!IsStandardName(sName))
            {
                return DB2TrlParser.DoubleQuote(sName);
            }

            return sName;
        }

        /// <summary>
        /// Returns true if param is standard DB2 name.
        /// </summary>
        /// <param name="name">Name of DB2 object.</param>
        /// <returns>True if name is standard DB2 name otherwise false.</returns>
        public static bool IsStandardName(string name)
        {
            if (s_regexStandartName == null)
            {
                // Only uppercase identifiers starting with a letter count as standard. Anything
                // else, including lowercase, is quoted.
                s_regexStandartName = new Regex("^([A-Z][A-Z0-9_]*$)");
            }

            return s_regexStandartName.IsMatch(name);
        }

        public static bool IsUserTypedStandardName(string name)
        {
            if (s_regexUserTypedStandardName == null)
            {
                s_regexUserTypedStandardName = new Regex("^([A-Za-z][A-Za-z0-9_]*$)");
            }

            return s_regexUserTypedStandardName.IsMatch(name);
        }

        public static bool IsFirstCharValid(string dsnnode)
        {

            if (s_regexFirstChar == null)
            {
                s_regexFirstChar = new Regex("^([A-Za-z])");
            }

            return s_regexFirstChar.IsMatch(dsnnode);
        }

        public static string UnquoteObjectName(string name)
        {
            // The outer quotes are removed and each doubled quote "" inside becomes ". For
            // example, "a""b" gives a"b.
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length >= 2)
            {
                return name.Substring(1, name.Length - 2).Replace(@"""""", @"""");
            }
            else
            {
                return name;
            }
        }

		/// <summary>
		/// Substitutes the values in all columns of the specified columnt, as found in the DbConstant class. Used to describe
		/// the data obtained from the DB2 catalog into more readable format, e.g. Y -> Yes, N -> No.
		/// </summary>
		public static void DescribeTableGrantColumns(FastTable dt)
		{
			// Each value is compared after trimming. A blank privilege counts as No. Values other
			// than Y, N or G are left unchanged. Columns that do not exist are skipped.
			string[] columnArray = new string[] {"SELECT", "INSERT", "UPDATE", "DELETE", "ALTER", "CONTROL", "INDEX", "REFERENCE", "TRIGGER", "INDEX"};

			foreach (FastRow dr in dt.Rows)
			{
				foreach (string s in columnArray)
				{
					if (dr.Table.Columns.Contains(s))
					{
						switch (dr[s].ToString().Trim())
						{
							case "Y":
								dr[s] = DbConstant.GrantYes;
								break;

							case "N":
							case "":
								dr[s] = DbConstant.GrantNo;
								break;

							case "G":
								dr[s] = DbConstant.GrantYesGrantable;
								break;
						}
					}
				}

				if (dr.Table.Columns.Contains("TYPE"))
				{
					// Only the first character is tested, so the blank-padded ' ' code maps to
					// Authorization ID. An empty TYPE value throws IndexOutOfRangeException.
					switch (dr["TYPE"].ToString()[0])
					{
						case 'U':	// User
							dr["TYPE"] = "User";
							break;

						case ' ':	// Authorization ID
							dr["TYPE"] = "Authorization ID";
							break;

						case 'G':	// Group
							dr["TYPE"] = "Group";
							break;

						// Security Label ('L') is shown as Role, the same as 'R'.
						case 'L':	// Security Label
						case 'R':	// Role
							dr["TYPE"] = "Role";
							break;

						case 'P':
							// A 'P' row with a non-blank COLLID is a package; a blank one is a
							// plan. Without a COLLID column the code is left as 'P'.
							if (dr.Table.Columns.Contains("COLLID"))
							{
								if (dr["COLLID"].ToString().Trim().Length > 0)
								{
									dr["TYPE"] = "Package";
								}
								else
								{
									dr["TYPE"] = "Plan";
								}
							}
							break;
					}
				}
			}
		}

		public static void DescribePackageGrantColumns(FastTable dt)
		{
			string[] columnArray = new string[] { "BIND", "COPY", "EXECUTE" };

			foreach (FastRow dr in dt.Rows)
			{
				foreach (string s in columnArray)
				{
					if (dr.Table.Columns.Contains(s))
					{
						switch (dr[s].ToString().Trim())
						{
							case "Y":
								dr[s] = DbConstant.GrantYes;
								break;

							case "N":
							case "":
								dr[s] = DbConstant.GrantNo;
								break;

							case "G":
								dr[s] = DbConstant.GrantYesGrantable;
								break;
						}
					}
				}

				if (dr.Table.Columns.Contains("TYPE"))
				{
					switch (dr["TYPE"].ToString().Trim())
					{
						case "A": // Authorization ID
							dr["TYPE"] = "Authorization ID";
							break;

						case "P": // Plan
							dr["TYPE"] = "Plan";
							break;
					}
				}
			}
		}

		public static void DescribeSubroutineGrantColumns(FastTable dt)
		{		
				int rtnexecutecol = dt.Columns.IndexOf("EXECUTE"),					
				rtntypecol = dt.Columns.IndexOf("TYPE"),
				granteecol = dt.Columns.IndexOf("GRANTEE"),
				collidcol = dt.Columns.IndexOf("COLLID");

			foreach (FastRow dr in dt.Rows)
			{
				if (rtnexecutecol >= 0)
				{
					switch (dr[rtnexecutecol].ToString().Trim())
					{
						case "Y":
							dr[rtnexecutecol] = DbConstant.GrantYes;
							break;

						case "N":
						case "":
							dr[rtnexecutecol] = DbConstant.GrantNo;
							break;

						case "G":
							dr[rtnexecutecol] = DbConstant.GrantYesGrantable;
							break;
					}
				}

				if (rtntypecol >= 0)
				{
					switch (dr[rtntypecol].ToString().Trim())
					{
						case "": // Authorization ID
							dr[rtntypecol] = "Authorization ID";
							break;

						case "P": // Plan/Package
							// For packages, the grantee is shown qualified by collection as
							// COLLID.GRANTEE.
							if (collidcol >= 0 && dr[collidcol].ToString().Trim() != "")
							{
								dr[rtntypecol] = "Package";
								if (granteecol >= 0)
								{
									dr[granteecol] = dr[collidcol].ToString().Trim() + "." + dr[granteecol].ToString().Trim();
								}
							}
							else
							{
								dr[rtntypecol] = "Plan";
							}
							break;
					}
				}
			}
		}

		public static void ReplaceUGtoUserGroup(FastTable dt, string[] columnArray)
		{
			foreach (FastRow dr in dt.Rows)
			{
				int i;
				foreach (string s in columnArray)
				{
					i = dr.Table.Columns.IndexOf(s);
					if (i >= 0)
					{
						switch (dr[i].ToString().Trim())
						{
							case "U":	// User
								dr[i] = "User";
								break;

							case "G":	// Group
								dr[i] = "Group";
								break;

							case "R":	// Role
								dr[i] = "Role";
								break;
						}
					}
				}
			}
		}

		public static void ReplaceGrant(FastTable dt, params string[] columnArray)
		{
			foreach (FastRow dr in dt.Rows)
			{
				foreach (string s in columnArray)
				{
					if (dr.Table.Columns.Contains(s))
					{
						switch (dr[s].ToString().Trim())
						{
							case "Y":
								dr[s] = DbConstant.GrantYes;
								break;

							case "N":
							case "":
								dr[s] = DbConstant.GrantNo;
								break;

							case "G":
								dr[s] = DbConstant.GrantYesGrantable;
								break;
						}
					}
				}
			}
		}

        public static void HideColumns(GridView view, string columnName)
        {
            if (view.Columns.ColumnByName(columnName) != null)
            {
                // A VisibleIndex of -1 hides the column while keeping it in the view.
                view.Columns[columnName].VisibleIndex = -1;
            }
        }

		/// <summary>
		/// Replaces a column value with a new value.
		/// </summary>
		/// <remarks>
        /// The original version this was taken from didn't have the properties and used Len to get the length which in VB.NET
		/// returns the length minus the trailing spaces; leading spaces are preserved.
        /// </remarks>
        public static String ReplaceColumnValue(string originalValue, string[] originals, string[] substitutions)
		{
			for (int i = 0; i < originals.Length; i++)
			{
                // Only trailing spaces are ignored in the comparison. substitutions must be at
                // least as long as originals.
                if (originalValue.TrimEnd() == originals[i])
                {
                    return substitutions[i];
                }
			}

            return originalValue;
		}

		public static string GetParamsClause(FastTable table)
		{
		
			int i = 0;
			bool unnamed_parm = true;
			StringBuilder sb = new StringBuilder("(");
			// Returns an empty string, not "()", when PARMNAME or ROWTYPE is missing.
			if (!(table.Columns.Contains("PARMNAME") && table.Columns.Contains("ROWTYPE")))
			{
				return string.Empty;
			}
			while (i < table.Rows.Count)
			{
				FastRow row = table.Rows[i];
				StringBuilder sb0 = new StringBuilder();
				string rowType = row["ROWTYPE"].ToString().Trim();
				// When the table function has the 'RETRUNS TABLE LIKE table_name' syntax, if we write the 'TABLE', then we can not
				// display SELF which can be an input parameter of the generalized table function based on the Documentation.
				// So using the 'PARMNAME' to determine 'SELF' parameter
				if (row["PARMNAME"].ToString().Trim() != "SELF")
				{
					if (rowType == "P" || 
						rowType == "B" || 
						rowType == "O" || 
						string.Compare(rowType, "Input/Output", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
						string.Compare(rowType, "Input", true, System.Globalization.CultureInfo.InvariantCulture) == 0 ||
						string.Compare(rowType, "Output", true, System.Globalization.CultureInfo.InvariantCulture) == 0
						)
					{		//for function parameter list
						if (unnamed_parm)
						{
							sb.AppendFormat(" {0} ", row["PARMNAME"].ToString().Trim());
							unnamed_parm = false;
						}
						else
						{
							sb.AppendFormat(", {0} ", row["PARMNAME"].ToString().Trim()); //append parmname after (
						}
						if (row["TYPESCHEMA"].ToString().Trim() == "SYSIBM")
						{
							sb0.Append(row["TYPENAME"].ToString().Trim());
						}
						else
						{
							sb0.AppendFormat("{0}.{1}", DB2TrlParser.DoubleQuote(row["TYPESCHEMA"].ToString().Trim()), DB2TrlParser.DoubleQuote(row["TYPENAME"].ToString().Trim()));
						}

						switch (row["TYPENAME"].ToString().Trim())
						{
							case "DECIMAL":
							case "DEC":
							case "NUMERIC":
							case "NUM":
								if (!row.IsNull("LENGTH"))
								{
									sb0.AppendFormat("({0}", row["LENGTH"]);
									if (!row.IsNull("SCALE"))
									{
										sb0.AppendFormat(", {0}", row["SCALE"]);
									}
									sb0.Append(")");
								}
								break;

							case "CHARACTER":
							case "CHAR":
								if (!row.IsNull("LENGTH"))
								{
									// The trailing space in "(n) " stays in the output before the
									// next separator.
									sb0.AppendFormat("({0}) ", row["LENGTH"]);
								}
								break;

							case "VARCHAR":
							case "CHAR VARYING":
							case "CHARACTER VARYING":
								if (!row.IsNull("LENGTH"))
								{
									sb0.AppendFormat("({0}) ", row["LENGTH"]);
								}
								break;

							default:
								break;
						}
					}

					// The LOCATOR column must exist; it is read for every non-SELF row, including
					// non-parameter rows.
					if (string.Compare(row["LOCATOR"].ToString().Trim(), "YES", true, System.Globalization.CultureInfo.InvariantCulture) == 0 || 
						string.Compare(row["LOCATOR"].ToString().Trim(), "Y", true, System.Globalization.CultureInfo.InvariantCulture) == 0)
					{
						sb0.Append(" AS LOCATOR");
					}

					sb.Append((string)sb0.ToString());

				}
				i++;
			}
			sb.Append(")");
			return sb.ToString();
		}

		public static void AddParamsToDataTable(FastTable table, bool includeLength)
		{
			const string strcol1name = "PARAMS";

			// See if the PARAMS column has already been defined; don't create if exists
			if (table.Columns[strcol1name] != null)
			{
				return;
			}

			if (!table.Columns.Contains("SCHEMA"))
			{
				return;
			}

			if (!table.Columns.Contains("SPECIFICNAME"))
			{
				return;
			}

			if (!table.Columns.Contains("LENGTH"))
			{
				return;
			}

			if (!table.Columns.Contains("SCALE"))
			{
				return;
			}

			if (!table.Columns.Contains("TYPESCHEMA"))
			{
				return;
			}

			if (!table.Columns.Contains("ROWTYPE"))
			{
				return;
			}

			// Add params column if we get this far.
			FastColumn paramsColumn = new FastColumn(strcol1name, Type.GetType("System.String"));
			paramsColumn.Caption = "PARAMS";
			table.Columns.Add(paramsColumn);

			for (int i = 0; i < table.Rows.Count; i++)
			{
				FastRow row;
				FastRow cRow = table.Rows[i];

				// Select all the rows with a common schema and specific name which 
				// represent the same stored procedure.
				// This means we will build a new params column value for this row and the next
				// N rows where N = cntSchemaSpecificCombo.

				string proc_name = cRow["SCHEMA"].ToString().Trim() + "@" + cRow["SPECIFICNAME"].ToString().Trim();

				int x = i;
				bool first_parm_in_new_row = true;
				bool unnamed_parm = true;
				StringBuilder sb = new StringBuilder();

				// Rows for one routine, keyed by schema@specificname, must be consecutive. The
				// first row of the group is kept and gets the PARAMS text, and the rest are
				// removed. So after the call the table has one row per routine.
				while (x < table.Rows.Count && proc_name == (table.Rows[x]["SCHEMA"].ToString().Trim() + "@" + table.Rows[x]["SPECIFICNAME"].ToString().Trim()))
				{
					row = table.Rows[x];
					StringBuilder sb0 = new StringBuilder();

					string s_row_type = row["ROWTYPE"].ToString().Trim();

					if (row["ROWTYPE"] != System.DBNull.Value)
					{
						if (s_row_type == "P" || s_row_type == "B" || s_row_type == "O")
						{
							if (row["TYPESCHEMA"].ToString().Trim() == "SYSIBM")
							{
								if (sb0.Length > 0)
								{
									// sb0 is new on each pass, so this branch never runs here.
									sb0.Remove(0, sb0.Length - 1);
								}

								string typeName = row["TYPENAME"].ToString().Trim();
								sb0.Append(typeName);
								if (includeLength && row.Table.Columns.Contains("LENGTH"))
								{
									string strlength = row["LENGTH"].ToString().Trim();
									if (NeedsLength(typeName, strlength))
									{
										if (typeName == "TIMESTAMP")
										{
											// TIMESTAMP shows its scale, as in TIMESTAMP(6). 6 is
											// used only when no SCALE column exists.
											string strscale = row.Table.Columns.Contains("SCALE") ? row["SCALE"].ToString().Trim() : "6";
											sb0.Append("(" + strscale + ")");
										}
										else if (typeName.StartsWith("DECFLOAT"))
										{
											// A DECFLOAT catalog length of 8 bytes is shown as
											// 16-digit precision; any other length is shown as 34.
											sb0.Append("(" + (strlength == "8" ? "16" : "34") + ")");
										}
										else
										{
											sb0.Append("(" + strlength);
											if (typeName == "DECIMAL" && row.Table.Columns.Contains("SCALE"))
											{
												sb0.Append(", ");
												sb0.Append(row["SCALE"].ToString().Trim());
											}
											sb0.Append(")");
										}
									}
								}
							}
							else
							{
								sb0.AppendFormat("{0}.{1}", DB2TrlParser.DoubleQuote(row["TYPESCHEMA"].ToString().Trim()), DB2TrlParser.DoubleQuote(row["TYPENAME"].ToString().Trim()));
							}

							if (unnamed_parm)
							{
								sb.Append((string)sb0.ToString());
								unnamed_parm = false;
							}
							else
							{
								sb.AppendFormat(", {0}", sb0);
							}
						}
					}

					// The loop advances past only the first row of the group. Later rows are
					// removed in place, so x then points at the next row without being
					// incremented.
					if (first_parm_in_new_row)
					{
						first_parm_in_new_row = false;
						x++;
					}
					else
					{
						table.Rows.RemoveAt(x);
					}
				}

				cRow["PARAMS"] = sb.ToString();
				// AcceptChanges runs on each row of the table, so any pending row edits are
				// committed too, not only PARAMS.
				cRow.Table.AcceptChanges();

			}
		}

        public static void AddParamsToDataTable(FastTable table)
        {
            AddParamsToDataTable(table, true);
        }

        public static void AddZOSParamsToDataTable(FastTable table, bool bShortForm)
		{
			const string strcol1name = "PARAMS";

			int iSchemaIndex, iSpecificIndex, iRoutineTypeIndex, iRowTypeIndex, iBaseDataTypeIndex, iSourceDataTypeIndex,
				iDTSchemaIndex, iDTNameIndex, iDTLengthIndex, iDTScaleIndex, iDTSubTypeIndex, iDTLocatorIndex, iTableIndicatorIndex,
				iDTEncodingIndex, iDTTableColNoIndex;

			// See if the PARAMS column has already been defined; don't create if exists
			if ( (iSchemaIndex = table.Columns.IndexOf("PARAMS")) >= 0 )
			{
				return;
			}

			// Find the column indexes used by this proc.
			iSchemaIndex = table.Columns.IndexOf("SCHEMA");
			iSpecificIndex = table.Columns.IndexOf("SPECIFICNAME");
			iRoutineTypeIndex = table.Columns.IndexOf("ROUTINETYPE");
			iRowTypeIndex = table.Columns.IndexOf("ROWTYPE");
			iBaseDataTypeIndex = table.Columns.IndexOf("DATATYPEID");
			iSourceDataTypeIndex = table.Columns.IndexOf("SOURCETYPEID");
			iDTSchemaIndex = table.Columns.IndexOf("TYPESCHEMA");
			iDTNameIndex = table.Columns.IndexOf("TYPENAME");
			iDTLengthIndex = table.Columns.IndexOf("LENGTH");
			iDTScaleIndex = table.Columns.IndexOf("SCALE");
			iDTLocatorIndex = table.Columns.IndexOf("LOCATOR");
			iTableIndicatorIndex = table.Columns.IndexOf("TABLE");
			iDTSubTypeIndex = table.Columns.IndexOf("SUBTYPE");
			iDTEncodingIndex = table.Columns.IndexOf("ENCODING_SCHEME");
			iDTTableColNoIndex = table.Columns.IndexOf("TABLE_COLNO");
			if ((iSchemaIndex < 0) || (iSpecificIndex < 0) || (iRoutineTypeIndex < 0) || (iRowTypeIndex < 0) ||
				(iBaseDataTypeIndex < 0) || (iSourceDataTypeIndex < 0) ||
				(iDTSchemaIndex < 0) || (iDTNameIndex < 0) || (iDTLengthIndex < 0) || (iDTScaleIndex < 0) || (iDTLocatorIndex < 0) || (iTableIndicatorIndex < 0)
				|| (iDTSubTypeIndex < 0) || (iDTEncodingIndex < 0) || (iDTTableColNoIndex < 0))
			{
				return;
			}
			int iVersionIndex;
			iVersionIndex = table.Columns.IndexOf("VERSION");

			// Add params column if we get this far.
			FastColumn paramsColumn = new FastColumn(strcol1name, Type.GetType("System.String"));
			paramsColumn.Caption = "PARAMS";
			table.Columns.Add(paramsColumn);

			// We need to reassemble the data into single rows representing a procedure object.
			int i = 0;
			bool bNewParam = true;
			bool bCurrIsInput = false;
			bool bUseVersion = false;
			string sParmInfo;

			FastRow dRow, tRow;

			// First a quick check for procedures only or need an extra parameter to indicate input/output parameters
			if (table.Rows.Count > 0 && table.Rows[0][iRoutineTypeIndex].ToString().TrimEnd() == "P")
			{
				bCurrIsInput = true;
			}

			if (iVersionIndex >= 0)
			{
				bUseVersion = true;
			}

			while (i < table.Rows.Count)
			{
				dRow = table.Rows[i];

				string strCurrentRowRoutineInfo = BuildZOSUniqueName(dRow, bUseVersion, iSchemaIndex, iSpecificIndex, iVersionIndex);

				int j = i;
				int iTableColNo = 0;
				bool bFirstParam = true;
				bNewParam = true;
				bool bLocTableParam = false;
				StringBuilder sb0 = new StringBuilder();

				// Rows of one routine (schema@specificname, plus version when a VERSION column
				// exists) must be consecutive. The first row is kept with the built text, and the
				// others are removed.
				while ( (j < table.Rows.Count) && (strCurrentRowRoutineInfo == BuildZOSUniqueName(table.Rows[j], bUseVersion, iSchemaIndex, iSpecificIndex, iVersionIndex)) )
				{
					tRow = table.Rows[j];
					string rowType = tRow[iRowTypeIndex].ToString().Trim();
					sParmInfo = string.Empty;

					if (tRow[iRowTypeIndex] != System.DBNull.Value)
					{
						if (rowType == "P" || rowType == "B" || rowType == "O")
						{
							// Procedures need an extra prefix to indicate input/output parameters
							if (bCurrIsInput)
							{
								switch (rowType)
								{
									case "P":
										sParmInfo = "IN ";
										break;

									case "O":
										sParmInfo = "OUT ";
										break;

									case "B":
										sParmInfo = "INOUT ";
										break;
								}
							}

							// A table parameter spans several rows, one per column, numbered by
							// TABLE_COLNO from 1. Column 1 opens "TABLE LIKE (", and later columns
							// add ", ". The group is closed with ") AS LOCATOR" when the next
							// table starts, when a regular parameter comes, or at the end of the
							// routine.
							if (tRow[iTableIndicatorIndex].ToString().Trim() == "Y")
							{
								// The unboxing cast requires TABLE_COLNO to hold a boxed short.
								// Any other stored type throws InvalidCastException.
								int iColNo = (short)tRow[iDTTableColNoIndex];

								// An END indicator has been detected, so end the current one

								if (bLocTableParam && iColNo == 1)
								{
									sb0.Append(") AS LOCATOR");
								}

								bLocTableParam = true;
								iTableColNo = iColNo;
								if (iTableColNo == 1)
								{
									if (!bNewParam)
									{
										sb0.Append(", ");
									}
									else
									{
										bNewParam = false;
									}

									if (bCurrIsInput)
									{
										sb0.Append(sParmInfo);
									}

									sb0.Append("TABLE LIKE (");
								}
								else
								{
									sb0.Append(", ");
								}								
							}
							else
							{
								// Regular parameter
								if (bLocTableParam)
								{
									sb0.Append(") AS LOCATOR");
									bLocTableParam = false;
								}

								if (!bNewParam)
								{
									sb0.Append(", ");
								}
								else
								{
									bNewParam = false;
								}

								if (bCurrIsInput)
								{
									sb0.Append(sParmInfo);
								}
							}

							// Add the data type + extra info
							if (tRow[iDTSchemaIndex].ToString().Trim() == "SYSIBM")
							{
								sb0.Append(GetDB2ZOSBuiltInName(tRow[iDTNameIndex].ToString().Trim()));	// Just the type name
								// DATATYPEID must be a boxed int here, or the cast throws.
								sb0.Append(GenDB2ZOSAdditionalParmInfo
									(tRow, bShortForm, (int)tRow[iBaseDataTypeIndex], iDTLengthIndex, iDTScaleIndex, iDTSubTypeIndex, iDTLocatorIndex, iDTEncodingIndex));
							}
							else
							{
								sb0.AppendFormat("{0}.{1}", DB2TrlParser.DoubleQuote(tRow[iDTSchemaIndex].ToString().Trim()), 
									DB2TrlParser.DoubleQuote(tRow[iDTNameIndex].ToString().Trim()));
							}
						}
					}

					if (bFirstParam)
					{
						bFirstParam = false;
						j++;
					}
					else
					{
						table.Rows.RemoveAt(j);
					}
				}

				// Closes a table parameter that was the last parameter of the routine.
				if (bLocTableParam)
				{
					sb0.Append(") AS LOCATOR");
				}
				dRow[strcol1name] = sb0.ToString();
				dRow.Table.AcceptChanges();

				i++;
			}
		}

		public static void CountProcedureVersions(FastTable table)
		{
			const string strcol1name = "VERSION_COUNT";

			int iRowCountIndex, iSchemaIndex, iSpecificIndex, iOriginIndex;

			// Find the right column numbers
			if ( (iRowCountIndex = table.Columns.IndexOf(strcol1name)) < 0)
				return;

			if (
				(iSchemaIndex = table.Columns.IndexOf("SCHEMA")) < 0
				||
				(iSpecificIndex = table.Columns.IndexOf("SPECIFICNAME")) < 0
				||
				(iOriginIndex = table.Columns.IndexOf("ORIGIN")) < 0
				)
				return;
		
			// Assumes that the table is sorted by Schema, then Routine Name, then Version
			for (int i = 0; i < table.Rows.Count;)
			{	
				FastRow cRow = table.Rows[i];

				// Only rows whose ORIGIN starts with "N" can have several versions. Other rows
				// count as 1.
				if (!cRow[iOriginIndex].ToString().StartsWith("N"))
				{
					cRow[iRowCountIndex] = 1;
					i++;
				}
				else
				{
					// Count the total versions and stamp the value into the new column
					string sCurrentName = BuildZOSUniqueName(cRow, false, iSchemaIndex, iSpecificIndex, -1);
					int j = i + 1;
					// Counts the consecutive rows with the same schema@specificname, ignoring
					// version. The table must be sorted so all versions are next to each other.
					// For example, three version rows give 3 on each of them.
					for(; j < table.Rows.Count && sCurrentName==BuildZOSUniqueName(table.Rows[j], false, iSchemaIndex, iSpecificIndex, -1); j++);
					int iVersionCount = j - i;
					for (; i < j; i++)
					{
						table.Rows[i][iRowCountIndex] = iVersionCount;
					}
					
				}
			}
		}

		private static string BuildZOSUniqueName(FastRow row, bool useVersion, int schemaIndex, int specificIndex, int versionIndex)
		{
			string sName = row[schemaIndex].ToString().TrimEnd() +
				"@" + row[specificIndex].ToString().TrimEnd();

			// When useVersion is set, versionIndex must be a valid column. An empty version leaves
			// the key as schema@specificname.
			if (useVersion && !string.IsNullOrEmpty(row[versionIndex].ToString()))
			{
				sName += "." + row[versionIndex].ToString().TrimEnd();
			}

			return sName;		
		}
		// Takes a table arranged such that the grants are in column order. It assumes that all records are sorted by grantee/type/collid
		// CondenseGrants will get all the grant information from one row into another so they can be resorted by grantor, subjecting grantees to a join.
		public static void CondenseGrants(FastTable table, bool byGrantor) // Can also use this for tables but need to specify the column names and set a flag
		{
			int coffGrantee;
			if ((coffGrantee = table.Columns.IndexOf("GRANTEE")) < 0)	// Column containing the grantee
				return;	// No result columns to process so just leave
			FastRow tRow, dRow;
			bool ByGrantor = byGrantor;
			int coffType = table.Columns.IndexOf("TYPE"),	// Column containing the grantee type
				coffCollid = table.Columns.IndexOf("COLLID"),	// Column containing the grantee collid (i.e. plan type)
				coffGrantor = table.Columns.IndexOf("GRANTOR");	// Column containing the grantor (not always there)

			if (ByGrantor && coffGrantor < 0)
			{
				ByGrantor = false;
			}

			string cGrantee = string.Empty, cCollid = string.Empty, cGrantor = string.Empty, cType = string.Empty;
			// One slot per GrantColNames entry; a slot stays -1 when neither that name nor its
			// alternate exists, and the merge loop skips it.
			int[] grantIndices = new int[GrantColNames.Length];
			for (int i = 0; i < GrantColNames.Length; i++)
			{
				if ((grantIndices[i] = table.Columns.IndexOf(GrantColNames[i])) < 0)
				{	// First choice name not found so check against alternate name
					if (i < GrantDTNames.Length)
						grantIndices[i] = table.Columns.IndexOf(GrantDTNames[i]);
				}
			}

			for (int i = 0; i < table.Rows.Count; i ++)	// Run through the returned rows
			{
				tRow = table.Rows[i];
				cGrantee = tRow[coffGrantee].ToString().TrimEnd();
				if (ByGrantor)
					cGrantor = tRow[coffGrantor].ToString().TrimEnd();
				if (coffCollid >= 0)
				{
					cCollid = tRow[coffCollid].ToString().TrimEnd();
				}
				if (coffType >= 0)
				{
					cType = tRow[coffType].ToString().Trim();
				}
				// Rows must arrive sorted so duplicates sit next to each other. Only consecutive
				// rows with the same grantee, collid, type and optional grantor are merged into
				// row i.
				for (int j = i+1; j < table.Rows.Count &&
						(coffCollid < 0 || cCollid == table.Rows[j][coffCollid].ToString().TrimEnd()) &&
						cGrantee == table.Rows[j][coffGrantee].ToString().TrimEnd() &&
						(!ByGrantor || cGrantor == table.Rows[j][coffGrantor].ToString().TrimEnd()) &&
						(coffType < 0 || cType == table.Rows[j][coffType].ToString().TrimEnd())
						; j++)
				{	// Run through subsequent rows while the grantee, collid and grantor data is the same
					// Its theoritically possible to have multiple types with the same name, e.g. a package with the same name as a plan
					dRow = table.Rows[j];
					foreach (int coffIndex in grantIndices)
					{
						// A privilege already "G" on the kept row is never weakened. Otherwise "G"
						// on a duplicate upgrades it and "Y" sets it, so the kept row holds the
						// strongest value of the group. For example, Y on one row and G on the
						// next gives G.
						if (coffIndex >= 0 && tRow[coffIndex].ToString().TrimEnd() != "G")
						{	// Non-null column, not a Grant capable privilege already, e.g. grant independent of columns (i.e. table and not column)
							if (dRow[coffIndex].ToString().TrimEnd() == "G")
								tRow[coffIndex] = "G";
							else if (dRow[coffIndex].ToString().TrimEnd() == "Y")
								tRow[coffIndex] = "Y";
						}
					}
					// The duplicate is removed once its flags are folded into row i. j is stepped
					// back so the row that moves into slot j is checked next.
					table.Rows.RemoveAt(j);
					j--;	// Remove only works till end so need to back one before incrementing for-loop.
				}
			}

		}
		// Takes a table and ensures that if the same name and grantee exist more than once then the grants are consolidated
		// CondenseGrants will get all the grant information from one row into another
		// overloaded with constraints on grantor and object name
		public static void CondenseGrants(FastTable table, bool byGrantor, bool byObject, string colName="NAME") // Can also use this for tables but need to specify the column names and set a flag
		{
			Connection currentConn = Global.CurrentConnection;
			int coffGrantee;
			if ((coffGrantee = table.Columns.IndexOf("GRANTEE")) < 0)	// Column containing the grantee
				return;	// No result columns to process so just leave
			FastRow tRow, dRow;
			bool ByGrantor = byGrantor;
			int coffSchema = -1;
			// The schema column is picked by connection type. On DB2ZOS the first of CREATOR,
			// SCHEMA, COLLID and QUALIFIER that exists is used; if none exists, schema is not
			// compared.
			if (currentConn.Type == "DB2")
			{
				coffSchema = table.Columns.IndexOf("SCHEMA");	// Column containing the table schema (if grant is on table)
			}
			else if (currentConn.Type == "DB2ZOS" )
			{
				if ((coffSchema = table.Columns.IndexOf("CREATOR"))< 0 &&    // Column containing the table schema (if grant is on table)
					(coffSchema = table.Columns.IndexOf("SCHEMA")) < 0 &&    // Column containing the table schema (if executing against a schema)
					(coffSchema = table.Columns.IndexOf("COLLID")) < 0 &&    // Column containing the table schema (if grant is on PACKAGEAUTH)
					(coffSchema = table.Columns.IndexOf("QUALIFIER")) < 0)  // Column containing the table schema (if executing against a db object or containment object)
					coffSchema = -1;         

			}

			int coffName = table.Columns.IndexOf(colName);	// Column containing the name of the object on which the grant applies
			int coffGrantor = table.Columns.IndexOf("GRANTOR");	// Column containing the grantor (not always there)


			if (ByGrantor && coffGrantor < 0)
			{
				ByGrantor = false;
			}

			string cGrantee = string.Empty, cName = string.Empty, cSchema = string.Empty, cGrantor = string.Empty;
			int[] grantIndices = new int[GrantColNames.Length];
			for (int i = 0; i < GrantColNames.Length; i++)
			{
				if ((grantIndices[i] = table.Columns.IndexOf(GrantColNames[i])) < 0)
				{	// First choice name not found so check against alternate name
					if (i < GrantDTNames.Length)
						grantIndices[i] = table.Columns.IndexOf(GrantDTNames[i]);
				}
			}

			for (int i = 0; i < table.Rows.Count; i ++)	// Run through the returned rows
			{
				tRow = table.Rows[i];
				cGrantee = tRow[coffGrantee].ToString().TrimEnd();
				if (ByGrantor)
					cGrantor = tRow[coffGrantor].ToString().TrimEnd();
				// The object name and schema are read only when byObject is set. Without it, rows
				// for different objects with the same grantee and grantor are merged too.
				if (byObject)
				{
				if (coffSchema >= 0)
				{
					cSchema = tRow[coffSchema].ToString().TrimEnd();
				}
				if (coffName >= 0)
				{
					cName = tRow[coffName].ToString().TrimEnd();
				}
				}

				// Same adjacency rule as the other overload: the table must be sorted so rows to
				// be merged are next to each other.
				for (int j = i+1; j < table.Rows.Count &&
						cGrantee == table.Rows[j][coffGrantee].ToString().TrimEnd() &&
						(!ByGrantor || cGrantor == table.Rows[j][coffGrantor].ToString().TrimEnd()) &&
					(!byObject || ( (coffName < 0 || cName == table.Rows[j][coffName].ToString().TrimEnd()) &&
									(coffSchema < 0 || cSchema == table.Rows[j][coffSchema].ToString().TrimEnd())
									)
					)
						; j++)
				{	// Run through subsequent rows while the grantee, collid and grantor data is the same
					// Its theoritically possible to have multiple types with the same name, e.g. a package with the same name as a plan
					dRow = table.Rows[j];
					foreach (int coffIndex in grantIndices)
					{
						if (coffIndex >= 0 && tRow[coffIndex].ToString().TrimEnd() != "G")
						{	// Non-null column, not a Grant capable privilege already, e.g. grant independent of columns (i.e. table and not column)
							if (dRow[coffIndex].ToString().TrimEnd() == "G")
								tRow[coffIndex] = "G";
							else if (dRow[coffIndex].ToString().TrimEnd() == "Y")
								tRow[coffIndex] = "Y";
						}
					}
					table.Rows.RemoveAt(j);
					j--;	// Remove only works till end so need to back one before incrementing for-loop.
				}
			}

		}

        public static void DeleteColumn(FastColumnCollection columns, string columnName)
        {
            if (columns.Contains(columnName))
            {
                columns.Remove(columnName);
            }
        }

		public static void ReplaceRowValue(FastRow row, string colName, string[] originals, string[] substitutions)
		{
            if (row.Table.Columns.Contains(colName))
            {
                row[colName] = ReplaceColumnValue(row[colName].ToString().TrimEnd(), originals, substitutions);
            }
		}

		// Validates that a given value is within the range supported by a particular data type.
		public static bool IsValidValueForBuiltinType(string val, string builtInTypeName)
		{
			if (null == val || val.Length == 0)
				return false;
			try
			{
				// Non-numeric or overflowing text throws, and the catch returns false. A type not
				// in the switch accepts any integer.
				var checkVal = Convert.ToInt64(val);

				bool invalid = false;
				switch (builtInTypeName)
				{
					case "CHARACTER":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.CHAR_MAX);
						break;
					case "VARCHAR":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.VARCHAR_MAX);
						break;
					case "CLOB":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.CLOB_MAX);
						break;
					case "BLOB":
						// BLOB is checked against CLOB_MAX; both limits hold the same value.
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.CLOB_MAX);
						break;
					case "DBCLOB":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.DBCLOB_MAX);
						break;
					case "GRAPHIC":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.GRAPHIC_MAX);
						break;
					case "VARGRAPHIC":
						// VARGRAPHIC is checked against VARCHAR_MAX, not VARGRAPHIC_MAX.
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.VARCHAR_MAX);
						break;
					case "DECIMAL":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.DECIMAL_MAX);
						break;
					case "DECFLOAT":
						invalid = checkVal < Convert.ToInt64(BuiltInTypeContstraints.MIN) || checkVal > Convert.ToInt64(BuiltInTypeContstraints.DECFLOAT_MAX);
						break;
				}
				return !invalid;
			}
			catch
			{
				return false;	// Not a valid number
			}
		}
		// Check built-in data type constraints
		public static long GetMaxLengthForBuiltInType(string builtInTypeName)
		{
			// Returns 0 for type names not handled below.
			long maxLength = 0;

			switch (builtInTypeName)
			{
				case "CHARACTER":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.CHAR_MAX);
					break;
				case "VARCHAR":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.VARCHAR_MAX);
					break;
				case "CLOB":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.CLOB_MAX);
					break;
				case "BLOB":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.CLOB_MAX);
					break;
				case "DBCLOB":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.DBCLOB_MAX);
					break;
				case "GRAPHIC":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.GRAPHIC_MAX);
					break;
				case "VARGRAPHIC":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.VARCHAR_MAX);
					break;
				case "DECIMAL":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.DECIMAL_MAX);
					break;
				case "DECFLOAT":
					maxLength = Convert.ToInt64(BuiltInTypeContstraints.DECFLOAT_MAX);
					break;
			}
			return maxLength;
		}

		/// <summary>
		/// The long base type is needed because the LOB limits of 2147483648 exceed int range.
		/// </summary>
		public enum BuiltInTypeContstraints : long
		{
			MIN = 1,
			CHAR_MAX = 254,
			VARCHAR_MAX = 32672,
			CLOB_MAX = 2147483648,
			BLOB_MAX = 2147483648,
			DBCLOB_MAX = 1073741824,
			GRAPHIC_MAX = 127,
			VARGRAPHIC_MAX = 16350,
			DECIMAL_MAX = 31,
			DECFLOAT_MAX = 34,
		}

		// Check if a schema is empty
		// For ZOSTables, this method is no longer suitable due to the support for implied/default schema and implied containment object.
		//		If someone requires this method for ZOS in the future, please enhance it further.
		public static bool SchemaIsEmpty(string schemaName)
		{
			FastTable ft = new FastTable();
			string omColQuery;
			ToadDataAdapter adapter;

			Connection currentConn = Global.CurrentConnection;

			if (currentConn.Type == "DB2ZOS")
			{
				// On DB2ZOS a null or empty name counts as empty, and any named schema counts as
				// not empty; the catalog is not queried.
				if (string.IsNullOrEmpty(schemaName))	// Null schemaName means default schema or implicit schema; they can't be empty
				{
					return true;
				}
				return false;
			}
			// DB2 LUW version
			omColQuery = @"with param(schema) as (values cast( ? as varchar(128))),
                        Obj (schema,name) as (
                        select TABSCHEMA,TABNAME from SYSCAT.TABLES,param where TABSCHEMA=param.schema
                        union all
                        select TRIGSCHEMA,TRIGNAME from SYSCAT.TRIGGERS,param where TRIGSCHEMA=param.schema
                        union all
                        select SEQSCHEMA,SEQNAME from SYSCAT.SEQUENCES,param where SEQSCHEMA=param.schema
                        union all
                        select ROUTINESCHEMA,ROUTINENAME from SYSCAT.ROUTINES,param where ROUTINESCHEMA=param.schema
                        union all
                        select TYPESCHEMA,TYPENAME from SYSCAT.DATATYPES,param      where TYPESCHEMA=param.schema
                        union all
                        select INDSCHEMA,INDNAME from SYSCAT.INDEXES,param where INDSCHEMA=param.schema
                        union all
                        select IESCHEMA,IENAME from SYSCAT.INDEXEXTENSIONS,param where IESCHEMA=param.schema
                        union all
                        select PKGSCHEMA,PKGNAME from SYSCAT.PACKAGES,param where PKGSCHEMA=param.schema)
                        select count(*) as CNT_OBJECTS from Obj for fetch only with ur";


			object[] parm = new object[] { schemaName };

			adapter = currentConn.Adapter(omColQuery, parm);
			adapter.Fill(ft);
			// No result row is treated as an empty schema.
			if (ft.Rows.Count == 0)
			{
				return true;
			}

			FastRow row = ft.Rows[0];

			return (row["CNT_OBJECTS"].ToString().TrimEnd() == "0");
		}

		// Some data types are fixed length and so don't have length definitions in the DB2 catalog. This function
		// is specifically for coange to create/alter table in the Explain Table form.
		private static readonly string[] LUWFixedLengthTypes = {"BIGINT", "BOOLEAN", "DATALINK", "DOUBLE", "INTEGER", "REAL", "REFERENCE", "SMALLINT", "TIME", "DATE", "LONG VARCHAR"};
		public static bool NeedsLength(string typeName, string parmLength)
		{		// For now, only DB2 LUW.
			// A TIMESTAMP catalog length of 0 or 10 is written without a length. Other TIMESTAMP
			// lengths need one.
			if (typeName == "TIMESTAMP" && (parmLength == "0" || parmLength == "10"))
			{
				return false;		// timestamp(0) or 10 are fixed lengths (until 9.7?)
			}
			foreach (string sType in LUWFixedLengthTypes)
			{
				if (sType.Equals(typeName))
				{
					return false;	// Don't print length as part of the data type specification
				}
			}
			// Any type not listed, including user types, is taken to need a length.
			return true;			// *** Best to add any new built-in and UDT types ***
		}

		// Alternative on determining whether a data type needs a length or is fixed length.
		public static bool IsFixedLength(string typeName, IConnection connection)
		{
			if (typeName == "TIMESTAMP")
			{
				// TIMESTAMP counts as fixed length only on servers before 9.7. From 9.7 on it
				// takes a precision.
				if (connection.Version.Major > 9 || (connection.Version.Major == 9 && connection.Version.Minor >= 7))
				{
					return false;
				}
				return true;
			}
			foreach (string sType in LUWFixedLengthTypes)
			{
				if (sType.Equals(typeName))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
        /// Show error message on alter/drop object that doesn't exist anymore.
        /// </summary>
		public static void ShowDoesNotExistException(object sender, bool b_force)
		{
			ConfirmationForm.Show(Confirmations.IS_NOT_EXIST, ConfirmationButtons.OK, Global.ApplicationTitle, DB2Captions.DoesNotExist);
		}

		// A function to generate and stamp the return type(s) of ZOS user-written functions. This is being called from the characteristics tab of both 
		// DroppableDBObject and ExplainObject. The field required is the ReturnDataType.
		// The first and second parameters are the data table and the index to the column containing the complete return type name. The remaining parameters are in relation to
		// the return type (the others come as separate columns in an interface execution and are provided for this routine as column indexes). As the return type occupies a 
		// single parameter only (no length constraint nor scale) most are not required.
		public static void GenDB2ZOSReturnType(FastTable table, int iIndex)
		{
			int iSchemaIndex = table.Columns.IndexOf("TYPESCHEMA"), iNameIndex = table.Columns.IndexOf("TYPENAME"),
				iBaseDataTypeIndex = table.Columns.IndexOf("DATATYPEID"), iSourceDataTypeIndex = table.Columns.IndexOf("SOURCETYPEID"),
				iLengthIndex = table.Columns.IndexOf("LENGTH"), iScaleIndex = table.Columns.IndexOf("SCALE"), 
				iSubtypeIndex = table.Columns.IndexOf("SUBTYPE"), iLocatorIndex = table.Columns.IndexOf("LOCATOR"),
				iEncodingSchemeIndex = table.Columns.IndexOf("ENCODING_SCHEME");
			string sDT;
			// For each row...
			foreach (FastRow dr in table.Rows)
			{
				sDT = DB2Captions.Unknown;
				object typeNameObj = dr[iNameIndex];
				// TABLE return types and null type names keep the DB2Captions.Unknown text
				// unchanged. The row is left as it was.
				if (dr[iIndex].ToString().TrimEnd() != "TABLE" &&		// If a table object, then the return type doesn't apply to the column
					iSchemaIndex >= 0 && iNameIndex >= 0 &&	// Can only provide something if these are present
					!(typeNameObj is DBNull))				// Be sure it isn't a null column
				{
					if (dr[iSchemaIndex].ToString().TrimEnd() == "SYSIBM")
					{
						sDT = GetDB2ZOSBuiltInName(dr[iNameIndex].ToString().TrimEnd());	// Full name
						if (iBaseDataTypeIndex >= 0)
						{
							sDT = sDT + GenDB2ZOSAdditionalParmInfo(dr, false, (int)dr[iBaseDataTypeIndex],
								iLengthIndex, iScaleIndex, iSubtypeIndex, iLocatorIndex, iEncodingSchemeIndex);
						}
					}
					else
					{
						sDT = dr[iSchemaIndex].ToString().TrimEnd() + "." + dr[iNameIndex].ToString().TrimEnd();
						// iLocatorIndex is not checked for -1 on this path.
						if (dr[iLocatorIndex].ToString().TrimEnd() == "Y")
						{
							sDT = sDT.Insert(sDT.Length, " AS " + "LOCATOR");
						}
					}
					dr[iIndex] = sDT;
				}
			}
		}

		// A function to generate and stamp the parameter information for a ZOS built-in data type. The first parameter is the return value or function parameter data row.
		// The second parameter is a flag indicating whether a short return type specification is to be returned. The third parameter is the integer value of the underlying
		// DB2 data type containing base DT and NULLABLE properties. The remaining parameters
		// are indexes to the length, scale, subtype, locator and encoding scheme columns (as, unlike in an interface execution -- for both the return and function params -- but like
		// from a sysxxx catalog table, the information is provided in separate columns, and locator is a Y/N flag).
		public static string GenDB2ZOSAdditionalParmInfo(FastRow row, bool bShortForm, int iBaseDataType,
			int iDTLengthIndex, int iDTScaleIndex, int iDTSubTypeIndex, int iDTLocatorIndex, int iDTEncodingIndex)
		{
			bool bSubType = false, bEncodingScheme = false, bLocator = false;
			string sDT = "";
			// Returns an empty string unless all five column indexes are present, so callers get
			// just the bare type name.
			if (iDTLengthIndex < 0 || iDTScaleIndex < 0 || iDTSubTypeIndex < 0 || iDTLocatorIndex < 0 || iDTEncodingIndex < 0)
				return sDT;

			switch(iBaseDataType)
			{
				case 404:	// Those with lengths and locator
				case 405:
					// The closing parenthesis is appended after Insert, so the result is "(len)".
					// sDT is empty at this point.
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					if (row[iDTLocatorIndex].ToString().TrimEnd() == "Y")
						bLocator = true;
					break;
				case 408:	// Now those with all properties
				case 409:
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					if (row[iDTSubTypeIndex].ToString().TrimEnd() != "")
						bSubType = true;
					if (row[iDTEncodingIndex].ToString().TrimEnd() != "")
						bEncodingScheme = true;
					if (row[iDTLocatorIndex].ToString().TrimEnd() == "Y")
						bLocator = true;
					break;
				case 412:	// Now those without subtype 
				case 413:
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					if (row[iDTEncodingIndex].ToString().TrimEnd() != "")
						bEncodingScheme = true;
					if (row[iDTLocatorIndex].ToString().TrimEnd() == "Y")
						bLocator = true;
					break;
				case 448:	// Now those without locator and with lengths
				case 449:
				case 456:
				case 457:
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					if (row[iDTSubTypeIndex].ToString().TrimEnd() != "")
						bSubType = true;
					if (row[iDTEncodingIndex].ToString().TrimEnd() != "")
						bEncodingScheme = true;
					break;
				case 452:	// Variable lenght char
				case 453:
					// A stored length of 1 means the system maximum, so no length is written. The
					// cast needs an int value in the column.
					if ((int)row[iDTLengthIndex] > 1)	// A Length = 1 means a system max for length.
						sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					if (row[iDTSubTypeIndex].ToString().TrimEnd() != "")
						bSubType = true;
					if (row[iDTEncodingIndex].ToString().TrimEnd() != "")
						bEncodingScheme = true;
					break;
				case 464:
				case 465:
				case 468:
				case 469:
				case 472:
				case 473:	//no subtype
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					if (row[iDTEncodingIndex].ToString().TrimEnd() != "")
						bEncodingScheme = true;
					break;
				case 484:	// decimals and numerics
				case 485:
				case 504:
				case 505:
					// Decimal and numeric codes get both precision and scale, as in (10,2).
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + "," + row[iDTScaleIndex] + ")";
					break;
				case 908:	// Those with lengths only
				case 909:
				case 912:
				case 913:
					sDT = sDT.Insert(sDT.Length, "(" + row[iDTLengthIndex]) + ")";
					break;
				case 996:	 // DECFLOAT
				case 997:
					// A DECFLOAT length of 8 bytes means precision 16; any other length means 34.
					if (row[iDTLengthIndex].ToString().Trim() == "8")
						sDT = sDT.Insert(sDT.Length, "(16)");
					else
						sDT = sDT.Insert(sDT.Length, "(34)");
					break;
			}
			// Stamp what's left of the additional irrelevant stuff
			if (bSubType && !bShortForm)
			{
				switch (row[iDTSubTypeIndex].ToString().TrimEnd())
				{
					case "B":
						sDT = sDT.Insert(sDT.Length, " FOR BIT DATA");
						break;
					case "S":
						sDT = sDT.Insert(sDT.Length, " FOR SBCS DATA");
						break;
					case "M":
						sDT = sDT.Insert(sDT.Length, " FOR MIXED DATA");
						break;
				}
			}
			if (bEncodingScheme && !bShortForm)
			{
				switch (row[iDTEncodingIndex].ToString().TrimEnd())
				{
					case "A":
	    				sDT = sDT.Insert(sDT.Length, " CCSID ASCII");
	        			break;
					case "E":
    					sDT = sDT.Insert(sDT.Length, " CCSID EBCDIC");
	        			break;
					case "U":
    					sDT = sDT.Insert(sDT.Length, " CCSID UNICODE");
	        			break;
				}
			}
			if (bLocator)
				sDT = sDT.Insert(sDT.Length, " AS " + "LOCATOR");
			return sDT;
		}

		// Now a couple of functions for converting between:
		// integer codetypes/lengths and char codetypes (for the built-in data types returned by a ZOS user-written function)
		// full data type names and the char codes used to describe data types internally in DB2.

		// First, the code and length conversions (much simpler than the other way round)
		public static string GetDB2ZOSBuiltInDT(int iDTNumber, int iDTLength)
		{
			// An unmatched code or a code of zero or below gives the UNKNOWN text.
			string sType = String.Copy(strUnknown);
			if (iDTNumber > 0)
			{
				// Rounds the code down to its even member, since each built-in type owns an
				// even/odd pair; 449 and 448 both give 448. The type tables list only the even
				// code.
				int iDTFixed = iDTNumber/2;
				iDTFixed = iDTFixed * 2;
				for (int i = 0; i < ZOSBuiltInDTInt.Length; i++)
				{
					if (iDTFixed == ZOSBuiltInDTInt[i])
					{
						sType = String.Copy(ZOSBuiltInDTChar[i]);
						// With only a couple of exceptions (REAL, SMALLINT, INTEGER), the
						// the pairs of codes map to a single type.
						if (sType == "DOUBLE" && iDTLength == 4)
						{
							sType = String.Copy(strReal);
							break;
						}
						// A NUMERIC-family code with length 4 is shown as INTEGER.
						if (sType == "NUMERIC" && iDTLength == 4)
						{
							sType = String.Copy(strInteger);
							break;
						}
						// An INTEGER-family code with length 2 is shown as SMALLINT.
						if (sType == "INTEGER" && iDTLength == 2)
						{
							sType = String.Copy(strSmallInt);
							break;
						}
						break;
					}
				}
			}
			return sType;
		}

		// Next, a couple of functions to convert between the full internal DB2 names and the codes used by the persistent DB2 metadata - for both names and codes
		// used by 'Floats' (Float subtypes). Remember to catch 'FLOAT', where (internal) data type name is DOUBLE, to DB (a, b) when a > 24 and so is DOUBLE

		public static string GetDB2ZOSBuiltInCat(string strDTName)
		{
			string sType = strDTName;
			if (strDTName != "")
			{
				for (int i = 0; i < ZOSBuiltInDTChar.Length; i++)
				{
					if (strDTName == ZOSBuiltInDTChar[i])
					{
						sType = String.Copy(ZOSBuiltInDTCat[i]);
						break;
					}
				}
			}
			return sType;
		}
		public static string GetDB2ZOSBuiltInName(string strDTCat)
		{
			string sType = strDTCat;
			if (strDTCat != "")
			{
				for (int i = 0; i < ZOSBuiltInDTCat.Length; i++)
				{
					if (strDTCat == ZOSBuiltInDTCat[i])
					{
						sType = String.Copy(ZOSBuiltInDTChar[i]);
						break;
					}
				}
			}
			return sType;
		}

		public static string RemoveTagLines(string text)
		{
			// Only "Formatted on" comment lines that end in a bare \n are removed. With \r\n
			// endings the pattern does not match the tag lines.
			Regex tagLinesRegex = new Regex(@"\/\* Formatted on .*? \*\/\n");
			var matches = tagLinesRegex.Matches(text);
			if (matches.Count == 0) return text;

			var builder = new StringBuilder();
			int toPos = 0;
			foreach (Match match in matches)
			{
				// Copies the text between matches so that only the tag lines are dropped.
				builder.Append( text.Substring(toPos, match.Index - toPos));
				toPos = match.Index + match.Length;
			}
			builder.Append( text.Substring(toPos));

			return builder.ToString();
		}

		/// <summary>
		/// ZOSBuiltInDTChar, ZOSBuiltInDTCat and ZOSBuiltInDTInt are parallel arrays, so entry i in
		/// one matches entry i in the others. Insert or remove entries in all three at the same
		/// position, or the lookups return the wrong type.
		/// </summary>
		private static readonly string[] ZOSBuiltInDTChar = {"DATE", "TIME", "TIMESTAMP", "BLOB", "CLOB", "DBCLOB", "VARCHAR", "CHARACTER", "LONG VARCHAR", "VARGRAPHIC", "GRAPHIC", "LONG VARGRAPHIC", "DOUBLE", "DECIMAL", "BIGINT", "NUMERIC", "INTEGER", "SMALLINT", "BLOB FILE", "CLOB FILE", "DBCLOB FILE", "ROWID", "VARBINARY", "BINARY", "BLOB LOCATOR", "CLOB LOCATOR", "DBCLOB LOCATOR", "XML", "DECFLOAT"};
		private static readonly string[] ZOSBuiltInDTCat = {"DATE", "TIME", "TIMESTMP", "BLOB", "CLOB", "DBCLOB", "VARCHAR", "CHAR", "LONGVAR", "VARG", "GRAPHIC", "LONGVARG", "FLOAT", "DECIMAL", "BIGINT", "NUMERIC", "INTEGER", "SMALLINT", "BLOB FILE", "CLOB FILE", "DBCLOB FILE", "ROWID", "VARBIN", "BINARY", "BLOB LOCATOR", "CLOB LOCATOR", "DBCLOB LOCATOR", "XML", "DECFLOAT"};
		private static readonly int[] ZOSBuiltInDTInt = {384, 388, 392, 404, 408, 412, 448, 452, 456, 464, 468, 472, 480, 484, 492, 496, 500, 504, 804, 808, 812, 904, 908, 912, 960, 964, 968, 988, 996};
		private static string strReal = "REAL";
		private static string strInteger = "INTEGER";
		private static string strSmallInt = "SMALLINT";
		private static string strUnknown = "UNKNOWN";
		/// <summary>
		/// GrantDTNames is the alternate name for the GrantColNames entry at the same index, and is
		/// used only when that entry's column is missing. It is shorter, so columns from PACKADM
		/// onward have no alternate. Keep the first 18 entries of both arrays aligned.
		/// </summary>
		private static readonly string[] GrantDTNames = {"BIND", "EXECUTE", "COPY", "USAGE", "USAGE", "USE", "ALTER", "CREATE IN", "DROP IN", "ALTER IN", "SELECT", "INSERT", "UPDATE", "DELETE", "CONTROL", "REFERENCE", "INDEX", "TRIGGER"};
		private static readonly string[] GrantColNames = {"BINDAUTH", "EXECUTEAUTH", "COPYAUTH", "USEAUTH", "USAGEAUTH", "USEOFAUTH", "ALTERAUTH", "CREATEINAUTH", "DROPINAUTH", "ALTERINAUTH", "SELECTAUTH", "INSERTAUTH", "UPDATEAUTH", "DELETEAUTH", "CONTROLAUTH", "REFERENCESAUTH", "INDEXAUTH", "TRIGGERAUTH", "PACKADM", "CREATE", "CREATETABAUTH", "CREATETSAUTH", "DBADMAUTH", "DBCTRLAUTH", "DBMAINTAUTH", "DISPLAYDBAUTH", "DROPAUTH", "IMAGCOPYAUTH", "LOADAUTH", "REORGAUTH", "RECOVERDBAUTH", "REPAIRAUTH", "STARTDBAUTH", "STATSAUTH", "STOPAUTH", "SYSOPRAUTH", "SYSCTRLAUTH", "SYSADMAUTH", "CREATEDBCAUTH", "CREATEDBAAUTH", "CREATESGAUTH", "BINDADDAUTH", "DISPLAYAUTH", "STOPALLAUTH", "ARCHIVEAUTH", "BINDAGENTAUTH", "BSDSAUTH", "CREATEALIASAUTH", "CREATETMTABAUTH", "MON1AUTH", "MON2AUTH", "RECOVERAUTH", "STOSPACEAUTH", "TRACEAUTH", "DEBUGSESSION"};

	}
}
