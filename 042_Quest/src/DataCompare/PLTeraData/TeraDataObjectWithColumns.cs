/*
 * Turns the column values of a Teradata table or view into SQL literal text. It also supplies the
 * Teradata SQL that comparison scripts need around those values: filter checks, row-count queries,
 * the statement delimiter, and identity-column notices placed before inserts and updates.
 * ConvertDataToSQLString does the main work. It picks a literal form from the column's compatible
 * type and, for character columns, from the column's DataType code, then writes each piece into
 * the ScriptKeeper it is given. The collection exposed by Indexes exists only after OnCreated has
 * run, and number formatting uses the culture-independent format set up in the constructor.
 */
using System;
using System.Collections.Generic;
using Quest.DataCompare.PL;

namespace Quest.DataCompare.PLTeraData
{
    public class TeraDataObjectWithColumns : ObjectWithColumns
    {
        /// <summary>
        /// Index collection for this object; it is null until OnCreated assigns it.
        /// </summary>
        protected DictionaryList m_itreecollIndexes;
        /// <summary>
        /// Number format shared by the Float and Decimal cases, so values print with a dot decimal
        /// separator and no digit grouping whatever the current culture is.
        /// </summary>
        private System.Globalization.NumberFormatInfo numFormatInfo;


        public TeraDataObjectWithColumns():base()
        {
            
              // InvariantInfo is read-only, so it is cloned before its separators can be set.
              numFormatInfo = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();
             // With these settings a value of 1234.5 is written as 1234.5, never as 1.234,5 or
             // 1,234.5.
             numFormatInfo.NumberDecimalSeparator = ".";
            numFormatInfo.NumberGroupSeparator = "";
        }

        public DictionaryList Indexes => m_itreecollIndexes;

        /// <summary>
        /// Checks a user WHERE fragment by letting the server parse and run it against this object,
        /// instead of checking it locally.
        /// </summary>
        public override bool CheckCustomFilter(string filterText, out string errorMessage)
        {
            errorMessage = string.Empty;
            // An empty filter is accepted without a round trip to the server; null is not equal to
            // string.Empty, so a null filter is sent on to the server.
            if (filterText == string.Empty)
                return true;

            // Appending AND 1=0 makes the statement match no rows, so the server checks names and
            // syntax without returning data; e.g. the filter qty > 5 gives select * from
            // <db>.<name> WHERE qty > 5 AND 1=0.
            string sqlStatement = "select * from " + Parent.NameQuoted + "." + NameQuoted + " WHERE " + filterText + " AND 1=0";

            try
            {
                Connection.ExecuteNonQuery(sqlStatement);
            }
            catch (Exception ex)
            {
                // Any failure rejects the filter, not only a syntax error, and the provider's
                // message is passed back to the caller.
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the count query for the fully qualified object; e.g. whereClause id &gt; 10
        /// yields SELECT COUNT(*) FROM &lt;db&gt;.&lt;name&gt; WHERE id &gt; 10, while a null or
        /// empty clause gives the unfiltered count.
        /// </summary>
        public override string GetQueryForRecordCount(string whereClause)
        {
            string fullName = Parent.NameQuoted + "." + NameQuoted;

            string retValue = "SELECT COUNT(*) FROM " + fullName;
            if (!string.IsNullOrEmpty(whereClause))
                retValue += " WHERE " + whereClause;

            return retValue;
        }   

        public override void OnCreated()
        {
            // The index list is created before base.OnCreated runs, so it already exists during
            // the base class's creation step.
            m_itreecollIndexes = new DictionaryList(Enumerators.SQLObject.Index, true);
            base.OnCreated();
        }

        protected override string StatementDelimiter
        {
            // Statements in the generated Teradata scripts end with a semicolon.
            get { return ";"; }
        }

        /// <summary>
        /// Writes one value as a Teradata SQL literal for the given column; it returns nothing and
        /// only appends pieces to sk.
        /// </summary>
        protected override void ConvertDataToSQLString(object data, ObjectColumn targetColumn, ScriptKeeper sk)
        {
            // A null targetColumn stays null after this cast; a non-null column of another type
            // throws InvalidCastException here.
            TeraDataColumn sybaseColumn = (TeraDataColumn)targetColumn;
            string RemainingData = string.Empty;

            // Without column metadata, the value's own ToString text is written unquoted.
            if (sybaseColumn == null)
            {
                sk.Write(data.ToString());
                return;
            }

            // Nulls are handled first: a nullable column gets NULL, otherwise a non-empty default
            // is written as it stands; a non-nullable column with no default falls through to the
            // type switch with data still null.
            if (data == null)
            {
                if (sybaseColumn.IsNullable)
                {
                    sk.Write("NULL");
                    return;
                }
                else if (!string.IsNullOrEmpty(sybaseColumn.DataDefault))
                {
                    sk.Write(sybaseColumn.DataDefault);
                    return;
                }
            }

            // The compatible type, not the raw Teradata type name, selects the literal form below.
            Enumerators.CommonDatatype dataType = sybaseColumn.GetCompatibleType();
            switch (dataType)
            {
                case Enumerators.CommonDatatype.Boolean:
                    // Data can only be null here for a non-nullable column with no default, so
                    // false (0) is written.
                    if (data == null)
                        sk.Write("0");
                    else
                    {
                        bool convertedBool = false;
                        try
                        {
                            // Unboxing succeeds only for an actual bool; strings and numbers end
                            // up in the catch block.
                            convertedBool = (bool)data;
                        }

                        catch
                        {
                            // Text fallback: "true" in any letter case or "1" counts as true;
                            // anything else, such as "yes" or "0", is written as 0.
                            if (data.ToString().ToUpperInvariant() == "TRUE" || data.ToString() == "1")
                                convertedBool = true;
                        }

                        sk.Write(convertedBool ? "1" : "0");
                    }
                    return;
                case Enumerators.CommonDatatype.Integer:
                    // Integers are written with their own ToString text, unquoted.
                    sk.Write(data.ToString());
                    return;
                case Enumerators.CommonDatatype.Float:
                    //present as a text
                    try
                    {
                        // For example, a double 2.5 is written as 2.5 in the script even when the
                        // current culture uses a decimal comma.
                        double convertedData = Convert.ToDouble(data);
                        var datatypeString = convertedData.ToString(numFormatInfo);
                        sk.Write(datatypeString);
                    }
                    catch (InvalidCastException ex)
                    {
                        //data is not a number
                        string dataWithNVAR = checkForNullDataNumberDataTypes(sybaseColumn);
                        // A value that cannot be cast, such as DBNull, is replaced by NULL, the
                        // column default or 0, as chosen by checkForNullDataNumberDataTypes.
                        sk.Write(dataWithNVAR);
                    }
                    return;
                case Enumerators.CommonDatatype.Decimal:
                    try
                    {
                        // Works the same as the Float case but goes through decimal, so the
                        // value's decimal digits are written as they are.
                        decimal convertedData = Convert.ToDecimal(data);
                        var datatypeString = convertedData.ToString(numFormatInfo);
                        sk.Write(datatypeString);
                    }
                    catch (InvalidCastException ex)
                    {
                        //data is not a number
                        string dataWithNVAR = checkForNullDataNumberDataTypes(sybaseColumn);
                        sk.Write(dataWithNVAR);
                    }
                    return;


                case Enumerators.CommonDatatype.Date:
                    if (data == null)
                    {
                        // A null date is written as the column default in quotes or, when there is
                        // no default, as the unquoted text of a zero TimeSpan.
                        string sDataDefault = ((ObjectColumn)sybaseColumn).DataDefault;
                        if (!string.IsNullOrEmpty(sDataDefault))
                            sk.Write("'" + sDataDefault + "'");
                        else 
                        sk.Write(new TimeSpan(0, 0, 0).ToString());
                        return;
                    }
                    sk.Write("'");
                    // Non-null dates are quoted, with their ToString text written as it is.
                    sk.Write(data.ToString());
                    sk.Write("'");
                    // break and return have the same effect here, because nothing follows the
                    // switch.
                    break;
                case Enumerators.CommonDatatype.DateTime:
                    // A value whose text contains getdate is treated as an expression and written
                    // unquoted; any other value must be a DateTime, because it is cast directly.
                    if (data.ToString().Contains("getdate"))
                    {
                        sk.Write(data.ToString());
                    }
                    else
                    {
                        sk.Write("'");
                        // The column's Teradata format is converted to a .NET format string; e.g.
                        // YYYY-MM-DDBHH:MI:SS becomes yyyy-MM-dd HH:mm:ss.
                        sk.Write(((DateTime)data).ToString(UpdateFormatstring(sybaseColumn.ColumnFormat)));
                        sk.Write("'");
                    }
                    break;
                // Handled the same way as the DateTime case.
                case Enumerators.CommonDatatype.DateAndTime:
                    if (data.ToString().Contains("getdate"))
                    {
                        sk.Write(data.ToString());
                    }
                    else
                    {
                        sk.Write("'");
                        sk.Write(((DateTime)data).ToString(UpdateFormatstring(sybaseColumn.ColumnFormat)));
                        sk.Write("'");
                    }
                    break;
                case Enumerators.CommonDatatype.DateAndTimeZOffset:
                    // Strings are passed through in quotes; other values must be DateTimeOffset
                    // and are formatted with the column format, where Z becomes the zzz offset.
                    if (data is string)
                    {
                        sk.Write("'");
                        sk.Write(data.ToString());
                        sk.Write("'");
                    }
                    else
                    {
                        sk.Write("'");
                        sk.Write(((DateTimeOffset)data).ToString(UpdateFormatstring(sybaseColumn.ColumnFormat)));
                        sk.Write("'");
                    }
                    break;
                case Enumerators.CommonDatatype.Binary:
                    // Byte arrays use Teradata's 'hex'XB byte-literal shape, with the bytes
                    // themselves rendered by ScriptKeeper.Write(byte[]).
                    if (data is byte[])
                    {
                        byte[] mdata = (byte[])data;
                        if (mdata.Length != 0)
                        {
                            sk.Write("'");
                            sk.Write(mdata);
                            sk.Write("'" );
                            sk.Write("XB");

                        }
                        else
                        {
                            // An empty array is written as a single zero byte instead of an empty
                            // literal.
                            sk.Write("'00'XB");
                        }
                    }
                    else if (data is string)
                    {
                        sk.Write("'");
                        // Single quotes in text are doubled, e.g. a'b becomes 'a''b'.
                        sk.Write(data.ToString().Replace("'", "''"));
                        sk.Write("'");
                    }
                    else
                    {
                        sk.Write(data.ToString());
                    }
                    break;
                case Enumerators.CommonDatatype.Char:
                    // For character-typed columns, the DataType code decides between interval,
                    // period and plain string literals.
                    string sUpperTypeName = sybaseColumn.DataType;
                    switch (sUpperTypeName)
                    {
                        case "YR":
                            // Interval values have their sign moved outside the quotes; e.g. " -3
                            // " for YR is trimmed to -3, stripped to 3 and written as INTERVAL
                            // -'3' YEAR.
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            // TrimStart removes every leading minus, so "--2" is still written
                            // with a single minus.
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' YEAR", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' YEAR", RemainingData));
                            }
                            break;
                        case "YM":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' YEAR TO MONTH", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' YEAR TO MONTH", RemainingData));
                            }
                            break;
                        case "MO":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' MONTH", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' MONTH", RemainingData));
                            }
                            break;
                        // For example, -1 02:03:04 becomes INTERVAL -'1 02:03:04' DAY TO SECOND;
                        // every interval code follows this same pattern with its own qualifier.
                        case "DS":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' DAY TO SECOND", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' DAY TO SECOND", RemainingData));
                            }
                            break;
                        case "DM":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' DAY TO MINUTE", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' DAY TO MINUTE", RemainingData));
                            }
                            break;
                        case "DH":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' DAY TO HOUR", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' DAY TO HOUR", RemainingData));
                            }
                            break;
                        case "DY":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' DAY", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' DAY", RemainingData));
                            }
                            break;
                        case "MS":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' MINUTE TO SECOND", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' MINUTE TO SECOND", RemainingData));
                            }
                            break;
                        case "MI":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' MINUTE", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' MINUTE", RemainingData));
                            }
                            break;
                        case "HS":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' HOUR TO SECOND", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' HOUR TO SECOND", RemainingData));
                            }
                            break;
                        case "HM":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                                sk.Write(string.Format("INTERVAL -'{0}' HOUR TO MINUTE", RemainingData));
                            else
                                sk.Write(string.Format("INTERVAL '{0}' HOUR TO MINUTE", RemainingData));
                            break;
                        case "HR":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' HOUR", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' HOUR", RemainingData));
                            }
                            break;
                        case "SC":
                            RemainingData = data.ToString().Trim().TrimStart(new char[] { '-' });
                            if (data.ToString().Trim().StartsWith("-"))
                            {
                                sk.Write(string.Format("INTERVAL -'{0}' SECOND", RemainingData));
                            }
                            else
                            {
                                sk.Write(string.Format("INTERVAL '{0}' SECOND", RemainingData));
                            }
                            break;
                        case "PD":
                        case "PT":
                        case "PZ":
                        case "PS":
                        case "PM":
                            // Each of the five period codes is written as PERIOD'text', with the
                            // value's text unchanged.
                            sk.Write(string.Format("PERIOD'{0}'", data.ToString()));
                            break;
                        default:
                            if (data == null)
                            {
                                // Null reaches this point only for a non-nullable column without a
                                // default, and it becomes an empty string literal.
                                sk.Write("''");
                            }
                            else
                            {
                                sk.Write("'");
                                // Embedded quotes are doubled so that the value cannot end the
                                // literal early.
                                sk.Write(data.ToString().Replace("'", "''"));
                                sk.Write("'");
                            }
                            break;
                    }
                    break;
                default:
                    // Any other compatible type writes nothing for the value.
                    return;

            }

        }

        /// <summary>
        /// Converts a Teradata FORMAT string into a .NET custom date format by replacing text in a
        /// fixed order.
        /// </summary>
        private string UpdateFormatstring(string teradataFormat)
        {
            // B marks a blank in Teradata formats, so it becomes a space.
            string returnFormat = teradataFormat.Replace('B', ' ');
            returnFormat = returnFormat.Replace('Y', 'y');
            returnFormat = returnFormat.Replace("DD", "dd");
            // Month mm is uppercased before MI is mapped to mm; in the reverse order, the new
            // minutes token would be turned into months.
            returnFormat = returnFormat.Replace("mm", "MM");
            returnFormat = returnFormat.Replace("MI", "mm");
            returnFormat = returnFormat.Replace("SS", "ss");
            // Gives six fractional-second digits, e.g. HH:MI:SS.S(6) ends up as HH:mm:ss.ffffff.
            returnFormat = returnFormat.Replace(".S(6)", ".ffffff");
            // zzz prints the signed offset as hours and minutes.
            returnFormat = returnFormat.Replace("Z", "zzz");
            return returnFormat;
        }

        /// <summary>
        /// Fallback literal for numeric values that cannot be converted: NULL when the column
        /// allows it, otherwise the column default, otherwise 0.
        /// </summary>
        private string checkForNullDataNumberDataTypes(TeraDataColumn mColumn)
        {
            string retValue = null;
            if(mColumn.IsNullable)
            {
                retValue = ("NULL");
            }
            else
            {
                retValue = (string.IsNullOrEmpty(mColumn.DataDefault) ? "0"  : mColumn.DataDefault);
            }
            return retValue;
        }

        /// <summary>
        /// Inserts and updates get the same identity notice at the head of their script.
        /// </summary>
        public override string ScriptBeforeInserts(SyncContext context, DataCompareOptions.SynchOptions SyncOptions)
        {
            return checkForIdentity(SyncOptions);
        }

        public override string ScriptBeforeUpdates(SyncContext context, DataCompareOptions.SynchOptions syncOptions, List<string> columnList)
        {
            return checkForIdentity(syncOptions);
        }


        /// <summary>
        /// Returns a SQL comment line about the first identity column found, or an empty string
        /// when there is none; only that first identity column is checked.
        /// </summary>
        private string checkForIdentity(DataCompareOptions.SynchOptions syncOptions)
        {
            foreach (TeraDataColumn item in this.Columns)
            {
                if (item.IsIdentity)
                {

                    // The identity type is compared to GA without regard to letter case; any other
                    // identity type gets the by-default notice.
                    if (item.IdentityType.Equals("GA", StringComparison.InvariantCultureIgnoreCase))
                    {
                        //Identity is GENERATED ALWAYS
                        if (!syncOptions.IgnoreIdentity)
                        {
                            //WARNING Do not update GENERATED ALWAYS Columns
                            return "-- The GENERATED ALWAYS Identity Column may not be updated, please consider set Ignore Identity option." + Environment.NewLine;
                        }
                        else
                        {
                            // Each notice starts with -- so it is only a comment line when the
                            // script runs.
                            return "-- The GENERATED ALWAYS Identity Column will be ignored" + Environment.NewLine;
                        }
                    }
                    else
                        return "-- Generated by default identity column" + Environment.NewLine;
                }
            }
            return string.Empty;
        }
    }
}
