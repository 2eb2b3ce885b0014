/*
 * Builds the tabs for a SAP HANA function: a property view from InitSql.FunctionInformationSql,
 * grids for input and return parameters, and a ParameterListTrl for all parameters. Every query
 * receives the function's schema and then its name. Two QueryDone handlers format the results.
 * trl_QueryDone captions the function fields, while parameterQueryDone calls it first, then
 * captions the parameter fields and hides the columns that identify the function.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Function;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
	public static class FunctionTab
	{
		/// <summary>
		/// Used for the properties tab, so the single result is shown in a BasePropertyViewControl
		/// rather than a grid.
		/// </summary>
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			BasePropertyViewControl basePropertyViewControl = BasePropertyViewControl.CheckControl(trl, oldControl);
			basePropertyViewControl.Trl = trl;
			return basePropertyViewControl;
		}

		/// <summary>
		/// Grid factory for the input and return parameter tabs. Unlike the foreign-key and index
		/// grids, no row-to-node callback is passed to CheckControl.
		/// </summary>
		public static Control CreateParametersControl(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl baseGridViewControl = BaseGridViewControl.CheckControl(trl, oldControl);
			baseGridViewControl.Trl = trl;
			return baseGridViewControl;
		}

		/// <summary>
		/// This properties tab and the full parameter list are the only tabs here that hook a
		/// QueryDone handler; the input and return parameter tabs add none.
		/// </summary>
		public static ITrl CreateTrl(FunctionTrl functionTrl, IConnection conn)
		{
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(functionTrl.Location + "/FUNCTIONINFO", conn, CreateControl);
			sAPHanaShowTrl.Name = Global.GetString("Properties");
			sAPHanaShowTrl.Sql = InitSql.FunctionInformationSql;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				functionTrl.Parser.Schema,
				functionTrl.Name
			};
			sAPHanaShowTrl.QueryDone += trl_QueryDone;
			return sAPHanaShowTrl;
		}

		public static ITrl CreateInputParametersTrl(FunctionTrl trl)
		{
			IConnection connection = trl.Connection;
			// Input and return parameters use separate queries and location suffixes, but both get
			// the same grid factory and parameter order.
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(trl.Location + "/FUNCTIONINPUTPARAMETERS", connection, CreateParametersControl);
			sAPHanaShowTrl.Name = Global.GetString("Input parameters");
			sAPHanaShowTrl.Sql = FunctionTrl.ListFunctionInputParameters;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				trl.Parser.Schema,
				trl.Name
			};
			return sAPHanaShowTrl;
		}

		public static ITrl CreateReturnParametersTrl(FunctionTrl trl)
		{
			IConnection connection = trl.Connection;
			SAPHanaShowTrl sAPHanaShowTrl = new SAPHanaShowTrl(trl.Location + "/FUNCTIONRETURNPARAMETERS", connection, CreateParametersControl);
			sAPHanaShowTrl.Name = Global.GetString("Return parameters");
			sAPHanaShowTrl.Sql = FunctionTrl.ListFunctionReturnParameters;
			sAPHanaShowTrl.Parameters = new object[2]
			{
				trl.Parser.Schema,
				trl.Name
			};
			return sAPHanaShowTrl;
		}

		public static ITrl CreateParametersTrl(FunctionTrl trl)
		{
			IConnection connection = trl.Connection;
			// Unlike the other tabs in this class, ParameterListTrl is built without a control
			// factory argument.
			ParameterListTrl parameterListTrl = new ParameterListTrl(trl.Location + "/PARAMS", connection);
			parameterListTrl.Name = Global.GetString("Parameters");
			parameterListTrl.Sql = FunctionTrl.ListFunctionParameters;
			parameterListTrl.Parameters = new object[2]
			{
				trl.Parser.Schema,
				trl.Name
			};
			parameterListTrl.QueryDone += parameterQueryDone;
			return parameterListTrl;
		}

		private static void trl_QueryDone(object sender, EventArgs e)
		{
			FastTable fastTable = ((BaseSqlTrl)sender).FastTable;
			FastUtil.RenameCaption(fastTable, "FUNCTION_NAME", Global.GetString("Function Name"));
			FastUtil.RenameCaption(fastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
			FastUtil.RenameCaption(fastTable, "FUNCTION_OID", Global.GetString("Function OID"));
			FastUtil.RenameCaption(fastTable, "OWNER_NAME", Global.GetString("Owner"));
			FastUtil.RenameCaption(fastTable, "FUNCTION_TYPE", Global.GetString("Function Type"));
			FastUtil.RenameCaption(fastTable, "IS_VALID", Global.GetString("Is Valid"));
		}

		/// <summary>
		/// Calls trl_QueryDone first so the function-level captions are set, then renames the
		/// parameter fields on the same FastTable.
		/// </summary>
		private static void parameterQueryDone(object sender, EventArgs e)
		{
			trl_QueryDone(sender, e);
			FastTable fastTable = ((BaseSqlTrl)sender).FastTable;
			FastUtil.RenameCaption(fastTable, "POSITION", Global.GetString("Position"));
			FastUtil.RenameCaption(fastTable, "PARAMETER_NAME", Global.GetString("Parameter Name"));
			FastUtil.RenameCaption(fastTable, "PARAMETER_TYPE", Global.GetString("Parameter Type"));
			FastUtil.RenameCaption(fastTable, "DATA_TYPE_NAME", Global.GetString("Data Type Name"));
			FastUtil.RenameCaption(fastTable, "LENGTH", Global.GetString("Length"));
			FastUtil.RenameCaption(fastTable, "SCALE", Global.GetString("Scale"));
			FastUtil.RenameCaption(fastTable, "TABLE_TYPE_SCHEMA", Global.GetString("Table Type Schema"));
			FastUtil.RenameCaption(fastTable, "TABLE_TYPE_NAME", Global.GetString("Table Type Name"));
			FastUtil.RenameCaption(fastTable, "HAS_DEFAULT_VALUE", Global.GetString("Has Default Value"));
			FastUtil.RenameCaption(fastTable, "IS_NULLABLE", Global.GetString("Is Nullable"));
			// Schema and function name are hidden because the query's two parameters already fix
			// them, so these columns would add nothing per row.
			FastUtil.HideColumn(fastTable, "SCHEMA_NAME");
			FastUtil.HideColumn(fastTable, "FUNCTION_NAME");
		}
	}
}
