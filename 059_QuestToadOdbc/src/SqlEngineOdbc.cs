/*
 * Supplies the ODBC version of the SQL engine used by the query builder: date literals, aggregate
 * and scalar function lists, and qualified table names. Each is chosen by inspecting which
 * database sits behind the ODBC connection. Most decisions test OdbcDBType with a case-insensitive
 * substring match and take the first branch that matches, so the order of the checks decides the
 * result when a type string contains more than one name. Cases that match no branch defer to the
 * SqlEngine base. The connection is cast to OdbcToadConnection wherever driver details are read.
 */
using System;
using System.Collections;
using Quest.Toad.Db;
using Quest.Toad.ModelerDrawing.DrawingControls;
using Quest.Toad.QueryBuilder;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.VirtualViews.ToadView;

namespace Quest.Toad.Odbc
{
	[Serializable]
	public class SqlEngineOdbc : SqlEngine
	{
		/// <summary>
		/// Writes a date-time as a SQL literal for the detected database. The Oracle, Informix and
		/// Access/Excel forms start from the sortable "s" format, yyyy-MM-ddTHH:mm:ss, with the T
		/// turned into a space, and wrap it in a conversion call. The AS/400 and fallback forms
		/// carry only the date part and are quoted by the connection's scheme, so the time of day
		/// is dropped there.
		/// </summary>
		public override string FormatDateTime(IConnection connection, DateTime dateTime)
		{
			OdbcToadConnection con = (OdbcToadConnection)connection;
			if (con.OdbcDBType.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "to_date('" + dateTime.ToString("s").Replace('T', ' ') + "', 'yyyy/mm/dd hh24:mi:ss')";

			if (con.OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0)
				return "to_date('" + dateTime.ToString("s").Replace('T', ' ') + "', '%Y-%m-%d %H:%M:%S')";
			
			// Access and Excel share CVDATE, which takes the string with no separate format mask.
			if (con.OdbcDBType.IndexOf("ACCESS", StringComparison.InvariantCultureIgnoreCase) >= 0 || 
				con.OdbcDBType.IndexOf("EXCEL", StringComparison.InvariantCultureIgnoreCase) >= 0)
			{
				return "CVDATE('" +
					dateTime.ToString("s").Replace('T', ' ') +
					"')";
			}
			// IsAS400 is only consulted after the name checks above, so an Oracle, Informix,
			// Access or Excel match wins over it.
			if (con.IsAS400)
				return connection.Scheme.Quote(connection, dateTime.ToString("yyyy-MM-dd"), false);

			// The fallback puts the month first, MM-dd-yyyy, unlike the year-first order used for
			// AS/400.
			return connection.Scheme.Quote(connection, dateTime.ToString("MM-dd-yyyy"), false);
		}

		public override ArrayList AggregateFunctions(IConnection connection, bool stringFunctions)
		{
			ArrayList functions = new ArrayList();
			if(stringFunctions)
			{
				functions.Add(Global.GetString("<none>"));
				functions.Add(Global.GetString("Count"));
				functions.Add(Global.GetString("Count(Distinct)"));
				functions.Add(Global.GetString("Max"));
				functions.Add(Global.GetString("Min"));	
			}
			else
			{
				functions.Add(Global.GetString("<none>"));
				functions.Add(Global.GetString("Avg"));
				functions.Add(Global.GetString("Count"));
				functions.Add(Global.GetString("Count(Distinct)"));
				functions.Add(Global.GetString("Max"));
				functions.Add(Global.GetString("Min"));
				functions.Add(Global.GetString("Stdev"));
				functions.Add(Global.GetString("Sum"));
			}

			return functions;
		}

		/// <summary>
		/// Only Stdev is mapped here. The chosen display name is compared with the same
		/// Global.GetString text used in AggregateFunctions, and the result is a format pattern
		/// whose {0} takes the column expression. Every other name is left to the base engine.
		/// </summary>
		public override string AggregateFunctionDisplayToSql(IConnection connection, string function)
		{
			if(function == Global.GetString("Stdev"))
			{
				return Global.GetString("STDEV({0})");
			}

			return base.AggregateFunctionDisplayToSql(connection, function);
		}

		/// <summary>
		/// Access and Excel are picked by ProviderType rather than OdbcDBType, and get a fixed list
		/// of Access expression functions. Every other provider gets the base list. Each entry is a
		/// template whose $...$ tokens mark the arguments to fill in.
		/// </summary>
		public override ArrayList ScalarFunctions(IConnection connection)
		{
			ArrayList functions = new ArrayList();

			if (connection.ConnectOptions.ProviderType.Equals("Access", StringComparison.InvariantCultureIgnoreCase) ||
				connection.ConnectOptions.ProviderType.Equals("Excel", StringComparison.InvariantCultureIgnoreCase))
			{
				functions.Add(Global.GetString("Abs($Fieldname$)"));
				functions.Add(Global.GetString("Asc($Fieldname$)"));
				functions.Add(Global.GetString("CCur($expression$)"));
				functions.Add(Global.GetString("CDbl($expression$)"));
				functions.Add(Global.GetString("Chr($charcode$)"));
				functions.Add(Global.GetString("CInt($expression$)"));
				functions.Add(Global.GetString("CLng($expression$)"));
				functions.Add(Global.GetString("CSng($expression$)"));
				functions.Add(Global.GetString("CStr($expression$)"));
				functions.Add(Global.GetString("CVar($expression$)"));
				functions.Add(Global.GetString("CVDate($expression$)"));
				functions.Add(Global.GetString("Date()"));
				functions.Add(Global.GetString("DateAdd($interval$, $number$, $date$)"));
				functions.Add(Global.GetString("DateDiff($interval$, $date1$, $date2$)"));
				functions.Add(Global.GetString("DatePart($interval$, $date$)"));
				functions.Add(Global.GetString("DateSerial($year$, $month$, $day$)"));
				functions.Add(Global.GetString("DateValue($Fieldname$)"));
				functions.Add(Global.GetString("Day($number$)"));
				functions.Add(Global.GetString("Fix($number$)"));
				functions.Add(Global.GetString("Format($expression$)"));
				functions.Add(Global.GetString("Hex($number$)"));
				functions.Add(Global.GetString("Hour($number$)"));
				functions.Add(Global.GetString("InStr($strexpr1$ , $strexpr2$)"));
				functions.Add(Global.GetString("Int($number$)"));
				functions.Add(Global.GetString("IsDate($variant$)"));
				functions.Add(Global.GetString("IsEmpty($variant$)"));
				functions.Add(Global.GetString("IsNull($variant$)"));
				functions.Add(Global.GetString("IsNumeric($variant$)"));
				functions.Add(Global.GetString("LCase($strexpr$)"));
				functions.Add(Global.GetString("Left($strexpr$, $n$)"));
				functions.Add(Global.GetString("Len($Fieldname$)"));
				functions.Add(Global.GetString("LTrim($Fieldname$)"));
				functions.Add(Global.GetString("Mid($stringexpr$, $start$)"));
				functions.Add(Global.GetString("Minute($number$)"));
				functions.Add(Global.GetString("Month($number$)"));
				functions.Add(Global.GetString("Now()"));
				functions.Add(Global.GetString("Oct($number$)"));
				functions.Add(Global.GetString("Right($stringexpr$ , $n$)"));
				functions.Add(Global.GetString("RTrim($Fieldname$)"));
				functions.Add(Global.GetString("Second($number$)"));
				functions.Add(Global.GetString("Sgn($number$)"));
				functions.Add(Global.GetString("Space($number$)"));
				functions.Add(Global.GetString("Str($number$)"));
				functions.Add(Global.GetString("String($number$, $charcode$)"));
				functions.Add(Global.GetString("Time()"));
				functions.Add(Global.GetString("TimeSerial($hour$, $minute$, $second$)"));
				functions.Add(Global.GetString("TimeValue($Fieldname$)"));
				functions.Add(Global.GetString("Trim($Fieldname$)"));
				functions.Add(Global.GetString("UCase($Fieldname$)"));
				functions.Add(Global.GetString("Val($Fieldname$)"));
				functions.Add(Global.GetString("VarType($variant$)"));
				functions.Add(Global.GetString("Weekday($dateexpression$)"));
				functions.Add(Global.GetString("Year($dateexpression$)"));
			}
			else
			{
				functions = base.ScalarFunctions(connection);
			}

			return functions;

		}

		/// <summary>
		/// Builds the table name used in generated SQL when the table object's Tag is a TRL and no
		/// quoting scheme is passed; otherwise the base engine decides. Toad views return their own
		/// quoted name at once. Because quotingScheme is null inside this branch, IncludeSchema
		/// receives null in every case below.
		/// </summary>
		public override string BuildTableName(TableObject tableObject, ITrlScheme quotingScheme)
		{
			ITrl trl = tableObject.Tag as ITrl;
			if (trl != null && quotingScheme == null)
			{
				var trlView = trl as ToadViewTrl;
				if (trlView != null)
				{
					return trlView.QuotedName;
				}
				OdbcToadConnection connOdbc = (OdbcToadConnection)trl.Connection;

				// Netezza names take the form schema.database.table when the parser carries
				// exactly one non-empty Extra part, and schema.table otherwise. An empty schema
				// drops its dot. For schema S, database D and table T this yields S.D.T, with each
				// part passed through GetSqlName.
				if (connOdbc.OdbcDBType.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					string tableName = tableObject.Name;
					ITrlScheme trlScheme = trl.Connection.Scheme;
					ITrlParser trlParser = trl.Parser;
					if (IncludeSchema(quotingScheme))
					{
						string schemaName = trlScheme.GetSqlName(trl.Connection, SchemaName(trl));

						if (!String.IsNullOrEmpty(schemaName))
						{
							schemaName += ".";
						}

						if (((trlParser.Extra != null) && (trlParser.Extra.Length == 1)) && (!String.IsNullOrEmpty(trlParser.Extra[0])))
						{
							string databaseName = trlParser.Extra[0];
							return (schemaName + trlScheme.GetSqlName(trl.Connection, databaseName)) + "." + trlScheme.GetSqlName(trl.Connection, tableName);
						}
						else
						{
							return schemaName + trlScheme.GetSqlName(trl.Connection, tableName);
						}
					}
					else
					{
						return tableName;
					}
				}

				// For Informix, the single Extra part, when present, replaces the schema name,
				// giving Extra.table. Without it, the schema from SchemaName is used as returned,
				// and only the table goes through GetSqlName.
				if (connOdbc.OdbcDBType.IndexOf("Informix", StringComparison.InvariantCultureIgnoreCase) >= 0) 
				{
					ITrlScheme trlScheme = trl.Connection.Scheme; 
					ITrlParser trlParser = trl.Parser;
					string tableName = trlScheme.GetSqlName(trl.Connection, tableObject.Name);

					if (IncludeSchema(quotingScheme))
					{
						string schemaName = SchemaName(trl);

						if (((trlParser.Extra != null) && (trlParser.Extra.Length == 1)) && (!String.IsNullOrEmpty(trlParser.Extra[0])))
						{
							schemaName = trlScheme.GetSqlName(trl.Connection, trlParser.Extra[0]);
						}
						return (schemaName + "." + tableName);
					}
					else
					{
						return tableName;
					}
				}

				// DB2, AS, Oracle, PostgreSQL and Redshift connections get schema.table, with both
				// parts passed through GetSqlName.
				if (connOdbc.OdbcDBType.IndexOf("DB2", StringComparison.InvariantCultureIgnoreCase) >= 0 || connOdbc.OdbcDBType.IndexOf("AS", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
					connOdbc.OdbcDBType.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0
					|| connOdbc.IsPostgreSql || connOdbc.IsRedShift)
				{
					ITrlScheme trlScheme = trl.Connection.Scheme;
					ITrlParser trlParser = trl.Parser;
					string tableName = tableObject.Name;

					if (IncludeSchema(quotingScheme))
					{
						string schemaName = SchemaName(trl);
						tableName = trlScheme.GetSqlName(trl.Connection, tableName);
						schemaName = trlScheme.GetSqlName(trl.Connection, schemaName);
						return schemaName + "." + tableName;
					}
					else
					{
						return tableName;
					}
				}
			}
			return base.BuildTableName(tableObject, quotingScheme);
		}

	}
}
