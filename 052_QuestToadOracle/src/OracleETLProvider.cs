/*
 * Generates Oracle SQL text for the ETL and profiling steps of the base ToadETLProvider. Most
 * overrides take a select item's SQL expression and return a new SelectItem that wraps it in
 * Oracle functions such as TO_NUMBER, TRIM, REGEXP_REPLACE or TO_CHAR, keeping the name or giving
 * a new one. Sampling instead rewrites a QueryOutput step's SQL in place through
 * ETLManager.RewriteSql. Format steps go through GetSQLFormatClause, which turns a .NET format
 * string and NumberFormatInfo into a TO_CHAR mask with help from UpdateDateFormat and
 * UpdateTimeformat. The replace methods share QuoteBackslash, which rebuilds backslashes in quoted
 * literals as CHR(92) concatenations, and TrimColumnExpression for whitespace patterns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.FastETL;
using Quest.Toad.ETL;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.QueryBuilder;
using Quest.FastETL.Format;
using Quest.FastETL.Profiling;
using Quest.FastETL.Steps;
using Quest.Toad.Util;
using System.Globalization;

namespace Quest.Toad.Oracle
{
	public class OracleETLProvider : ToadETLProvider
	{
		public OracleETLProvider(string type, IETLDatabaseAccess databaseAccess)
			: base(type, databaseAccess)
		{
		}

		/// <summary>
		/// Use the connection information to create a connection and add sampling statements.
		/// These are Toad ETL providers specific to the data provider
		/// </summary>
		protected override IETLStep RewriteOutputSelection(ProfilingOptions options, IETLStep outputStep)
		{
			// Both sampling branches handle only QueryOutput steps; any other step, or an empty
			// rewrite result, falls through to the base implementation at the end.
			if (options.SampleType == ProfilingSampleType.FirstRows)
			{
				QueryOutput queryOutput = outputStep as QueryOutput;
				if (queryOutput != null)
				{
					string error;
					Connection conn = ToadETLDatabaseAccess.CreateConnection(queryOutput.Connection, out error);
					// Here the sample size is a row count: a SampleSize of 50 yields the filter
					// "WHERE ROWNUM <= 50". The invariant culture keeps group separators out of
					// the SQL.
					string rewritenSql = ETLManager.RewriteSql(conn, error, queryOutput.Sql, string.Format("WHERE ROWNUM <= {0}", (options.SampleSize).ToString(CultureInfo.InvariantCulture)), null, null, null);
					if (!string.IsNullOrEmpty(rewritenSql))
					{
						// The step is changed in place and returned, so the caller's step object
						// now carries the sampled SQL.
						queryOutput.Sql = rewritenSql;
						return queryOutput;
					}
				}
			}
			else if (options.SampleType == ProfilingSampleType.RandomSample)
			{
				QueryOutput queryOutput = outputStep as QueryOutput;
				if (queryOutput != null)
				{
					string error;
					Connection conn = ToadETLDatabaseAccess.CreateConnection(queryOutput.Connection, out error);
					try
					{
						// A probe query: if DBMS_RANDOM cannot be called on this connection, the
						// random sample is reported as NotSupportedException before any rewriting
						// happens.
						conn.Execute("SELECT DBMS_RANDOM.VALUE FROM DUAL");
					}
					catch
					{
						throw new NotSupportedException();
					}
					// Here SampleSize is a percentage: 10 gives the row filter "WHERE
					// DBMS_RANDOM.VALUE <= 0.1" and the clause "SAMPLE(10)". The last delegate
					// accepts only tables that have no alias, whose parsed type is TABLE and whose
					// schema is not SYS.
					string rewritenSql = ETLManager.RewriteSql(conn, error, queryOutput.Sql,
						string.Format("WHERE DBMS_RANDOM.VALUE <= {0}", (options.SampleSize/100.0).ToString(CultureInfo.InvariantCulture)),
						string.Format("SAMPLE({0})", options.SampleSize.ToString(CultureInfo.InvariantCulture)), null, delegate(TableName table) { return string.IsNullOrEmpty(table.Alias) && table.Trl.Parser.Type == "TABLE" && table.Trl.Parser.Schema != "SYS"; });
					if (!string.IsNullOrEmpty(rewritenSql))
					{
						queryOutput.Sql = rewritenSql;
						return queryOutput;
					}
				}
			}

			return base.RewriteOutputSelection(options, outputStep);
		}

		/// <summary>
		/// Oracle specific code - Error Handling Functions, TO_NUMBER will return null if will error
		/// Using REGEX work more effectively than REGEX_LIKE
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateConvertType(Connection connection, ETLSqlStatement.SelectItem selectItem, ConvertTypeStep step)
		{
			string expression = string.Empty;
			// Integer targets go through TO_NUMBER and then CAST AS INTEGER, which rounds. Without
			// Round the value is first cut with TRUNC(..., 0), so '3.7' becomes 4 with Round and 3
			// without.
			if (ConvertTypeStep.IsInt(step.TargetType))
			{
				// With InvalidToNull, a CASE guard passes the value to TO_NUMBER only when the
				// trimmed text matches the numeric pattern and yields NULL otherwise, so bad rows
				// become NULL instead of raising a conversion error.
				if (step.InvalidToNull)
				{
					if (step.Round)
						expression = string.Format("CAST(TO_NUMBER((CASE WHEN REGEXP_LIKE(TRIM({0}), '{1}') THEN {0} ELSE NULL END)) AS INTEGER)",selectItem.Expression, "^(+|-)?[0-9]+.?[0-9]*$");
					else
						expression = string.Format("CAST(TO_NUMBER(TRUNC((CASE WHEN REGEXP_LIKE(TRIM({0}), '{1}') THEN {0} ELSE NULL END), 0)) AS INTEGER)",selectItem.Expression, "^(+|-)?[0-9]+.?[0-9]*$");
				}
				else
				{
					if (step.Round)
						expression = string.Format("CAST(TO_NUMBER({0}) AS INTEGER)", selectItem.Expression);
					else
						expression = string.Format("CAST(TO_NUMBER(TRUNC({0}, 0)) AS INTEGER)", selectItem.Expression);
				}
			}
			else if (ConvertTypeStep.IsDouble(step.TargetType))
			{
				if (step.InvalidToNull)
				{
					expression = string.Format("TO_NUMBER((CASE WHEN REGEXP_LIKE(TRIM({0}), '{1}') THEN {0} ELSE NULL END))", selectItem.Expression, "^(+|-)?[0-9]+.?[0-9]*$");
				}
				else
				{
					// Without the guard, one non-numeric value makes TO_NUMBER fail for the whole
					// query.
					expression = string.Format("TO_NUMBER({0})", selectItem.Expression);
				}
			}
			else if (step.TargetType == typeof(DateTime))
			{
				// TO_DATE gets no mask, so the text must match the session's default date format.
				expression = string.Format("TO_DATE({0})", selectItem.Expression);
			}
			else
			{
				// Only integer, floating and DateTime targets are translated; any other target
				// type stops SQL generation.
				throw new NotSupportedException();
			}

			return new ETLSqlStatement.SelectItem { Expression = expression, Name = selectItem.Name };
		}

		/// <summary>
		/// Case Insensitive Regex
		/// </summary>
		protected override string GenerateCaseInsensetiveRegexpLike(Connection connection, string columnName, string regex)
		{
			// The connection's scheme quotes the regex, and its backslashes are spliced in as
			// CHR(92). The third REGEXP_LIKE argument 'i' makes the match ignore case.
			return String.Format("REGEXP_LIKE({0},{1},'i')", columnName, QuoteBackslash(connection.Scheme.Quote(connection, regex)));
		}

		/// <summary>
		/// Oracle specific code, Trim function to mimic the behavior of our normal trim with non-alphanumeric values.
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateTrim(Connection connection, ETLSqlStatement.SelectItem selectItem, TrimStep.TrimType trimType)
		{
			string expression = selectItem.Expression;
			// When LeadingSpace, TrailingSpace and RemoveNonPrintable are all set, one expression
			// does the work. Runs of whitespace, matched by the regex CHR(92) || 's+' builds,
			// become single spaces, and then TRIM removes the ends.
			if ((trimType & (TrimStep.TrimType.LeadingSpace | TrimStep.TrimType.TrailingSpace | TrimStep.TrimType.RemoveNonPrintable)) == (TrimStep.TrimType.LeadingSpace | TrimStep.TrimType.TrailingSpace | TrimStep.TrimType.RemoveNonPrintable))
			{
				expression = string.Format(@"TRIM(REGEXP_REPLACE({0} , CHR(92) || 's+', ' '))", expression);
			}
			else
			{
				// Both space flags together use TRIM, and a single flag uses LTRIM or RTRIM.
				// RemoveNonPrintable then wraps the result, so Leading plus RemoveNonPrintable
				// gives REGEXP_REPLACE(LTRIM(x), ...).
				if ((trimType & (TrimStep.TrimType.LeadingSpace | TrimStep.TrimType.TrailingSpace)) == (TrimStep.TrimType.LeadingSpace | TrimStep.TrimType.TrailingSpace))
				{
					expression = string.Format("TRIM({0})", expression);
				}
				else
				{
					if ((trimType & TrimStep.TrimType.LeadingSpace) == TrimStep.TrimType.LeadingSpace)
					{
						expression = string.Format("LTRIM({0})", expression);
					}

					if ((trimType & TrimStep.TrimType.TrailingSpace) == TrimStep.TrimType.TrailingSpace)
					{
						expression = string.Format("RTRIM({0})", expression);
					}
				}

				if ((trimType & TrimStep.TrimType.RemoveNonPrintable) == TrimStep.TrimType.RemoveNonPrintable)
				{
					expression = string.Format(@"REGEXP_REPLACE({0} , CHR(92) || 's+', ' ')", expression);
				}
			}

			// Strip is tested apart from the other flags and wraps the result last. It deletes
			// every run of the control characters chr(1) through chr(31).
			if ((trimType & TrimStep.TrimType.Strip) == TrimStep.TrimType.Strip)
			{
				expression = string.Format(@"REGEXP_REPLACE({0} , '[' || chr(1) || '-' || chr(31) || ']+', '')", expression);
			}
			return new ETLSqlStatement.SelectItem() { Expression = expression, Name = selectItem.Name };
		}



		/// <summary>
		/// Oracle specific code, Convert .NET Format to a String Format Type that work on Oracle
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateFormat(Connection connection, ETLSqlStatement.SelectItem selectItem, IFormatInfo formatInfo)
		{
			// GetSQLFormatClause is public static and needs no connection; only the expression
			// changes and the column keeps its name.
			return new ETLSqlStatement.SelectItem() { Expression = GetSQLFormatClause(selectItem.Expression, formatInfo), Name = selectItem.Name };
		}

		/// <summary>
		/// This function updates and converts all the date format strings to Oracle-style format.
		/// For eg: Replaces y with Y
		/// </summary>
		private static string UpdateDateFormat(string sqlFormatString)
		{

			// Rules run in a fixed order, and each Replace changes every occurrence. For example,
			// "M/d/yyyy" becomes "MM/DD/YYYY".
			if (sqlFormatString.Contains("y"))
				sqlFormatString = sqlFormatString.Replace("y", "Y");

			// The else-if chain replaces only the longest month form present, so MMMM is not also
			// handled by the MMM or M rules.
			if (sqlFormatString.Contains("MMMM"))
				sqlFormatString = sqlFormatString.Replace("MMMM", "Month");
			else if (sqlFormatString.Contains("MMM"))
				sqlFormatString = sqlFormatString.Replace("MMM", "Mon");
			else if (sqlFormatString.Contains("MM"))
				sqlFormatString = sqlFormatString.Replace("MM", "MM");
			else if (sqlFormatString.Contains("M"))
				sqlFormatString = sqlFormatString.Replace("M", "MM");

			// dddd and ddd become Day and Dy before the dd and d checks run. Those names start
			// with a capital D, so the later lowercase rules leave them alone.
			if (sqlFormatString.Contains("dddd"))
				sqlFormatString = sqlFormatString.Replace("dddd", "Day");
			else if (sqlFormatString.Contains("ddd"))
				sqlFormatString = sqlFormatString.Replace("ddd", "Dy");

			if (sqlFormatString.Contains("dd"))
				sqlFormatString = sqlFormatString.Replace("dd", "DD");
			else if (sqlFormatString.Contains("d"))
				sqlFormatString = sqlFormatString.Replace("d", "DD");

			// A named day or month gets the FM prefix. Tracing "dddd, MMMM d, yyyy": y becomes Y,
			// MMMM becomes Month, dddd becomes Day and the lone d becomes DD, giving "FMDay, Month
			// DD, YYYY".
			if (sqlFormatString.Contains("Day") || sqlFormatString.Contains("Mon"))
				sqlFormatString = string.Format("FM{0}", sqlFormatString);

			return sqlFormatString;
		}

		/// <summary>
		/// This function updates and converts all the time format strings to Oracle-style format.
		/// For eg: Replaces H with HH
		/// </summary>
		private static string UpdateTimeformat(string sqlFormatString)
		{
			// Each unit (hours, minutes, seconds, AM/PM) takes only the first matching branch.
			// Single-letter forms are recognized only next to a ':', '.' or space.
			if (sqlFormatString.Contains("HH"))
				sqlFormatString = sqlFormatString.Replace("HH", "HH24");
			else if (sqlFormatString.Contains("H:") || sqlFormatString.Contains(" H"))
				sqlFormatString = sqlFormatString.Replace("H", "HH24");
			else if (sqlFormatString.Contains("hh"))
				sqlFormatString = sqlFormatString.Replace("hh", "HH12");
			else if (sqlFormatString.Contains("h:") || sqlFormatString.Contains(" h"))
				sqlFormatString = sqlFormatString.Replace(" h", " HH12").Replace("h:", "HH12:");

			// Minutes map to MI because MM in an Oracle mask means month.
			if (sqlFormatString.Contains("mm"))
				sqlFormatString = sqlFormatString.Replace("mm", "MI");
			else if (sqlFormatString.Contains("m:") || sqlFormatString.Contains(":m"))
				sqlFormatString = sqlFormatString.Replace("m", "MI");

			if (sqlFormatString.Contains("ss"))
				sqlFormatString = sqlFormatString.Replace("ss", "SS");
			else if (sqlFormatString.Contains("s.") || sqlFormatString.Contains(":s"))
				sqlFormatString = sqlFormatString.Replace("s", "SS");

			// Both tt and a lone t become the AM meridian marker.
			if (sqlFormatString.Contains("tt"))
				sqlFormatString = sqlFormatString.Replace("tt", "AM");
			else if (sqlFormatString.Contains(" t"))
				sqlFormatString = sqlFormatString.Replace("t", "AM");

			return sqlFormatString;
		}

		/// <summary>
		/// This function converts the format clause to an Oracle-style format.
		/// </summary>
		public static string GetSQLFormatClause(string expression, IFormatInfo formatInfo)
		{
			// isUSLanguage is true only when the format info asks for the US English locale and
			// the current culture's name is not "us-en". It adds NLS_DATE_LANGUAGE = 'AMERICAN' to
			// TO_CHAR calls that print day or month names, and it switches number masks to literal
			// ',' and '.'.
			var isUSLanguage = !(CultureInfo.CurrentCulture.Name.Equals("us-en", StringComparison.InvariantCultureIgnoreCase)) && formatInfo.UseUSEnglishLocale;
			// Until a case replaces it, sqlFormatString holds the .NET format string. A FormatType
			// with no case below is returned as that string, with only the final space replacement
			// applied.
			var sqlFormatString = formatInfo.GetDotNetFormatString();
			var digitformat = string.Empty;
			// The numeric cases use numberFormatInfo without a null check, so they need
			// FormatProvider to be a NumberFormatInfo.
			var numberFormatInfo = formatInfo.FormatProvider as NumberFormatInfo;

			switch (formatInfo.FormatType)
			{
				case FormatType.DateTime:
					{
						// The standard .NET patterns D and d map to Oracle's long and short date
						// masks, DL and DS; only DL gets the language setting.
						if (formatInfo.FormatString == "D")
							sqlFormatString = isUSLanguage ? string.Format("TO_CHAR({0},'DL', 'NLS_DATE_LANGUAGE = ''AMERICAN'' ')", expression) : string.Format("TO_CHAR({0},'DL')", expression);
						else if (formatInfo.FormatString == "d")
							sqlFormatString = string.Format("TO_CHAR({0},'DS')", expression);
						else
						{
							sqlFormatString = UpdateDateFormat(sqlFormatString);
							// Only masks that got the FM prefix, which are the ones printing day
							// or month names, receive the date-language parameter.
							if (sqlFormatString.StartsWith("FM"))
								sqlFormatString = isUSLanguage ? string.Format("TO_CHAR({0},'{1}', 'NLS_DATE_LANGUAGE = ''AMERICAN'' ')", expression, sqlFormatString) : string.Format("TO_CHAR({0},'{1}')", expression, sqlFormatString);
							else
								sqlFormatString = string.Format("TO_CHAR({0},'{1}')", expression, sqlFormatString);
						}
					}
					break;
				case FormatType.Time:
					{
						// T and t map to fixed 12-hour masks, with seconds and without.
						if (formatInfo.FormatString == "T")
							sqlFormatString = string.Format("TO_CHAR({0},'HH12:MI:SS AM')", expression);
						else if (formatInfo.FormatString == "t")
							sqlFormatString = string.Format("TO_CHAR({0},'HH12:MI AM')", expression);
						else
						{
							sqlFormatString = UpdateTimeformat(sqlFormatString);
							sqlFormatString = string.Format("TO_CHAR({0},'{1}')", expression, sqlFormatString);
						}
					}
					break;
				case FormatType.DateTimeCombined:
					{
						// G becomes the short date and short time masks, DS TS. g joins the short
						// date to a separate HH12:MI AM rendering with a space.
						if (formatInfo.FormatString == "G")
							sqlFormatString = string.Format("TO_CHAR({0},'DS TS')", expression);
						else if (formatInfo.FormatString == "g")
							sqlFormatString = string.Format("TO_CHAR({0},'DS') || ' ' || TO_CHAR({0},'HH12:MI AM')", expression);
						else
						{
							sqlFormatString = UpdateDateFormat(sqlFormatString);
							sqlFormatString = UpdateTimeformat(sqlFormatString);


							if (sqlFormatString.StartsWith("FM"))
							{
								//Break up to the first "HH"
								var firstTimeFormatIndex = sqlFormatString.IndexOf("HH");
								// The mask is cut at the first HH. "FMDay, Month DD, YYYY HH12:MI
								// AM" becomes TO_CHAR(x,'FMDay, Month DD, YYYY') || ' ' ||
								// TO_CHAR(x, 'HH12:MI AM'), with the date half's trailing space
								// trimmed. With no HH the mask stays whole.
								if (firstTimeFormatIndex > 0)
								{
									var dateFormatString = sqlFormatString.Remove(firstTimeFormatIndex);
									// The date half is a prefix of the mask, so removing its text
									// leaves the time part.
									var timeFormatString = sqlFormatString.Replace(dateFormatString, "");
									sqlFormatString = isUSLanguage ? string.Format("TO_CHAR({0},'{1}', 'NLS_DATE_LANGUAGE = ''AMERICAN'' ') || ' ' || TO_CHAR({0}, '{2}')", expression, dateFormatString.TrimEnd(), timeFormatString) : string.Format("TO_CHAR({0},'{1}') || ' ' || TO_CHAR({0}, '{2}')", expression, dateFormatString.TrimEnd(), timeFormatString);
								}
								else
									sqlFormatString = isUSLanguage ? string.Format("TO_CHAR({0},'{1}', 'NLS_DATE_LANGUAGE = ''AMERICAN'' ')", expression, sqlFormatString) : string.Format("TO_CHAR({0},'{1}')", expression, sqlFormatString);
							}
							else
								sqlFormatString = string.Format("TO_CHAR({0},'{1}')", expression, sqlFormatString);
						}
					}
					break;
				case FormatType.FixedType:
					{
						// The digit mask is built from the group sizes: sizes {3,2} give "999" and
						// "99" joined by the culture's separator. With exactly one group size, a
						// fixed mask of thirteen groups is used instead. It ends in 990, so a zero
						// is kept before the decimal point, as in 0.50, and it uses G or ',' as
						// separator.
						digitformat = string.Join(numberFormatInfo.NumberGroupSeparator, numberFormatInfo.NumberGroupSizes.Select(group => new string('9', group)));
						if (numberFormatInfo.NumberGroupSizes.Length == 1)
						{
							digitformat = string.Format("999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}990", isUSLanguage ? "," : "G");
						}

						// Decimal places add D, or '.' for US, and one 9 per digit, so two digits
						// give "...990D99". Zero digits add nothing, so TO_CHAR rounds to an
						// integer.
						sqlFormatString = string.Format("{0}{1}{2}", digitformat,
							numberFormatInfo.NumberDecimalDigits == 0 ? string.Empty : isUSLanguage ? "." : "D",
							numberFormatInfo.NumberDecimalDigits == 0 ? string.Empty : new string('9', numberFormatInfo.NumberDecimalDigits)
							);

						// NLS_NUMERIC_CHARACTERS names the decimal character and then the group
						// character, so the culture's own pair stands in for D and G. TRIM removes
						// the padding TO_CHAR puts before the number.
						if (isUSLanguage)
							sqlFormatString = string.Format("TRIM(TO_CHAR({0},'{1}', 'NLS_NUMERIC_CHARACTERS = ''.,'''))", expression, sqlFormatString);
						else
							sqlFormatString = string.Format("TRIM(TO_CHAR({0},'{1}','NLS_NUMERIC_CHARACTERS = ''{2}{3}'''))", expression, sqlFormatString, numberFormatInfo.NumberDecimalSeparator, numberFormatInfo.NumberGroupSeparator);
					}
					break;
				case FormatType.CurrencyType:
					{
						digitformat = string.Join(numberFormatInfo.CurrencyGroupSeparator, numberFormatInfo.CurrencyGroupSizes.Select(group => new string('9', group)));
						if (numberFormatInfo.CurrencyGroupSizes.Length == 1)
						{
							digitformat = string.Format("999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}990", isUSLanguage ? "," : "G");
						}

						sqlFormatString = string.Format("{0}{1}{2}", digitformat,
							numberFormatInfo.CurrencyDecimalDigits == 0 ? string.Empty : isUSLanguage ? "." : "D",
							numberFormatInfo.CurrencyDecimalDigits == 0 ? string.Empty : new string('9', numberFormatInfo.CurrencyDecimalDigits)
							);

						// For US the '$' goes into the mask itself. Otherwise
						// CurrencyPositivePattern places the culture's symbol: 0 as a prefix, 1 as
						// a suffix, 2 as a prefix plus space, 3 as a space plus suffix; any other
						// value adds no symbol.
						if (isUSLanguage)
							sqlFormatString = string.Format("TRIM(TO_CHAR({0},'${1}', 'NLS_NUMERIC_CHARACTERS = ''.,'''))", expression, sqlFormatString);
						else
						{
							sqlFormatString = string.Format("TRIM(TO_CHAR({0},'{1}','NLS_NUMERIC_CHARACTERS = ''{2}{3}'' '))", expression, sqlFormatString, numberFormatInfo.CurrencyDecimalSeparator, numberFormatInfo.CurrencyGroupSeparator);
							switch (numberFormatInfo.CurrencyPositivePattern)
							{
								case 0:
									sqlFormatString = string.Format("'{0}'||{1}", numberFormatInfo.CurrencySymbol, sqlFormatString);
									break;
								case 1:
									sqlFormatString = string.Format("{1}||'{0}'", numberFormatInfo.CurrencySymbol, sqlFormatString);
									break;
								case 2:
									sqlFormatString = string.Format("'{0} '||{1}", numberFormatInfo.CurrencySymbol, sqlFormatString);
									break;
								case 3:
									sqlFormatString = string.Format("{1}||' {0}'", numberFormatInfo.CurrencySymbol, sqlFormatString);
									break;
							}
						}
					}
					break;
				case FormatType.PercentType:
					{
						digitformat = string.Join(numberFormatInfo.PercentGroupSeparator, numberFormatInfo.PercentGroupSizes.Select(group => new string('9', group)));
						if (numberFormatInfo.PercentGroupSizes.Length == 1)
						{
							digitformat = string.Format("999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}999{0}990", isUSLanguage ? "," : "G");
						}

						sqlFormatString = string.Format("{0}{1}{2}", digitformat,
							numberFormatInfo.PercentDecimalDigits == 0 ? string.Empty : isUSLanguage ? "." : "D",
							numberFormatInfo.PercentDecimalDigits == 0 ? string.Empty : new string('9', numberFormatInfo.PercentDecimalDigits)
							);

						// The value is multiplied by 100 first, so 0.25 prints as 25 before the
						// percent symbol is added.
						if (isUSLanguage)
							sqlFormatString = string.Format("TO_CHAR( ({0} * 100),'{1}',  'NLS_NUMERIC_CHARACTERS = ''.,''')", expression, sqlFormatString);

						else
							sqlFormatString = string.Format("TO_CHAR( ({0} * 100),'{1}','NLS_NUMERIC_CHARACTERS = ''{2}{3}''')", expression, sqlFormatString, numberFormatInfo.PercentDecimalSeparator, numberFormatInfo.PercentGroupSeparator);

						// PercentPositivePattern places the symbol: 0 as "n %", 1 as "n%", 2 as
						// "%n", 3 as "% n". Any other value leaves the symbol out.
						switch (numberFormatInfo.PercentPositivePattern)
						{
							case 0:
								sqlFormatString = string.Format(@"CONCAT({1}, ' {0}')", numberFormatInfo.PercentSymbol, sqlFormatString);
								break;
							case 1:
								sqlFormatString = string.Format(@"CONCAT({1}, '{0}')", numberFormatInfo.PercentSymbol, sqlFormatString);
								break;
							case 2:
								sqlFormatString = string.Format("CONCAT('{0}', {1})", numberFormatInfo.PercentSymbol, sqlFormatString);
								break;
							case 3:
								sqlFormatString = string.Format("CONCAT('{0} ', {1})", numberFormatInfo.PercentSymbol, sqlFormatString);
								break;
						}
					}
					break;
			}
			// Character 160 is the non-breaking space some cultures use as their group separator;
			// it becomes a plain space in the finished SQL.
			sqlFormatString = sqlFormatString.Replace(Convert.ToChar(160), ' ');

			return sqlFormatString;
		}

		/// <summary>
		/// Oracle specific code, for regex replace.
		/// Have to compensate that Oracle trims columns where ACS do not trim.
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateRegexReplace(Connection connection, ETLSqlStatement.SelectItem selectItem, string search, string replace, bool caseSensitive)
		{
			// This is checked before quoting. An empty, null or whitespace-only search makes the
			// column lose its trailing whitespace before matching.
			bool columnWhitespacePattern = string.IsNullOrWhiteSpace(search);

			search = QuoteBackslash(connection.Scheme.Quote(connection, search));
			replace = QuoteBackslash(connection.Scheme.Quote(connection, replace));

			string matchParam;
			if (caseSensitive)
			{
				matchParam = "c";
			}
			else
			{
				matchParam = "i";
			}

			string columnExpression = columnWhitespacePattern ? TrimColumnExpression(selectItem.Expression) : selectItem.Expression;

			// Arguments 1 and 0 start at the first character and replace every occurrence; 'c' or
			// 'i' picks case-sensitive or case-insensitive matching.
			return new ETLSqlStatement.SelectItem { Expression = string.Format("REGEXP_REPLACE({0},{1},{2},1,0,'{3}')", columnExpression, search, replace, matchParam), Name = selectItem.Name };
		}

		/// <summary>
		/// Convert the value to a String Format. Oracle specific
		/// </summary>
		protected override string ConvertToString(string value)
		{
			// GenerateStringReplace uses this so that NVL compares a character value with the
			// replacement text.
			return string.Format("TO_CHAR({0})", value);
		}

		/// <summary>
		/// Oracle-specific to handle the backslash in pattern to replace and the pattern to replaced with
		/// </summary>
		private string QuoteBackslash(string quote)
		{
			// Each backslash closes the literal, appends CHR(92) and reopens it. For example,
			// 'a\b' becomes 'a'||CHR(92)||'b'.
			string escapedQuote = quote.Replace(@"\", "'||CHR(92)||'");

			// The cleanup removes empty-literal joins at both ends and in the middle. A literal
			// holding two backslashes first becomes ''||CHR(92)||''||CHR(92)||''; cutting both
			// ends and collapsing the inner ||''|| leaves CHR(92)||CHR(92).
			if (escapedQuote.StartsWith("''||"))
				escapedQuote = escapedQuote.Substring(4);

			if (escapedQuote.EndsWith("||''"))
				escapedQuote = escapedQuote.Substring(0, escapedQuote.Length - 4);

			return escapedQuote.Replace("||''||", "||");
		}

		/// <summary>
		/// Trim specifically for Regex Where Pattern is whitespace
		/// </summary>
		private string TrimColumnExpression(string expression)
		{
			// TRIM(TRAILING FROM x) removes trailing spaces only; leading spaces stay.
			string expressionText = string.Format("TRIM(TRAILING FROM {0})", expression);
			return expressionText;
		}

		/// <summary>
		/// Oracle-Specific to mimic ACS's Sting Replace behavior 
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateStringReplace(Connection connection, ETLSqlStatement.SelectItem selectItem, string search, string replace, bool caseSensitive)
		{
			// The unquoted replacement is kept for the case-insensitive path, because
			// GenerateRegexReplace quotes its arguments itself.
			string rawReplace = replace;
			replace = QuoteBackslash(connection.Scheme.Quote(connection, replace));
			// A null search means NULL values are replaced: NVL yields the replacement when the
			// column, as text, is NULL.
			if (search == null)
			{
				return new ETLSqlStatement.SelectItem() { Expression = string.Format("NVL({0},{1})", ConvertToString(selectItem.Expression), replace), Name = selectItem.Name };
			}
			if (caseSensitive)
			{
				// Case-sensitive replacement uses plain REPLACE. When the search is blank it
				// applies the same trailing trim as the regex path.
				string columnExpression = string.IsNullOrWhiteSpace(search) ? TrimColumnExpression(selectItem.Expression) : selectItem.Expression;
				search = QuoteBackslash(connection.Scheme.Quote(connection, search));

				return new ETLSqlStatement.SelectItem() { Expression = string.Format("REPLACE({0},{1},{2})", columnExpression, search, replace), Name = selectItem.Name };
			}

			// Case-insensitive replacement goes through the regex path. The search text is turned
			// into a literal regex, and backslashes in the replacement are doubled so
			// REGEXP_REPLACE keeps them literal instead of reading back-references.
			return GenerateRegexReplace(connection, selectItem, PatternConversion.LiteralToRegex(search), rawReplace.Replace(@"\", @"\\"), false);
		}

		/// <summary>
		/// Oracle Specific Rename Column to skip the as Statement.  Can't handle Alias.
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateRenameColumn(Connection connection, ETLSqlStatement.SelectItem selectItem, string newColName)
		{
			// Only the Name changes; the expression passes through unchanged.
			return new ETLSqlStatement.SelectItem() { Expression = string.Format("{0}", selectItem.Expression), Name = newColName };
		}

		/// <summary>
		/// Oracle and Greenplum Specific - Can't handle the split column
		/// </summary>
		protected override ETLSqlStatement.SelectItem GenerateSplitExpression(Connection connection, int i, SplitExpression splitExpression)
		{
			// Every split request fails, so split-column steps cannot produce SQL with this
			// provider.
			throw new NotSupportedException("Split column not supported");
		}

		/// <summary>
		/// Oracle-Specific to handle inner join SQL.  Same issue as Greenplum, can't have an "a.""b"""
		/// </summary>
		protected override string ProfileRelationshipSql(Connection connection, TrlRelation relation)
		{
			return ProfileRelationshipSqlJoin(true, connection, relation);
		}

		/// <summary>
		/// Can the data source support ETL processing
		/// Intial implementation covers all data soruces, Necessary to stop source from doing full processing
		/// </summary>
		protected override bool SupportsETLSqlGeneration(IConnection connection)
		{
			// Returns true for every connection, so ETL SQL generation is always attempted.
			return true;
		}

		/// <summary>
		/// Oracle-Specific to get the Date Constant
		/// </summary>
		public override string SelectDateConstant(IConnection connection, DateTime dateTime)
		{
			// Components are written without zero padding, so month 3 and minute 5 appear as 3 and
			// 5, which this mask accepts. Milliseconds are dropped, and the numbers are formatted
			// with the current culture.
			return string.Format("TO_DATE('{0}-{1}-{2} {3}:{4}:{5}', 'YYYY-MM-DD HH24:MI:SS')", dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
		}
	}
}
