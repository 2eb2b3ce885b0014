/*
 * Shows one routine's parameters in a grid and makes one SubroutineParameterTrl per result row.
 * The constructor picks the function, procedure or method query set by the Trl's type and builds
 * the positional arguments; Init must have filled the static Sql sets first. Done renames columns,
 * swaps catalog codes for readable text in place, and hides helper columns before calling the
 * base. Because the rows are rewritten in place, code that reads them afterwards may see display
 * text instead of raw codes; HasParamAsLocator accepts both "Y" and "Yes" for that reason.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Subroutine
{
	public sealed class SubroutineParamsTrl : SqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// LUW 8.1 query. The left join brings in SOURCENAME for parameters of distinct types, and
		/// the SELF parameter is excluded. The placeholders are the routine schema and the specific
		/// name.
		/// </summary>
		private static string strParam =
			"select p.ParmName, p.RowType, p.Ordinal, "
			+ "p.TypeSchema, p.TypeName, p.Locator, "
			+ "p.Length, p.Scale, p.CodePage, p.Remarks, "
			+ "d.SourceName "
			+ "from SYSCAT.RoutineParms p "
			+ "left outer join SYSCAT.DataTypes d "
			+ "on p.TypeSchema = d.TypeSchema "
			+ "and p.TypeName = d.TypeName "
			+ "where p.RowType in ('B', 'O', 'P') "
			+ "and (p.ParmName <> 'SELF' or p.ParmName is null) "
			+ "and p.RoutineSchema = ? "
			+ "and  p.SpecificName = ? "
			+ "order by p.Ordinal "
			+ "for fetch only with UR";
		/// <summary>
		/// Adds the DEFAULT column and matches on module names. COALESCE with a backtick makes two
		/// null module names compare equal, so a null third argument selects routines outside any
		/// module.
		/// </summary>
		private const string StrParamV97 =
			@"
SELECT p.ParmName, p.RowType, p.Ordinal,
    p.TypeSchema, p.TypeName, p.Locator,
    p.Length, p.Scale, p.CodePage, p.Default, p.Remarks,
    d.SourceName

FROM SYSCAT.ROUTINEPARMS p
LEFT OUTER JOIN SYSCAT.DATATYPES d
    ON p.TypeSchema = d.TypeSchema
    AND p.TypeName = d.TypeName
    AND COALESCE(p.TypeModuleName, '`') = COALESCE(d.TypeModuleName, '`')

WHERE p.RowType IN ('B', 'O', 'P')
    AND (p.ParmName <> 'SELF' OR p.ParmName IS NULL)
    AND p.RoutineSchema = ?
    AND p.SpecificName = ?
    AND COALESCE(p.ROUTINEMODULENAME, '`') = COALESCE(?, '`')

ORDER BY p.Ordinal FOR FETCH ONLY WITH UR";

		/// <summary>
		/// z/OS query; the placeholders are schema, specific name and routine type. Ordering by
		/// TABLE_COLNO keeps the column rows of a table parameter together and in order.
		/// </summary>
		private static string strParam_ZOS =
			"select SYSIBM.RTRIM(ParmName) as ParmName, RowType, Ordinal, "
			+ "Table, Table_Colno, SYSIBM.RTRIM(TypeSchema) as TypeSchema, "
			+ "SYSIBM.RTRIM(TypeName) as TypeName, SubType,  "
			+ "Locator, Length, Scale, Encoding_Scheme, CCSID, SourceTypeID "
			+ "from SYSIBM.SysParms "
			+ "where RowType in ('B', 'O', 'P') "
			+ "and Schema = ? "
			+ "and  SpecificName = ? "
			+ "and RoutineType = ? "
			+ "order by Ordinal, Table_colno "
			+ "for fetch only with UR";
		/// <summary>
		/// Same as the 8.1 z/OS query, plus a fourth placeholder for Version.
		/// </summary>
		private static string strParam_ZOSV9 =
			"select SYSIBM.RTRIM(ParmName) as ParmName, RowType, Ordinal, "
			+ "Table, Table_Colno, SYSIBM.RTRIM(TypeSchema) as TypeSchema, "
			+ "SYSIBM.RTRIM(TypeName) as TypeName, SubType,  "
			+ "Locator, Length, Scale, Encoding_Scheme, CCSID, SourceTypeID "
			+ "from SYSIBM.SysParms "
			+ "where RowType in ('B', 'O', 'P') "
			+ "and Schema = ? "
			+ "and  SpecificName = ? "
			+ "and RoutineType = ? "
			+ "and Version = ? "
			+ "order by Ordinal, Table_colno "
			+ "for fetch only with UR";

		private static Sql sqlFunctionParams;
		private static Sql sqlProcedureParams;

		// used for LUW only. Counterpart for ZOS is in DistinctTypeParamsTrl
		private static string strMethodParam = "select ParmName, RowType, Ordinal - 1 as ORDINAL, "
			+ "TypeSchema, TypeName, Locator, Length, Scale, CodePage, Remarks "
			+ "from SYSCAT.RoutineParms "
			+ "where RowType in ('B', 'O', 'P') "
			+ "and (ParmName <> 'SELF' or ParmName is null) "
			+ "and RoutineSchema = ? "
			+ "and  SpecificName = ? "
			+ "order by Ordinal "
			+ "for fetch only with UR";

		private static Sql sqlMethodParams;

		/// <summary>
		/// Registers the query variants for each routine kind; methods have only the LUW 8.1 entry.
		/// </summary>
		public static void Init()
		{
			sqlFunctionParams = new Sql(typeof(SubroutineParamsTrl), "ShowFunctionParams", "Show Function Parameters", strParam, "DB2", "8.1");
			sqlFunctionParams.Add(StrParamV97, "DB2", "9.7");
			sqlFunctionParams.Add(strParam_ZOS, "DB2ZOS", "8.1");
			sqlFunctionParams.Add(strParam_ZOSV9, "DB2ZOS", "9.0");

			sqlProcedureParams = new Sql(typeof(SubroutineParamsTrl), "ShowProcedureParams", "Show Procedure Parameters", strParam, "DB2", "8.1");
			sqlProcedureParams.Add(StrParamV97, "DB2", "9.7");
			sqlProcedureParams.Add(strParam_ZOS, "DB2ZOS", "8.1");
			sqlProcedureParams.Add(strParam_ZOSV9, "DB2ZOS", "9.0");

			#region LUW only
			// method is LUW only and LUW's procedures do not work for method
			sqlMethodParams = new Sql(typeof(SubroutineParamsTrl), "ShowMethodParams", "Show LUW Method Parameters", strMethodParam, "DB2", "8.1");
			#endregion
		}
		/// <summary>
		/// routineType stays 'U' for methods and unknown types, and only the z/OS argument list
		/// uses it. An unknown type leaves Sql unassigned.
		/// </summary>
		public SubroutineParamsTrl(string trl, IConnection conn) : base(trl, conn)
		{
			m_HelpTopicID = "1003";
			TrlParser parser = new TrlParser(trl);
			char routineType = 'U';
			switch (parser.Type)
			{
				case "FUNCTION":
					Sql = sqlFunctionParams;
					routineType = 'F';
					break;
				case "PROCEDURE":
					Sql = sqlProcedureParams;
					routineType = 'P';
					m_isProcedure = true;
					break;
				case "METHOD":
					Sql = sqlMethodParams;
					break;
				default:
					break;
			}
			Name = DB2Captions.Parameters;
			Parameters = SetParameters(parser, routineType);
			// Turns on reading and captioning of the DEFAULT column, but CreateTrl and
			// SetColumnCaptions use it only for procedures.
			m_isLUWV97 = conn.Type == "DB2" && conn.Version >= Constants.Versions.V97;
		}

		/// <summary>
		/// LUW gets schema, specific name, and the second extra segment used as module name. z/OS
		/// gets schema, specific name, routine type char, and the first extra segment, with an
		/// empty string when TryGetNotEmptyExtra returns null, which fills the V9 Version
		/// placeholder.
		/// </summary>
		private object[] SetParameters(TrlParser parser, char routineType)
		{
			object[] result;
			if (Connection.IsLuw())
			{
				string typeName = parser.TryGetNotEmptyExtra(1);
				result = new object[] { parser.Schema, parser.DatabaseObject, typeName };
			}
			else
			{
				string rowType = parser.TryGetNotEmptyExtra(0);
				result = new object[] { parser.Schema, parser.DatabaseObject, routineType, rowType ?? string.Empty };
			}
			return result;
		}

		#region Done - change column captions and values
		/// <summary>
		/// Captions are set first, then values are rewritten, and only after that does the base
		/// Done run.
		/// </summary>
		protected override void Done(object sender, EventArgs args)
		{
			SetColumnCaptions(FastTable);
			replaceRowValue(FastTable);
			base.Done(sender, args);
		}

		private void SetColumnCaptions(FastTable table)
		{
			if (Connection.Type == "DB2")
			{
				TrlUtil.SetColumnCaption(table, "PARMNAME", DB2Captions.ParamName);
				TrlUtil.SetColumnCaption(table, "ROWTYPE", DB2Captions.InputOutput);
				TrlUtil.SetColumnCaption(table, "ORDINAL", DB2Captions.Position);
				TrlUtil.SetColumnCaption(table, "TYPESCHEMA", DB2Captions.Schema);
				TrlUtil.SetColumnCaption(table, "TYPENAME", DB2Captions.Type);
				TrlUtil.SetColumnCaption(table, "LOCATOR", DB2Captions.Locator);
				TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
				TrlUtil.SetColumnCaption(table, "SCALE", DB2Captions.Scale);
				TrlUtil.SetColumnCaption(table, "CODEPAGE", DB2Captions.CodePage);
				// DEFAULT is captioned only for procedures on LUW 9.7 or later.
				if (m_isLUWV97 && m_isProcedure)
					TrlUtil.SetColumnCaption(table, "DEFAULT", DB2Captions.Default);
				TrlUtil.SetColumnCaption(table, "REMARKS", DB2Captions.Remarks);
			}
			else if (Connection.Type == "DB2ZOS")
			{
				TrlUtil.SetColumnCaption(table, "PARMNAME", DB2Captions.ParamName);
				TrlUtil.SetColumnCaption(table, "ROWTYPE", DB2Captions.InputOutput);
				TrlUtil.SetColumnCaption(table, "ORDINAL", DB2Captions.Position);
				TrlUtil.SetColumnCaption(table, "TABLE", DB2Captions.TableColumn);
				TrlUtil.SetColumnCaption(table, "TABLE_COLNO", DB2Captions.ColumnNumber);
				TrlUtil.SetColumnCaption(table, "TYPESCHEMA", DB2Captions.Schema);
				TrlUtil.SetColumnCaption(table, "TYPENAME", DB2Captions.Type);
				TrlUtil.SetColumnCaption(table, "SUBTYPE", DB2Captions.Subtype);
				TrlUtil.SetColumnCaption(table, "LOCATOR", DB2Captions.Locator);
				TrlUtil.SetColumnCaption(table, "LENGTH", DB2Captions.Length);
				TrlUtil.SetColumnCaption(table, "SCALE", DB2Captions.Scale);
				TrlUtil.SetColumnCaption(table, "ENCODING_SCHEME", DB2Captions.Encoding);
				TrlUtil.SetColumnCaption(table, "CCSID", DB2Captions.CodePage);
			}
		}
		private void replaceRowValue(FastTable table)
		{
			if (Connection.Type == "DB2")
			{
				foreach (FastRow row in table.Rows)
				{
					// The ROWTYPE and LOCATOR codes are replaced with English text; AcceptChanges
					// after the loop marks the rewritten values as unchanged.
					DBUtil.ReplaceRowValue(row, "ROWTYPE", new string[] { "B", "C", "O", "P", "R" }, new string[] { "Input/Output", "After casting", "Output", "Input", "Before casting" });
					DBUtil.ReplaceRowValue(row, "LOCATOR", new string[] { "Y", "N" }, new string[] { "Yes", "No" });
				}
				table.AcceptChanges();
				// SOURCENAME is hidden but kept, because CreateTrl reads it to set SourceType.
				TrlUtil.HideColumn(table, "SOURCENAME");
			}
			else if (Connection.Type == "DB2ZOS")
			{
				// A missing column gives -1, and most uses below are guarded by that check.
				// TYPESCHEMA and TYPENAME are indexed without a check.
				int iTypeSchemaIndex = table.Columns.IndexOf("TYPESCHEMA");
				int iTypeNameIndex = table.Columns.IndexOf("TYPENAME");
				int iRowtypeIndex = table.Columns.IndexOf("ROWTYPE");
				int iTableIndex = table.Columns.IndexOf("TABLE");
				int iSubtypeIndex = table.Columns.IndexOf("SUBTYPE");
				int iLocatorIndex = table.Columns.IndexOf("LOCATOR");
				int iEncodingSchemeIndex = table.Columns.IndexOf("ENCODING_SCHEME");

				string strVarYes = GlobalString.Yes;
				string strVarNo = GlobalString.No;

				bool bHasTableAsCol = false;

				foreach (FastRow row in table.Rows)
				{
					if (iRowtypeIndex >= 0)
						DBUtil.ReplaceRowValue(row, "ROWTYPE", new string[] { "B", "O", "P" }, new string[] { DB2Captions.InputOutput, DB2Captions.Output, DB2Captions.Input });

					// Built-in type names are replaced with the display name from DBUtil.
					if (row[iTypeSchemaIndex].ToString().TrimEnd() == "SYSIBM")
						row[iTypeNameIndex] = DBUtil.GetDB2ZOSBuiltInName(row[iTypeNameIndex].ToString().TrimEnd());

					if (iTableIndex >= 0)
					{
						// Any row whose TABLE flag is "Y" marks the result as holding a table
						// parameter and keeps the table columns visible.
						if (row[iTableIndex].ToString().TrimEnd() == "Y")
						{
							bHasTableAsCol = true;
							row[iTableIndex] = strVarYes;
						}
						else
							row[iTableIndex] = strVarNo;
					}

					if (iSubtypeIndex >= 0)
						DBUtil.ReplaceRowValue(row, "SUBTYPE", new string[] { "B", "S", "M" }, new string[] { "FOR BIT DATA", "FOR SBCS DATA", "FOR MIXED DATA" });

					if (iLocatorIndex >= 0)
						DBUtil.ReplaceRowValue(row, "LOCATOR", new string[] { "Y", "N" }, new string[] { strVarYes, strVarNo });

					if (iEncodingSchemeIndex >= 0)
						DBUtil.ReplaceRowValue(row, "ENCODING_SCHEME", new string[] { "A", "E", "U" }, new string[] { "ASCII", "EBCDIC", "UNICODE" });
				}
				table.AcceptChanges();
				// The table columns are hidden only when no row was a table parameter;
				// SOURCETYPEID is always hidden.
				if (!bHasTableAsCol)
				{
					TrlUtil.HideColumn(table, "TABLE");
					TrlUtil.HideColumn(table, "TABLE_COLNO");
				}
				TrlUtil.HideColumn(table, "SOURCETYPEID");
			}
		}
		#endregion

		/// <summary>
		/// On z/OS a table parameter spans several rows, one per column. Only the row with
		/// TABLE_COLNO "1" produces a "TABLE LIKE" parameter, and every other row of that table
		/// returns null. The child path is this path plus "/" and the ordinal, for example ".../3".
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			SubroutineParameterTrl param = null;

			string sRemark = string.Empty;
			string sDefault = null;

			if (Connection.Type == "DB2ZOS")
			{
				if (row["TABLE"].ToString() == "Yes")
				{
					if (row["TABLE_COLNO"].ToString() == "1")
					{
						param = new SubroutineParameterTrl(Parser.Path + "/" + row["ORDINAL"].ToString(), Connection);
						param.Name = row["PARMNAME"].ToString();
						param.ParmType = row["ROWTYPE"].ToString();
						param.DTSchema = "SYSIBM";
						param.DTName = "TABLE LIKE";
						param.Comment = sRemark;
					}
					return param;
				}
			}
			else
			{
				// A DBNull remark leaves the comment empty, and a DBNull default leaves Default
				// null.
				if (row["REMARKS"] != System.DBNull.Value)
					sRemark = row["REMARKS"].ToString();

				if (m_isLUWV97 && m_isProcedure && row["DEFAULT"] != System.DBNull.Value)
					sDefault = row["DEFAULT"].ToString();
			}

			param = new SubroutineParameterTrl(Parser.Path + "/" + row["ORDINAL"].ToString(), Connection);
			param.Name = row["PARMNAME"].ToString();
			param.ParmType = row["ROWTYPE"].ToString();
			param.DTSchema = row["TYPESCHEMA"].ToString();
			param.DTName = row["TYPENAME"].ToString();

			// These casts need LENGTH to be a boxed int and SCALE a boxed short; any other boxed
			// type throws InvalidCastException.
			param.Length = (int)row["LENGTH"];
			param.Scale = (short)row["SCALE"];
			param.Comment = sRemark;
			param.Default = sDefault;

			// On z/OS a nonzero source type id is resolved together with the length; an id of zero
			// leaves SourceType empty. On LUW the joined SOURCENAME is used only when that column
			// exists and is not null; the method query does not select it.
			if (Connection.Type == "DB2ZOS")
			{
				int nSourceTypeID = (int)row["SOURCETYPEID"];
				if (nSourceTypeID != 0)
					param.SourceType = DBUtil.GetDB2ZOSBuiltInDT(nSourceTypeID, (int)row["LENGTH"]);
			}
			else if (FastTable.Columns.IndexOf("SOURCENAME") >= 0 && row["SOURCENAME"] != DBNull.Value)
				param.SourceType = row["SOURCENAME"].ToString();

			return param;
		}
		#region Calculated properties
		/// <summary>
		/// True as soon as any row's LOCATOR is "Y" or "Yes", so the check works both before and
		/// after the rewrite in Done.
		/// </summary>
		public bool HasParamAsLocator
		{
			get
			{
				foreach (FastRow row in FastTable.Rows)
				{
					if (row["LOCATOR"].ToString().TrimEnd() == "Yes" || row["LOCATOR"].ToString().TrimEnd() == "Y")
						return true;
				}
				return false;
			}
		}
		#endregion

		#region ITrlShow Members (on ITrlShowExtended)

		public void BindControlAndData(BaseGridViewControl control)
		{
			control.Trl = this;
		}

		/// <summary>
		/// Reuses the previous control when it is a BaseGridViewControl. It turns off opening in
		/// the report designer and table browser and hides the navigator panel before binding.
		/// </summary>
		public new Control Show(Control previous)
		{
			BaseGridViewControl control;
			if (previous is BaseGridViewControl)
				control = (BaseGridViewControl)previous;
			else
				control = new BaseGridViewControl();
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
			BindControlAndData(control);
			return control;
		}

		/// <summary>
		/// Passing null means this path always creates a new control.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}
		/// <summary>
		/// Both flags are set only in the constructor.
		/// </summary>
		private readonly bool m_isLUWV97;
		private readonly bool m_isProcedure = false;
		private readonly string m_HelpTopicID;
		#endregion

		#region ITrlHelpTopic members

		public string HelpTopic
		{
			get
			{
				return m_HelpTopicID;
			}
		}

		public string HelpFile
		{
			get
			{
				return "Toad.chm";
			}
		}
		#endregion

	}
}
