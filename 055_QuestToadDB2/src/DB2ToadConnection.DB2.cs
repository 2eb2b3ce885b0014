using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Text.RegularExpressions;

using IBM.Data.DB2;
using IBM.Data.DB2Types;

using Microsoft.Win32;

using Quest.FastData;
using Quest.Toad.DB2.Types;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Db;
using Quest.Toad.Map;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
    #region DB2ToadConnection Class

    public sealed partial class DB2ToadConnection : Connection, IDB2ToadConnection
    {
        /// <summary>
        /// Determines the version of the connected DB2 server
        /// </summary>
        /// <returns>DatabaseVersion</returns>
        protected override DatabaseVersion DatabaseVersion()
        {
            // Only the first entry of the shared check arrays guards version detection, so
            // concurrent callers wait here and the probe runs at most once until the flag is set.
            lock (DB2CheckObjects[0])
            {
                // Once the flag is set, later calls skip every probe query and return the cached
                // db2Version unchanged.
                if (!DB2Checked[0])
                {
                    DB2Connection dbCon = (DB2Connection)Db(Quest.Toad.Db.ConnectionType.Default);
                    try
                    {
                        if( Type == LOG_MODULE )
                        {
                            db2Version = new Quest.Toad.Db.DatabaseVersion( dbCon.ServerVersion );
                            DB2Checked[0] = true;
                        }
                        else
                        {
                            // The major level is read from the first two characters of
                            // ServerVersion, so a string shorter than two characters or with
                            // non-digits there throws before any probe runs.
                            int major = int.Parse(dbCon.ServerVersion.Substring(0, 2));

                            // For levels above 11 the version is overridden to 11.1.0 only when
                            // the revision is below 5; otherwise db2Version is left alone and the
                            // fallback below takes ServerVersion as reported.
                            if (major > 11)
                            {
                                int modLevel = dbCon.ServerRevisionVersion;
                                if (modLevel < 5)
                                {
                                    db2Version = new Quest.Toad.Db.DatabaseVersion(11, 1, 0);
                                }
                            }
                            else if (major > 10)
                            {
                                // The statement is run only to see whether the server accepts it;
                                // any row read is thrown away, and only the failure path changes
                                // the version.
                                try
                                {
                                    using (IDbCommand cmd = dbCon.CreateCommand())
                                    {
                                        // A server that rejects this compatibility setting is
                                        // treated as older than 11.1, which the error check below
                                        // turns into 10.1.0.
                                        cmd.CommandText = @"SET CURRENT APPLICATION COMPATIBILITY = 'V11R1'";
                                        // The probe joins any transaction already open on this
                                        // connection, so it does not need a separate transaction.
                                        cmd.Transaction = GetExistingTransaction(dbCon);
                                        using (IDataReader rd = cmd.ExecuteReader())
                                        {
                                            if (rd.Read())
                                            {
                                                string version = rd.GetString(0).TrimEnd();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Only these two error markers in the message mean an older
                                    // server; any other exception is swallowed and leaves the
                                    // version to the ServerVersion fallback.
                                    if ((ex.Message.Contains("-4700")) || (ex.Message.Contains("56038") == true))
                                    {
                                        // an older version than 11.1 was found
                                        db2Version = new Quest.Toad.Db.DatabaseVersion(10, 1, 0);
                                    }
                                }
                            }
                            else if (major > 9)
                            {
                                // As with the probe above, success means nothing here; only the
                                // error changes the reported level.
                                try
                                {
                                    using (IDbCommand cmd = dbCon.CreateCommand())
                                    {
                                        // The WHERE 0 = 1 predicate returns no rows, so only the
                                        // column lookup is tested: a server without this column
                                        // fails with 42703 and is treated as older than 10.1.0.
                                        cmd.CommandText = @"SELECT STATEMENT FROM SYSIBM.SYSPACKSTMT WHERE 0 = 1";
                                        cmd.Transaction = GetExistingTransaction(dbCon);
                                        using (IDataReader rd = cmd.ExecuteReader())
                                        {
                                            if (rd.Read())
                                            {
                                                string version = rd.GetString(0).TrimEnd();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The match is on the exact "ERROR [42703]" text in the
                                    // message, so a provider that formats errors differently is
                                    // not caught and falls through to ServerVersion.
                                    if (ex.Message.Contains("ERROR [42703]"))
                                    {
                                        // an older version than 10.1.0 was found
                                        db2Version = new Quest.Toad.Db.DatabaseVersion(9, 1, 0);
                                    }
                                }
                            }
                            else if (major > 8)
                            {
                                // This probe asks for a special register that older servers
                                // reject; the value read is not used.
                                try
                                {
                                    using (IDbCommand cmd = dbCon.CreateCommand())
                                    {
                                        cmd.CommandText = @"SELECT CURRENT DECFLOAT ROUNDING MODE FROM SYSIBM.SYSDUMMY1";
                                        cmd.Transaction = GetExistingTransaction(dbCon);
                                        using (IDataReader rd = cmd.ExecuteReader())
                                        {
                                            if (rd.Read())
                                            {
                                                var result = rd.GetString(0).TrimEnd();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any message containing "4700" anywhere counts as the
                                    // older-server case and gives 8.1.
                                    if (ex.Message.Contains("4700"))
                                    {
                                        // an older version than 9.1.0 was found
                                        db2Version = new Quest.Toad.Db.DatabaseVersion(8, 1);
                                    }
                                }
                            }
                        }

                        // no version determined, use the server version
                        if (db2Version.Major == 0)
                        {
                            db2Version = new Quest.Toad.Db.DatabaseVersion(dbCon.ServerVersion);
                        }

                        // The flag is set even when the fallback was used, so a failed probe is
                        // not retried on later calls.
                        DB2Checked[0] = true;
                    }
                    finally
                    {
                        // Release runs in finally, so the pooled connection is returned even when
                        // parsing or a probe throws past the inner catches.
                        Release(dbCon);
                    }
                }
            }
            return db2Version;
        }

        /// <summary>
        /// Long description of the connection
        /// </summary>
        public override string Description
        {
            get
            {
                return ConnectOptions.DescriptionLong;
            }
        }

        /// <summary>
        /// The terminator is kept in the shared DB2 settings, so setting it here changes it for
        /// every DB2 connection, not only this one.
        /// </summary>
        public override string StatementTerminator
        {
            get { return DB2Settings.Instance.StatementTerminator; }
            set { DB2Settings.Instance.StatementTerminator = value; }
        }

        public override bool BatchSupported
        {
            get { return false; }
        }

        /// <summary>
        /// Batches are not supported, so the batch terminator is always null and assignments to it
        /// are ignored.
        /// </summary>
        public override string BatchTerminator
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Converts a DB2 value into a value expression suitable for generating a SQL statement.
        /// </summary>
        /// <param name="value">DB2 value</param>
        /// <param name="isString">Returns true if value is string type</param>
        /// <param name="valueAsString">Returns value expression</param>
        /// <param name="useCurrentLocale">Number format to use: current culture number format vs, invariant culture</param>
        /// <returns>true if the conversion is successful</returns>
        public override bool ValueToSQLLiteral(object value, out bool isString, out string valueAsString, bool useCurrentLocale)
        {
            isString = false;

            // The INullable check lets provider null structs such as a null DB2String count as SQL
            // null, the same as null and DBNull.
            INullable ValueAsINullable = value as INullable;

            // The invariant path uses the en-US number format, so the decimal separator is always
            // a period whatever the user's locale is.
            NumberFormatInfo nfi = useCurrentLocale ? CultureInfo.CurrentCulture.NumberFormat : new CultureInfo("en-US").NumberFormat;

            if (value == null || ((ValueAsINullable != null && ValueAsINullable.IsNull) || value is System.DBNull))
            {
                // Null values return true with a null literal, so callers must turn a null
                // valueAsString into the keyword null themselves.
                valueAsString = null;
            }
            else if (value is DB2String)
            {
                // String-like provider types return their raw value; no quoting or escaping is
                // done here, and isString tells the caller to add the quotes.
                DB2String str = (DB2String)value;
                valueAsString = str.Value;
                isString = true;
            }
            else if (value is DB2Clob)
            {
                DB2Clob dbc = (DB2Clob)value;
                valueAsString = dbc.Value;
                isString = true;
            }
            else if (value is DB2Xml)
            {
                DB2Xml xml = (DB2Xml)value;
                valueAsString = xml.GetString();
                isString = true;
            }
            else if (this.TryDateTimeColumnValue(value, out valueAsString, (ITrlDatatype)null, null, null, useCurrentLocale))
            {
                isString = true;
            }
            else if (this.TryDecimalNumber(value, out valueAsString, nfi))
            {
            }
            else
            {
                // Types not handled here go to the base conversion, which also sets isString and
                // the returned result.
                return base.ValueToSQLLiteral(value, out isString, out valueAsString, useCurrentLocale);
            }
            return true;
        }

        /// <summary>
        /// Converts a DB2 date value into a value expression suitable for generating a SQL statement.
        /// </summary>
        /// <param name="value">DB2 value</param>
        /// <param name="isString">Returns true if value is string type</param>
        /// <param name="valueAsString">Returns value expression</param>
        /// <returns>True if the conversion is successful</returns>
        public override bool DateValueToSQLLiteral(object value, out bool isString, out string valueAsString)
        {
            // Values that are not DateTime still return true, with an empty string and isString
            // false.
            isString = false;
            valueAsString = string.Empty;

            if (value is DateTime)
            {
                // Only the date part is written, in ISO form; for example 2024-03-05 14:30 becomes
                // "2024-03-05".
                valueAsString = ((DateTime)value).ToString("yyyy-MM-dd");
                isString = true;
            }
            return true;
        }

        /// <summary>
        /// Generates a SQL INSERT statement.  Assumes that a select statement was previously executed
        /// to generate a datatable for the <paramref name="row">row</paramref> argument.
        /// </summary>
        /// <param name="row">DataRow object.</param>
        /// <param name="builder">String builder</param>
        /// <param name="trlColumns">List of trl columns</param>
        /// <returns>true if build SQL insert statement is successful</returns>
        public override bool GenerateInsertValues(object row, StringBuilder builder, Quest.Toad.Trl.TrlCollection trlColumns)
        {
            // INSERT values use a comma between columns and single quotes around strings, as SQL
            // literals require.
            string optionsDelimiter = ",";
            string optionsQuoteChar = "'";

            return GenerateValues(optionsDelimiter, optionsQuoteChar, row, builder, trlColumns);
        }

        /// <summary>
        /// Converts a DB2 value list to a SQL value list, suitable for generating a SQL statement.
        /// </summary>
        /// <param name="optionsDelimiter">delimiterexpression for options</param>
        /// <param name="optionsQuoteChar">DB2 value quote char</param>
        /// <param name="row">DataRow object</param>
        /// <param name="builder">stringbuilder object</param>
        /// <param name="trlColumns">trlColumn object</param>
        /// <returns>true if the conversion is successful</returns>
        public bool GenerateValues(string optionsDelimiter, string optionsQuoteChar, object row, StringBuilder builder, Quest.Toad.Trl.TrlCollection trlColumns)
        {
            // Values are gathered in a local builder and only copied to the caller's builder on
            // success, so a failure part way through leaves the caller's builder unchanged.
            StringBuilder columns = new StringBuilder(2000);
            bool firstRow = true;

            #region C# verison
            // The row may be a DataRow or a FastRow; if it is neither, the FastRow access below
            // throws and the method returns false.
            DataRow rowDataRow = row as DataRow;
            FastRow rowFastRow = row as FastRow;
            try
            {
                int columnCount = (rowDataRow != null) ? rowDataRow.Table.Columns.Count : rowFastRow.Table.Columns.Count;
                FastColumn fc;
                for (int i = 0; i < columnCount; i++)
                {
                    // DataRow columns are wrapped in a FastColumn so both row kinds are read
                    // through the same ExtendedProperties lookup.
                    fc = (rowDataRow != null) ? new FastColumn((DataColumn)rowDataRow.Table.Columns[i]) : (FastColumn)rowFastRow.Table.Columns[i];
                    // Columns marked Exclude or skip get no value and no delimiter, so the output
                    // lines up only with a column list that skips the same columns.
                    if (fc.ExtendedProperties.ContainsKey("Exclude") || fc.ExtendedProperties.ContainsKey("skip"))
                        continue;

                    object dataValue = (rowDataRow != null) ? rowDataRow[i] : rowFastRow[i];
                    // The delimiter goes before every written value except the first; firstRow
                    // tracks written values, not the column index, because skipped columns write
                    // nothing.
                    if (!firstRow)
                        columns.Append(optionsDelimiter);
                    else
                        firstRow = false;

                    string valueAsString = null;
                    Type type = null;

                    if( dataValue != null )
                    {
                        // The plain ToString text is kept as the last-resort literal for types
                        // that no branch below handles.
                        valueAsString = dataValue.ToString();
                        type = dataValue.GetType();
                    }

                    // Null is checked first so a null provider struct never reaches the type
                    // branches, which would read its value.
                    if (dataValue is System.DBNull || (dataValue is INullable && ((INullable)dataValue).IsNull))
                    {
                        columns.Append("null");
                    }
                    else if (type == typeof(Boolean))
                    {
                        bool boolValue = (bool)dataValue;
                        // Booleans are written as the numbers 1 and 0, without quotes.
                        columns.Append(boolValue ? "1" : "0");
                    }
                    else if (type == typeof(string))
                    {
                        string prefix = string.Empty;
                        // Quotes are doubled, so O'Brien becomes 'O''Brien'; backslashes are
                        // doubled only when the value also contains a quote character.
                        if (valueAsString.IndexOf(optionsQuoteChar) != -1)
                        {
                            string replacementString = optionsQuoteChar + optionsQuoteChar;
                            valueAsString = valueAsString.Replace(optionsQuoteChar, replacementString).Replace("\\", "\\\\");
                        }
                        // The prefix is always empty, so the format gives just the quoted value.
                        columns.AppendFormat("{0}{1}{0}{2}", optionsQuoteChar, valueAsString, prefix);
                    }
                    else if (type == typeof(DB2String))
                    {
                        string prefix = string.Empty;
                        if (valueAsString.IndexOf(optionsQuoteChar) != -1)
                        {
                            string replacementString = optionsQuoteChar + optionsQuoteChar;
                            valueAsString = valueAsString.Replace(optionsQuoteChar, replacementString).Replace("\\", "\\\\");
                        }
                        columns.AppendFormat("{0}{1}{0}{2}", optionsQuoteChar, valueAsString, prefix);
                    }
                    else if (type == typeof(DB2Date) || type == typeof(DB2ToadDate))
                    {
                        // DB2ToadDate is converted to DB2Date so both date kinds are written by
                        // the same ToString formatting.
                        DB2Date dt;
                        if (type == typeof(DB2Date))
                        {
                            dt = (DB2Date)dataValue;
                        }
                        else
                        {
                            dt = (DB2Date)(DB2ToadDate)dataValue;
                        }
                        valueAsString = dt.ToString();
                        // all columns are quoted, quote this column if the datetimes are not quoted
                        if (valueAsString.IndexOf(optionsQuoteChar) != -1)
                        {
                            string replacementString = optionsQuoteChar + optionsQuoteChar;
                            valueAsString = valueAsString.Replace(optionsQuoteChar, replacementString);
                        }
                        columns.AppendFormat("{0}{1}{0}", optionsQuoteChar, valueAsString);
                    }
                    else if (type == typeof(DB2TimeStamp) || type == typeof(DB2ToadTimeStamp))
                    {
                        // The provider timestamp uses its own ToString, while the tool's timestamp
                        // type is written in IBM timestamp form.
                        if (type == typeof(DB2TimeStamp))
                        {
                            valueAsString = ((DB2TimeStamp)dataValue).ToString();
                        }
                        else
                        {
                            valueAsString = ((DB2ToadTimeStamp)dataValue).ToIBMTimeStampString();
                        }
                        // all columns are quoted, quote this column if the datetimes are not quoted
                        if (valueAsString.IndexOf(optionsQuoteChar) != -1)
                        {
                            string replacementString = optionsQuoteChar + optionsQuoteChar;
                            valueAsString = valueAsString.Replace(optionsQuoteChar, replacementString);
                        }
                        columns.AppendFormat("{0}{1}{0}", optionsQuoteChar, valueAsString);
                    }
                    else if (type == typeof(TimeSpan) || type == typeof(DB2ToadTime))
                    {
                        TimeSpan tm;
                        if (type == typeof(DB2ToadTime))
                        {
                            tm = (TimeSpan)(DB2ToadTime)dataValue;
                        }
                        else
                        {
                            tm = (TimeSpan)dataValue;
                        }
                        // TimeSpan.ToString gives hh:mm:ss, with a day part in front when the span
                        // is a day or longer, for example "1.02:03:04".
                        valueAsString = tm.ToString().TrimEnd();
                        // all columns are quoted, quote this column if the datetimes are not quoted
                        if (valueAsString.IndexOf(optionsQuoteChar) != -1)
                        {
                            string replacementString = optionsQuoteChar + optionsQuoteChar;
                            valueAsString = valueAsString.Replace(optionsQuoteChar, replacementString);
                        }
                        columns.AppendFormat("{0}{1}{0}", optionsQuoteChar, valueAsString);
                    }
                    else if (type == typeof(DateTime))
                    {
                        // Columns marked IsDate are written as a date only; other DateTime values
                        // keep microseconds, for example 2024-03-05 14:30:15.123456 becomes
                        // "2024-03-05-14.30.15.123456".
                        if (fc.ExtendedProperties.Contains("IsDate"))
                        {
                            string dateLiteral;
                            bool quoted;
                            this.DateValueToSQLLiteral(dataValue, out quoted, out dateLiteral);
                            valueAsString = dateLiteral;  
                        }
                        else
                        {
                            valueAsString = ((DateTime)dataValue).ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                        }

                        // all columns are quoted, quote this column if the datetimes are not quoted
                        if (valueAsString.IndexOf(optionsQuoteChar) != -1)
                        {
                            string replacementString = optionsQuoteChar + optionsQuoteChar;
                            valueAsString = valueAsString.Replace(optionsQuoteChar, replacementString);
                        }
                        columns.AppendFormat("{0}{1}{0}", optionsQuoteChar, valueAsString);
                    }
                    else if (dataValue is Byte[] || dataValue is DB2Binary || dataValue is DB2Blob)
                    {
                        columns.Append("null");
                    }
                    else if (this.TryDecimalNumber(dataValue, out string numberString, new CultureInfo("en-US").NumberFormat))
                    {
                        columns.Append(numberString);
                    }
                    else if (this.ValueToSQLLiteral(dataValue, out var isString, out string literalString, false))
                    {
                        if (isString)
                        {
                            // CLOB and XML literals come back unescaped, so their quotes are doubled
                            // before the literal is quoted.
                            if ((dataValue is DB2Clob || dataValue is DB2Xml) && literalString != null && literalString.IndexOf(optionsQuoteChar) != -1)
                            {
                                literalString = literalString.Replace(optionsQuoteChar, optionsQuoteChar + optionsQuoteChar);
                            }
                            columns.AppendFormat("{0}{1}{0}", optionsQuoteChar, literalString);
                        }
                        else
                        {
                            columns.AppendFormat("{0}", literalString != null ? literalString : "null");
                        }
                    }
                    else
                    {
                        // This is reached only when ValueToSQLLiteral returns false; the ToString
                        // text is written without quotes, and a null value appends nothing.
                        columns.Append(valueAsString);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception aborts the whole row and returns false, leaving the caller's
                // builder unchanged.
                return false;
            }
            #endregion

            builder.Append(columns.ToString());
            return true;
        }

        /// <summary>
        /// Determines if the value is a DateTime value and transforms it to a string format acceptable by this database source.
        /// </summary>
        /// <param name="value">Variable that is to be tested</param>
        /// <param name="dateTimeString">Output string value, possibly transformed from a DateTime value with the same useful information</param>
        /// <param name="columnTrl">TRL that represents the constraints of this column</param>
        /// <param name="dataType">Data Type of column</param>
        /// <param name="formatString">format if specified</param>
        /// <param name="useCurrentCulture">whether to use current culture date and time format</param>
        /// <returns>True if the value is a DateTimeValue, false if not, this is purely a logical value</returns>
        public override bool TryDateTimeColumnValue(object value, out string dateTimeString, ITrlDatatype columnTrl, string dataType, string formatString, bool useCurrentCulture)
        {
            dateTimeString = null;

            // Null and DBNull return true with a null string, so callers treat them as handled
            // date values.
            if (value == null || value.GetType() == typeof(DBNull) || value == DBNull.Value)
            {
                return true;
            }
            // "u" is the universal sortable pattern, for example "2024-03-05 14:30:15Z"; it
            // applies to the tool timestamp and base paths that take a format.
            if (String.IsNullOrEmpty(formatString))
            {
                // default format
                formatString = "u";
            }
            // A column TRL, when given, overrides the dataType argument.
            if (columnTrl != null)
            {
                dataType = columnTrl.Datatype;
            }
            if (value is DB2Date || value is DB2ToadDate)
            {
                // Tool date and time wrappers are converted to the provider types so each pair
                // shares one formatting path.
                DB2Date dt = (value is DB2Date) ? (DB2Date)value : (DB2Date)(DB2ToadDate)value;
                if (useCurrentCulture)
                {
                    dateTimeString = dt.ToString();
                }
                else
                {
                    dateTimeString = dt.Value.ToString("yyyy-MM-dd");
                }
            }
            else if (value is DB2Time || value is DB2ToadTime)
            {
                DB2Time tm = (value is DB2Time) ? (DB2Time)value : (DB2Time)(DB2ToadTime)value;
                if (useCurrentCulture)
                {
                    dateTimeString = tm.ToString();
                }
                else
                {
                    dateTimeString = tm.Value.ToString();
                }
            }
            else if (value is DB2ToadTimeStamp)
            {
                DB2ToadTimeStamp ts = (DB2ToadTimeStamp)value;
                if (useCurrentCulture)
                {
                    // formatString was defaulted above, so with the culture path this always
                    // formats with a pattern, "u" when none was given.
                    if (String.IsNullOrEmpty(formatString))
                    {
                        dateTimeString = ts.ToString();
                    }
                    else
                    {
                        dateTimeString = ts.ToString(formatString);
                    }
                }
                else
                {
                    dateTimeString = ts.ToIBMTimeStampString();
                }
            }
            else if (value is DB2TimeStamp)
            {
                DB2TimeStamp ts = (DB2TimeStamp)value;
                if (useCurrentCulture)
                {
                    dateTimeString = ts.Value.ToString();
                }
                else
                {
                    dateTimeString = ts.ToString();
                }
            }
            else if (value is DateTime)
            {
                // A DateTime without a declared type is formatted as a TIMESTAMP; only a declared
                // DATE, compared without case or trailing spaces, drops the time.
                string db2Type = !String.IsNullOrEmpty(dataType) ? dataType.TrimEnd().ToUpperInvariant() : "TIMESTAMP";
                if (db2Type == "DATE")
                {
                    if (useCurrentCulture)
                    {
                        // Culture formatting of plain DateTime is left to the base class; its
                        // return value is ignored and this method still returns true.
                        base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, formatString, useCurrentCulture);
                    }
                    else
                    {
                        dateTimeString = ((DateTime)value).ToString("yyyy-MM-dd");
                    }
                }
                else
                {
                    if (useCurrentCulture)
                    {
                        base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, formatString, useCurrentCulture);
                    }
                    else
                    {
                        dateTimeString = ((DateTime)value).ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                    }
                }
            }
            else
            {
                // Values that are not date-like go to the base class, whose result is returned as
                // is.
                return base.TryDateTimeColumnValue(value, out dateTimeString, columnTrl, dataType, formatString, useCurrentCulture);
            }

            return true;
        }

        /// <summary>
        /// Returns the method info for parsing a string into a value of type 'type'.  
        /// If custom parsing support beyond the standard methods are required, it 
        /// is implemented here and the MethodBase is returned
        /// </summary>
        /// <param name="type">value type</param>
        /// <returns>Method base</returns>
        protected override MethodBase GetCustomParseSupport(Type type)
        {
            // Parse(DB2String) is looked for first so provider types parse from the provider
            // string; then Parse(string), a string constructor, and last a DB2String constructor.
            MethodBase m = type.GetMethod("Parse", BindingFlags.Static | BindingFlags.Public, null,
                                            new Type[] { typeof(DB2String) }, null);
            if (m != null)
            {
                return m;
            }

            m = type.GetMethod("Parse", BindingFlags.Static | BindingFlags.Public, null,
                            new Type[] { typeof(string) }, null);
            if (m != null)
            {
                return m;
            }

            m = type.GetConstructor(new Type[] { typeof(string) });
            if (m != null)
            {
                return m;
            }

            // Returns null when none of the four is found.
            return type.GetConstructor(new Type[] { typeof(DB2String) });
        }

        /// <summary>
        /// Whether the variable being passed is a DateTime variable, or one derived from, both General .NET and DB2 values are checked.
        /// </summary>
        /// <param name="variable">Variable to be checked</param>
        /// <returns>True if the variable is a DateTime like value, false if it is not.</returns>
        public override bool IsDateTime(object variable)
        {
            // Both instances and Type objects are accepted, so callers can test a column's type or
            // a value with the same method.
            return (variable != null && (variable is DateTime ||
                                         variable is DB2Date || variable is DB2TimeStamp ||
                                         variable is DB2ToadDate || variable is DB2ToadTimeStamp ||
                                         variable is TimeSpan || variable is DB2Time ||
										 variable is DB2ToadTime ||
                                         (variable as Type) == typeof(DateTime) ||
                                         (variable as Type) == typeof(DB2Date) || (variable as Type) == typeof(DB2TimeStamp) ||
                                         (variable as Type) == typeof(DB2ToadDate) || (variable as Type) == typeof(DB2ToadTimeStamp) ||
                                         (variable as Type) == typeof(TimeSpan) ||
                                         (variable as Type) == typeof(DB2Time) ||
                                         (variable as Type) == typeof(DB2ToadTime)));
        }

        /// <summary>
        /// Whether the value of the type passed in is one not supported by this exporter.  The base class determines export exclusions by parsing the node configuration 
        /// file, this determines support for types that there are no overrides for, no examples from the past, or that no longer follow that pattern.
        /// </summary>
        /// <param name="type">Case insensitive, type in question</param>
        /// <returns>True if this type is not currently support both bidirectionally and in its entirety.</returns>
        public override bool IsUnsupportedExportType(string type)
        {
            // Matching is by substring, so variants like VARBINARY, VARGRAPHIC and DBCLOB-free
            // names containing GRAPHIC are all excluded; a null type throws.
            string typeUpper = type.ToUpperInvariant();

            if (typeUpper.Contains("BLOB") ||
                typeUpper.Contains("DATALINK") ||
                typeUpper.Contains("BINARY") ||
                typeUpper.Contains("GRAPHIC"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the value of the type passed in is one not supported by this exporter.  The base class determines export exclusions by parsing the node configuration 
        /// file, this determines support for types that there are no overrides for, no examples from the past, or that no longer follow that pattern.
        /// </summary>
        /// <param name="type">Case insensitive, type in question</param>
        /// <returns>True if this type is not currently support both bidirectionally and in its entirety.</returns>
        public override bool IsUnsupportedExportType(Type type)
        {
            // Byte[] is excluded for export, but the Type overload for import below does not list
            // it.
            if (type == typeof(DB2Binary) ||
                type == typeof(DB2Blob) ||
                type == typeof(Byte[]))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the value of the type passed in is one not supported by this importer.  The base class determines import exclusions by parsing the node configuration 
        /// file, this determines support for types that there are no overrides for, no examples from the past, or that no longer follow that pattern.
        /// </summary>
        /// <param name="type">Type in question</param>
        /// <returns>True if this type is not currently support both bidirectionally and in its entirety.</returns>
        public override bool IsUnsupportedImportType(string type)
        {
            // Same substring rules as the export check, so any name containing these words is
            // refused on import.
            string typeUpper= type.ToUpperInvariant();

            if (typeUpper.Contains("BLOB") ||
                typeUpper.Contains("DATALINK") ||
                typeUpper.Contains("BINARY") ||
                typeUpper.Contains("GRAPHIC"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the value of the type passed in is one not supported by this importer.  The base class determines import exclusions by parsing the node configuration 
        /// file, this determines support for types that there are no overrides for, no examples from the past, or that no longer follow that pattern.
        /// </summary>
        /// <param name="type">Type in question</param>
        /// <returns>True if this type is not currently support both bidirectionally and in its entirety.</returns>
        public override bool IsUnsupportedImportType(Type type)
        {
            if (type == typeof(DB2Binary) ||
                type == typeof(DB2Blob))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns whether the ODBC driver for this connection type is properly installed
        /// </summary>
        /// <returns>True if the driver is installed, false otherwise</returns>
        public override bool IsODBCDriverInstalled()
        {
            // Always reports the driver as installed; driver presence is checked inside
            // GetODBCString.
            return true;
        }

        /// <summary>
        /// Returns the ODBC connection string to be used by ODBC enabled drivers or plugins
        /// </summary>
        /// <param name="schema">database schema - for this connection type</param>
        /// <param name="includePassword">True if the password should be included in the ODBC connection string, false otherwise (prompt mode)</param>
        /// <param name="is64BitDriver">Whether the ODBC driver to be used is 64 bit or not</param>
        /// <returns>ODBC connection description</returns>
        public override string GetODBCString(string schema, IncludePasswordEnum includePassword, out bool is64BitDriver)
        {
            //need to check both ODBC default drivers.
            string is64BitDriverAvailable = ODBC_DEFAULT;
            string default32Driver = ODBC_DEFAULT;
            // Bitness starts as the process bitness and is changed only when an explicit driver
            // name with the 64-bit option is chosen.
            is64BitDriver = Environment.Is64BitProcess;

            if (MapValidation.ApplicationPlatformType == ApplicationPlatformType.Desktop)
            {
                try
                {
                    // On desktop the default DB2 copy name from the registry is added to the
                    // default driver name, giving "default - copyname"; registry errors are
                    // ignored and the plain default is kept.
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\IBM\DB2\InstalledCopies");
                    if (key != null)
                    {
                        object copyName = null;
                        if ((copyName = key.GetValue(null)) != null)
                        {
                            default32Driver = copyName.ToString();
                            default32Driver = String.Format("{0} - {1}", ODBC_DEFAULT, default32Driver);
                        }
                    }
                }
                catch { }
            }

            string driver = string.Empty;

            // An explicit driver name wins only if it is installed for the bitness the 64-bit
            // option asks for; otherwise the search goes on as if no name were given.
            if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriverName))
            {
                // this option takes precedence over all others
                // let the server default be used if the driver isn't installed
                if (ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) &&
                    !String.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix]) ?
                    Quest.Toad.Db.Connection.Is64bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName]) :
                    Quest.Toad.Db.Connection.Is32bitODBCDriverInstalled(ConnectOptions.ExtraParameters[ODBCDriverName]))
                {
                    driver = ConnectOptions.ExtraParameters[ODBCDriverName];
                    is64BitDriver = ConnectOptions.ExtraParameters.ContainsKey(ODBCDriver64BitSuffix) &&
                                    !String.IsNullOrEmpty(ConnectOptions.ExtraParameters[ODBCDriver64BitSuffix]);
                }
            }
            
            //order of preference is the saved setting, registry, default, then prompt if we havn't found one yet.
            if (string.IsNullOrEmpty(driver))
            {
                // Saved default, registry-based name, then plain default are tried in order, each
                // only if installed with the same bitness as the process.
                if (!String.IsNullOrEmpty(DB2Settings.Instance.DefaultOdbcDriver) && Quest.Toad.Db.Connection.IsODBCDriverInstalledSameBits(DB2Settings.Instance.DefaultOdbcDriver))
                {
                    driver = DB2Settings.Instance.DefaultOdbcDriver;
                }
                else if (Quest.Toad.Db.Connection.IsODBCDriverInstalledSameBits(default32Driver))
                {
                    driver = default32Driver;
                }
                else if (Quest.Toad.Db.Connection.IsODBCDriverInstalledSameBits(is64BitDriverAvailable))
                {
                    driver = is64BitDriverAvailable;
                }
                else if (!Global.UnitTesting && !Global.BatchMode)
                {
                    driver = SelectODBCDriver();
                    DB2Settings.Instance.DefaultOdbcDriver = driver;
                }
            }

            // An empty driver is only logged to the console; the string is still built with an
            // empty Driver entry.
            if (String.IsNullOrEmpty(driver))
            {
                string msg = string.Format("DB2Toadconnection could not find the driver: \"{0}\" nor the DB2Settings.Instance.DefaultOdbcDriver: \"{1}\" nor in the default location or registry \"{2}\\{3}\"",
                    ODBCDriverName, DB2Settings.Instance.DefaultOdbcDriver, @"SOFTWARE\ODBC\ODBCINST.INI", default32Driver);
                System.Console.WriteLine(msg);
            }

            // GetODBCString always builds the non-TeamServer form.
            return BuildODBCString(driver, schema, includePassword, false);
        }


        /// <summary>
        /// Builds the ODBC string base on the driver to be used and whether the ODBC string is to be
        /// used by TeamServer
        /// </summary>
        /// <param name="driver">ODBC driver</param>
        /// <param name="schema">Database schema</param>
        /// <param name="includePassword">Whether to include password in the string or not</param>
        /// <param name="forTeamServer">Whether the connection string is to be used by TeamServer or not</param>
        /// <returns>ODBC connection string</returns>
        private string BuildODBCString(string driver, string schema, IncludePasswordEnum includePassword, bool forTeamServer)
        {
            StringBuilder s = new StringBuilder();


            if (forTeamServer)
            {
                s.Append("odbc:");
            }

            // The catalog is searched for the database whose alias matches the connection's
            // database, to get its node.
            DB2NodeCollection dbNodes = CreateDB2NodeCollection(true, true);

            DB2Node node = null;
            Quest.Toad.DB2Wrapper.Database database = null;
            if (dbNodes != null)
            {
                foreach (DictionaryEntry db in dbNodes.Databases)
                {
                    database = db.Value as Quest.Toad.DB2Wrapper.Database;
                    if (database != null)
                    {
                        if (database.AliasName == ConnectOptions.Database)
                        {
                            node = dbNodes[database.NodeName];
                            break;
                        }
                    }
                }
            }

            if (includePassword == IncludePasswordEnum.YesEncrypted)
            {
                // The encrypted form wraps the string in an Odbc(...) expression; braces are
                // doubled here because this text is later used as a format string.
                s.Append("{{Odbc(\"");
            }

            // Braces around the driver name let names with spaces or semicolons be used; for
            // example "Driver={IBM DB2 ODBC DRIVER};".
            s.AppendFormat("Driver={{{0}}};", driver);

            try
            {
                // If no catalog entry matched, database or node is null and the exception sends
                // the build to the DSN form below.
                string dbName = database.DatabaseName;

                // we need to determine if this is a DCS database
                var util = new Quest.Toad.DB2Wrapper.Util();
                // A DCS name, when present, replaces the local database name in the string.
                string dcsDbName = util.GetDCSDatabaseName(database.DatabaseName);
                // if a DCS name is found, use that as the db name
                if (!string.IsNullOrEmpty(dcsDbName))
                {
                    dbName = dcsDbName;
                }

                s.AppendFormat("Database={0};", dbName);
                // TCP/IP nodes give host and service port; other protocols use the system name and
                // remote instance in the same keys.
                if (string.Compare(node.ProtocolType, "TCPIP", true) == 0)
                {
                    s.AppendFormat("Hostname={0};", node.TCPIPHostName);
                    s.AppendFormat("Port={0};", node.TCPIPServiceName);
                }
                else
                {
                    s.AppendFormat("Hostname={0};", node.SystemName);
                    s.AppendFormat("Port={0};", node.RemoteInstanceName);
                }
                s.AppendFormat("Protocol={0};", node.ProtocolType);

                if (forTeamServer == false)
                {
                    s.AppendFormat("Uid={0};", ConnectOptions.UserName);

                    if (includePassword == IncludePasswordEnum.YesDecrypted)
                    {
                        // Only the decrypted option puts the plain password in the string.
                        s.AppendFormat("PWD={0};", Encryption.Decrypt(ConnectOptions.Password));
                    }
                    else if (includePassword == IncludePasswordEnum.YesEncrypted)
                    {
                        s.Append("PWD={0};,");
                        s.Append(ConnectOptions.Password);
                        s.Append("\")}}");
                    }
                }

                // The password and everything after it is masked before logging.
                DebugLogging.Debug("ODBCSTRING", "DB2 ODBC string: {0}", Regex.Replace(s.ToString(), "PWD=.*", "PWD=****"));
                return s.ToString();
            }
            catch (Exception)
            {
                // TCP/IP may not be set up, use DSN settings
            }

            // The partial string from the failed catalog path is cleared so the DSN form starts
            // fresh, with the odbc: prefix dropped.
            s.Length = 0;
            if (includePassword == IncludePasswordEnum.YesEncrypted)
            {
                s.Append("{{Odbc(");
            }
            // The database alias is used as a DSN name.
            s.AppendFormat("DSN={0};", ConnectOptions.Database);
            s.AppendFormat("UID={0};", ConnectOptions.UserName);


            if (includePassword == IncludePasswordEnum.YesDecrypted)
            {
                s.AppendFormat("PWD={0};", Encryption.Decrypt(ConnectOptions.Password));
            }
            else if (includePassword == IncludePasswordEnum.YesEncrypted)
            {
                s.Append("PWD={0};,");
                s.Append(ConnectOptions.Password);
                s.Append(")}}");
            }

            return s.ToString();
        }
    }
    #endregion
}
