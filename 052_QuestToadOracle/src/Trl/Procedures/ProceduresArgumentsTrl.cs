/*
 * Lists the parameters of a procedure, function or package member as a grid of argument nodes. The
 * constructor binds the schema, object name and type from the location. Packaged functions with a
 * named member also get a member filter. CreateTrl turns each result row into a ColumnTrl carrying
 * the argument's direction. Init registers the one query for both DBA and non-DBA users.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Oracle.Common;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Procedures {
	public sealed class ProceduresArgumentsTrl : SqlTrl, ITrlShowExtended {

		public ProceduresArgumentsTrl (string uri, IConnection conn) : base(uri, conn) {
			TrlParser trlParser = new TrlParser(uri);

			Sql = listArguments;
			Name = GlobalString.Parameters;
			Description = Global.GetString("{0} {1}", ProcedureListTrl.ConvertTypeName(trlParser.Type), Name);

			// For a package function with an Extra name, flag 1 makes the query keep only
			// arguments whose object_name equals Extra[0]. Otherwise flag 0 returns every argument
			// of the object.
			if (trlParser.Type == conn.Scheme.ResolveTrlName(conn, ToadObjectType.PackageFunction) && trlParser.Extra != null && trlParser.Extra.Length > 0) {
				Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject, trlParser.Type, 1, trlParser.Extra[0] };
			}
			else Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject, trlParser.Type, 0, string.Empty };
		}


		#region 8.1
		private static Sql listArguments = new Sql(typeof(ProceduresArgumentsTrl),"listArguments", "Get arguments for a procedure");
		/// <summary>
		/// Size is blank for NUMBER arguments. Rows are ordered by object name, overload and
		/// position, so overloads stay grouped.
		/// </summary>
		private static string arguments = @"SELECT ARGUMENT_NAME ""Parameter"", DATA_TYPE ""Type"", IN_OUT ""In/Out"", decode(DATA_TYPE, 'NUMBER', ' ', DATA_LENGTH) ""Size""  FROM all_arguments aa WHERE aa.object_id = (SELECT ao.object_id FROM all_objects ao WHERE ao.owner = :f1 AND ao.object_name = :f2 AND ao.object_type = :f3) AND ((1 = :f4 and aa.object_name = :f5)       OR (0 = :f4))  ORDER BY object_name, overload, SEQUENCE";

		#endregion

		public static void Init ( ) {
			listArguments.Add(arguments, "Oracle", "8.1", "DBA");
			listArguments.Add(arguments, "Oracle", "8.1", "NONDBA");
		}

		protected override ITrl CreateTrl (FastRow row) {
			bool hasChildren = true;

			String objectName = row[0].ToString();
			// An argument with no name, such as a function's return value, is listed as "
			// unknown".
			if (String.IsNullOrEmpty(objectName))
				objectName = " unknown";
			ColumnTrl trl = new ColumnTrl(Location + "/" + TrlParser.Encode(objectName), null, TrlParser.Encode(row[1].ToString().TrimEnd()), hasChildren, this.Connection, null, null);
			string s = row[2].ToString();
			// Only "OUT" gives Output; "IN", null and any other value, such as "IN/OUT", are
			// treated as Input.
			if (s == null || s == "IN") trl.Direction = ParameterDirection.Input;
			else if (s == "OUT") trl.Direction = ParameterDirection.Output;
			else trl.Direction = ParameterDirection.Input;

			return trl;
		}

		protected override object EncapsulateData (object data) {
			return new DBObjectLiveCache(this, data);
		}

		#region ITrlShow Members

		public Control Show (Control previous) {
			BaseGridViewControl ctrl = previous as BaseGridViewControl;
			// Reuses the previous grid if there is one, otherwise creates a new one.
			if (ctrl == null) { ctrl = new BaseGridViewControl(); }
			ctrl.Trl = this;
			return ctrl;
		}

		Control ITrlShow.Show ( ) {
			return Show(null);
		}
		#endregion


	}
}
