/*
 * Turns .NET date and time values into quoted Teradata SQL literals and gives the shared SQL
 * engine Teradata's aggregate and scalar function lists and CREATE TABLE AS syntax. The
 * object-based FormatDateTime picks a formatter from the column's "DatabaseType" extended
 * property. A column without a matching type falls back to the full date-time literal, and a call
 * with no column falls back to a date-only literal.
 */
using System;
using System.Collections;
using System.Globalization;
using Quest.Toad.Db;
using Quest.Toad.ModelerDrawing.DrawingControls;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata
{
	[Serializable]
	public sealed class TdSqlEngine : SqlEngine
	{
		#region Constructor

		public TdSqlEngine() : base()
		{ }

		#endregion Constructor

		#region SqlEngine Overrides (17.5)

		/// <summary>
		/// Implements SqlEngine.FormatDateTime
		/// </summary>
		public override string FormatDateTime(IConnection connection, DateTime dateTime)
		{
			// The invariant culture keeps the separators fixed whatever the user's locale, giving
			// a quoted literal such as '2000-01-02 03:04:05' with no fractional seconds.
			return
				String.Format("'{0}'", dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
		}

		public override string FormatDateTime(IConnection connection, object dateTime, object context)
		{
			// This implementation uses the database type information to control how
			// the date/time is formartted.
			FastData.FastColumn ac = context as FastData.FastColumn;
			if (ac != null)
			{
				if (ac.ExtendedProperties != null && ac.ExtendedProperties.ContainsKey("DatabaseType"))
				{
					// Matching is exact and case-sensitive, so a value such as "DATE" falls
					// through to the full date-time literal below.
					switch (ac.ExtendedProperties["DatabaseType"].ToString())
					{
						case "Date":
							return FormatDate((DateTime)dateTime);
						case "Time":
							return FormatTime(dateTime);
						case "Timestamp":
							return FormatTimestamp(dateTime);
					}
				}
				return FormatDateTime(connection, (DateTime)dateTime);
			}
			else
			{
				// Without column metadata the value is unboxed as a DateTime, so any other boxed
				// type throws an InvalidCastException here.
				return FormatDate((DateTime)dateTime);
			}
		}


		private string FormatDate(DateTime dateTime)
		{
			return string.Format("'{0}'", dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
		}

		private string FormatTime(object dateTime)
		{
			if (dateTime is TimeSpan)
			{
				TimeSpan t = (TimeSpan)dateTime;
				// Only the time-of-day parts are written and whole days are dropped. A span of 1
				// hour, 2 minutes, 3 seconds and 45 ms gives '01:02:03.045'.
				return string.Format("'{0:00}:{1:00}:{2:00}.{3:000}'", t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
			}
			DateTime dt = (DateTime)dateTime;
			return string.Format("'{0}'", dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
		}

		private string FormatTimestamp(object dateTime)
		{
			const string format = "yyyy-MM-dd HH:mm:ss.fff";

			if (dateTime is DateTime)
			{
				DateTime dt = (DateTime)dateTime;
				return string.Format("'{0}'", dt.ToString(format, CultureInfo.InvariantCulture));
			}
			if (dateTime is TimeSpan)
			{
				// A span of 90 minutes therefore becomes '0001-01-01 01:30:00.000'.
				TimeSpan ts = (TimeSpan)dateTime;
				// TimeSpan custom formats differ from DateTime ones, so the value is taken as a
				// date and time counted from the minimum date before applying the pattern.
				return string.Format("'{0}'", new DateTime(ts.Ticks).ToString(format, CultureInfo.InvariantCulture));
			}
			// This text is returned unquoted for any value that is neither a DateTime nor a
			// TimeSpan.
			return "Unknown Timestamp type";
		}

		public override ArrayList AggregateFunctions(IConnection connection, bool stringFunctions)
		{
			// Base implementation knows nothing about any aggregate functions in Teradata.
			ArrayList funcs = base.AggregateFunctions(connection, stringFunctions);

			// Replace the first occurence of STDDEV with STDDEV_SAMP.
			int ix = funcs.IndexOf("Stddev");
			// IndexOf matches "Stddev" exactly and case-sensitively, and only the first match is
			// renamed.
			if (ix >= 0)
				funcs[ix] = "Stddev_Samp";
			return funcs;
		}

		public override string AggregateFunctionDisplayToSql(IConnection connection, String function)
		{
			// A null function yields just the bare placeholder, so the argument is used unwrapped.
			if (function == null)
				return "{0}";

			if (string.Equals(function, "STDEV_POP", System.StringComparison.InvariantCultureIgnoreCase))
				return "STDEV_POP({0})";
			if (string.Equals(function, "STDDEV_SAMP", System.StringComparison.InvariantCultureIgnoreCase))
				return "STDDEV_SAMP({0})";

			return base.AggregateFunctionDisplayToSql(connection, function);
		}

		public override ArrayList ScalarFunctions(IConnection connection)
		{
			// Each entry is passed through Global.GetString. The $...$ markers are placeholders
			// within each template.
			ArrayList scalarFunctions = new ArrayList();
			scalarFunctions.Add(Global.GetString("AVG($Fieldname$)"));

			scalarFunctions.Add(Global.GetString("BETWEEN $Const$ AND $Const$ "));
			scalarFunctions.Add(Global.GetString("COUNT($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("COUNT(DISTINCT $Fieldname$)"));
			scalarFunctions.Add(Global.GetString("LOWER($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("MAX($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("MIN($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("STDDEV_POP($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("STDDEV_SAMP($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("SUBSTRING($Fieldname$ FROM $StartPos$ FOR $Length$)"));
			scalarFunctions.Add(Global.GetString("SUM($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("TRIM($Fieldname$)"));
			scalarFunctions.Add(Global.GetString("UPPER($Fieldname$)"));

			return scalarFunctions;
		}

		public override string BuildTableName(TableObject table, Quest.Toad.Trl.ITrlScheme quotingScheme)
		{
			return base.BuildTableName(table, quotingScheme);
		}

		public override string GetCreateTableAsStatement(IConnection connection, string query)
		{
			// Each quadrupled brace becomes a doubled brace after formatting, so the output
			// contains the literal text {{Unquote(:Table_Name)}} ahead of the wrapped query.
			return string.Format("CREATE TABLE {{{{Unquote(:Table_Name)}}}} AS \n( {0} ) WITH DATA", query);
		}

		public override bool IsCreateTableAsSupported(Db.IConnection connection)
		{
			// Supported for every connection, with no check of the connection passed in.
			return true;
		}
		#endregion // SqlEngine Overrides

	}
}
