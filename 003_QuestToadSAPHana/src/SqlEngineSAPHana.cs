/*
 * Adapts the generic SQL engine to SAP HANA: date literals, the aggregate function lists offered
 * to the user, a STDEV template, and how a table reference is written with its schema and owner.
 */
using System.Collections;

namespace Quest.Toad.SAPHana {
	using System;
	
	using Quest.QP5;
	using Quest.Toad.Db;
	using Quest.Toad.ModelerDrawing.DrawingControls;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	using Quest.Toad.VirtualViews.ToadView;
	using Quest.Toad.QueryBuilder;
	
	[Serializable]
	public class SqlEngineSAPHana : SqlEngine {
		public override string FormatDateTime(IConnection connection, DateTime dateTime) {
			SAPHanaConnection conn = (SAPHanaConnection)connection;
			// The date is written as month-day-year with the time dropped, then quoted as a value
			// rather than an object name, since isObjectName is false.
			return connection.Scheme.Quote(connection, dateTime.ToString("MM-dd-yyyy"), false);
		}
		
		public override ArrayList AggregateFunctions(IConnection connection, bool stringFunctions) {
			ArrayList aggregateFunctions = new ArrayList();
			// String columns get only Count, Count(Distinct), Max and Min; numeric columns also
			// get Avg, Stdev and Sum.
			if (stringFunctions) {
				aggregateFunctions.Add(Global.GetString("<none>"));
				aggregateFunctions.Add(Global.GetString("Count"));
				aggregateFunctions.Add(Global.GetString("Count(Distinct)"));
				aggregateFunctions.Add(Global.GetString("Max"));
				aggregateFunctions.Add(Global.GetString("Min"));
			} else {
				aggregateFunctions.Add(Global.GetString("<none>"));
				aggregateFunctions.Add(Global.GetString("Avg"));
				aggregateFunctions.Add(Global.GetString("Count"));
				aggregateFunctions.Add(Global.GetString("Count(Distinct)"));
				aggregateFunctions.Add(Global.GetString("Max"));
				aggregateFunctions.Add(Global.GetString("Min"));
				aggregateFunctions.Add(Global.GetString("Stdev"));
				aggregateFunctions.Add(Global.GetString("Sum"));
			}
			
			return aggregateFunctions;
		}
		
		public override string AggregateFunctionDisplayToSql(IConnection connection, string function) {
			// Only Stdev is mapped here, to a format pattern whose {0} takes the column; every
			// other display name uses the base mapping.
			if (function == Global.GetString("Stdev")) {
				return Global.GetString("STDEV({0})");
			} else {
				return base.AggregateFunctionDisplayToSql(connection, function);
			}
		}
		
		/// <summary>
		/// The checks run in order. A Toad view returns its quoted name, and a supplied quoting
		/// scheme builds the name itself. Otherwise the schema is prefixed when IncludeSchema
		/// allows it, and the owner is inserted when the parser holds exactly one non-empty extra
		/// segment. Without a trl, the plain name is returned.
		/// </summary>
		public override string BuildTableName(TableObject tableObject, ITrlScheme quotingScheme) {
			string name = tableObject.Name;
			ITrl trl = tableObject.Tag as ITrl;
			if (trl != null) {
				ToadViewTrl view = trl as ToadViewTrl;
				if (view != null) {
					return view.QuotedName;
				}
				
				if (quotingScheme != null) {
					return quotingScheme.GetObjectName(trl, quotingScheme);
				}
				
				ITrlScheme scheme = trl.Connection.Scheme;
				ITrlParser parser = trl.Parser;
				if (IncludeSchema(quotingScheme)) {
					string schema = SchemaName(trl);
					schema = scheme.GetSqlName(trl.Connection, schema);
					if (!string.IsNullOrEmpty(schema)) {
						schema += ".";
					}
					if (parser.Extra != null && parser.Extra.Length == 1 && !string.IsNullOrEmpty(parser.Extra[0])) {
						string owner = parser.Extra[0];
						return schema + scheme.GetSqlName(trl.Connection, owner) + "." + scheme.GetSqlName(trl.Connection, name);
					} else {
						return schema + scheme.GetSqlName(trl.Connection, name);
					}
				}
			}
			return name;
		}
	}
}
