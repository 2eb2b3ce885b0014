/*
 * Extension methods on FactColumn, plus one each on DataType, string and HierarchyFactColumn, that
 * back a column grid and filter editor. They pick display colours and labels, list filter
 * operators, check typed filter input, and build bracketed filter expressions. Further helpers
 * compare and copy columns, build date-component child columns and walk their hierarchy links,
 * format cell values, and shape a column into a dictionary for JSON output.
 * getNumericOrDateExpression calls prepareValueForExpression, which calls padDateComponentvalue;
 * FilterKeyName supplies the key used by isSharedOnView and the JSON dictionary.
 * GenerateDateComponentColumn relies on UpdateDateComponentColumn, and Copy calls Copyfc for
 * custom hierarchy columns.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using MappingType = Quest.Analytics.Model.Enums.MappingType;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// The class holds no fields; each member reads or writes only the objects passed to it.
    /// </summary>
    public static class FactColumnExtensions
    {
        #region Get info for UI

        /// <summary>
        /// A column whose IsValid flag is false is drawn in red; valid columns use the system
        /// window-text colour.
        /// </summary>
        public static Color displayForeColor(this FactColumn c)
        {
            if (c.IsValid)
            {
                return System.Drawing.SystemColors.WindowText;
            }
            else
            {
                return System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Transposed columns, columns flagged as calculated and single-cell columns get a yellow
        /// background; all others get white.
        /// </summary>
        public static Color displayBackColor(this FactColumn c)
        {
            if (c.CalcType == CalculationTypes.TransposeColumn || c.IsCalculatedColumn || c.IsSingleCell)
            {
                return System.Drawing.Color.Yellow;
            }
            else
            {
                return System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// True only for a column flagged as calculated whose expression contains the exact,
        /// case-sensitive text "By(".
        /// </summary>
        public static bool containsByFunction(this FactColumn fc)
        {
            if (fc.IsCalculatedColumn)
            {
                // Expression takes precedence, and SourceExpression is read only when Expression
                // is null.
                string usedExpression = (fc.Expression != null) ? fc.Expression : fc.Properties.SourceExpression;
                if (usedExpression.Contains("By("))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This extends a DataType value, not a column. Every type starts with the null tests and
        /// IN/NOT IN, and the switch appends the rest: Date and Time get 8 operators in all, String
        /// and Numeric 12, Memo 10, and any type not listed keeps the base 4.
        /// </summary>
        public static List<string> getAggregateExpressionOperators(this DataType fc)
        {
            List<string> operators = new List<string>();
            operators.Add("is null");
            operators.Add("is not null");
            operators.Add("IN");
            operators.Add("NOT IN");
            switch (fc)
            {
                case DataType.Date:
                case DataType.Time:
                    operators.Add("between");
                    operators.Add("not between");
                    operators.Add("=");
                    operators.Add("!=");
                    break;

                case DataType.String:
                    operators.Add("between");
                    operators.Add("not between");
                    operators.Add("=");
                    operators.Add("!=");
                    operators.Add("<");
                    operators.Add(">");
                    operators.Add("<=");
                    operators.Add(">=");
                    break;

                case DataType.Numeric:
                    operators.Add("between");
                    operators.Add("not between");
                    operators.Add("=");
                    operators.Add("!=");
                    operators.Add("<");
                    operators.Add(">");
                    operators.Add("<=");
                    operators.Add(">=");
                    break;

                case DataType.Memo:
                    operators.Add("between");
                    operators.Add("not between");
                    operators.Add("=");
                    operators.Add("!=");
                    operators.Add("contains");
                    operators.Add("does not contain");
                    break;
            }
            return operators;
        }

        /// <summary>
        /// Returns an empty string on success, otherwise a message. A later failure overwrites an
        /// earlier one, so only the last message found is returned.
        /// </summary>
        public static string validateValue(this FactColumn fc, string value)
        {
            string message = string.Empty;
            string trimmedValue = value.Trim();
            // A whole value of exactly "{null}" is accepted for every data type before any
            // parsing. This test is case-sensitive.
            if (trimmedValue == "{null}")
                return message;
            // Quotes are stripped and the text is split on commas with empty entries dropped. For
            // example, "'12', '7.5'" becomes "12" and " 7.5".
            string[] values = trimmedValue
                .Replace("'", "")
                .Trim()
                .Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (fc.DataType == DataType.Numeric)
            {
                decimal parsedNumber = new decimal();
                foreach (string s in values)
                {
                    // Inside the list, the element is lower-cased before the "{null}" test, so
                    // "{NULL}" also passes here. NumberStyles.Number in the current culture allows
                    // surrounding spaces, a sign and a decimal point.
                    if (s.ToLower() != "{null}" && !decimal.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.CurrentInfo, out parsedNumber))
                    {
                        message = "Invalid number";
                    }
                }
            }
            else if (fc.DataType == DataType.Date)
            {
                // The date branch tests the whole trimmed string against the bounds for the
                // column's view option. Options without a case here, such as None, produce no
                // message.
                switch (fc.DateViewOption)
                {
                    case DateOptionView.Date:
                        if (ValueType.ValueTypeInfo(trimmedValue) != DataType.Date) message = "Invalid date format";
                        break;

                    case DateOptionView.Year:
                        if (!trimmedValue.isNumberInRange(0, 9999)) message = "Invalid Year";
                        break;

                    case DateOptionView.Month:
                        if (!trimmedValue.isNumberInRange(0, 12)) message = "Invalid Month";
                        break;

                    case DateOptionView.Day:
                        if (!trimmedValue.isNumberInRange(0, 31)) message = "Invalid Day";
                        break;

                    case DateOptionView.Hour:
                        if (!trimmedValue.isNumberInRange(0, 24)) message = "Invalid Hour";
                        break;

                    case DateOptionView.Minute:
                        if (!trimmedValue.isNumberInRange(0, 60)) message = "Invalid Minute";
                        break;

                    case DateOptionView.Second:
                        if (!trimmedValue.isNumberInRange(0, 60)) message = "Invalid Second";
                        break;

                    case DateOptionView.Quarter:
                        // List IndexOf compares exactly, so "q1" or " Q1" is rejected.
                        if (new List<string>() { "Q1", "Q2", "Q3", "Q4" }.IndexOf(trimmedValue) == -1)
                            message = "Invalid Quarter.  Valid values are Q1, Q2, Q3, or Q4";
                        break;
                }
            }
            else if (fc.FilterDataType == DataType.Time)
            {
                // This branch is chosen by FilterDataType rather than DataType. The raw comma
                // split keeps empty pieces, and each piece is tested against the view option.
                string[] times = trimmedValue.Replace("'", "").Split(',');
                foreach (var v in times)
                {
                    switch (fc.DateViewOption)
                    {
                        case DateOptionView.Time:
                            if (ValueType.ValueTypeInfo(v) != DataType.Date) message = "Invalid Time";
                            break;

                        case DateOptionView.Hour:
                            if (!v.isNumberInRange(0, 24)) message = "Invalid Hour";
                            break;

                        case DateOptionView.Minute:
                            if (!v.isNumberInRange(0, 60)) message = "Invalid Minute";
                            break;

                        case DateOptionView.Second:
                            if (!v.isNumberInRange(0, 60)) message = "Invalid Second";
                            break;
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Numeric is still chosen by DataType, but date and time are chosen by FilterDataType.
        /// Unlike validateValue, there is no "{null}" shortcut, and every date part is checked
        /// piece by piece.
        /// </summary>
        public static string validateValueByFilterDataType(this FactColumn fc, string value)
        {
            string message = "";
            string trimmedValue = value.Trim();
            string[] values = trimmedValue.Replace("'", "").Trim().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (fc.DataType == DataType.Numeric)
            {
                decimal parsedNumber = new decimal();
                foreach (string s in values)
                {
                    // NumberStyles.Float accepts an exponent such as "1e3" but no thousands
                    // separator. Any element that fails sets the message.
                    if (!decimal.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out parsedNumber))
                        message = "Invalid number";
                }
            }
            else if (fc.FilterDataType == DataType.Date)
            {
                // The split keeps empty pieces, so text with a trailing comma also sends an empty
                // piece to the range checks.
                string[] times = trimmedValue.Replace("'", "").Split(',');
                foreach (var v in times)
                {
                    switch (fc.DateViewOption)
                    {
                        case DateOptionView.Date:
                            if (ValueType.ValueTypeInfo(v) != DataType.Date) message = "Invalid date format";
                            break;

                        case DateOptionView.Year:
                            if (!v.isNumberInRange(0, 9999)) message = "Invalid Year";
                            break;

                        case DateOptionView.Month:
                            if (!v.isNumberInRange(0, 12)) message = "Invalid Month";
                            break;

                        case DateOptionView.Day:
                            if (!v.isNumberInRange(0, 31)) message = "Invalid Day";
                            break;

                        case DateOptionView.Hour:
                            if (!v.isNumberInRange(0, 24)) message = "Invalid Hour";
                            break;

                        case DateOptionView.Minute:
                            if (!v.isNumberInRange(0, 60)) message = "Invalid Minute";
                            break;

                        case DateOptionView.Second:
                            if (!v.isNumberInRange(0, 60)) message = "Invalid Second";
                            break;

                        case DateOptionView.Quarter:
                            if (new List<string>() { "Q1", "Q2", "Q3", "Q4" }.IndexOf(v) == -1)
                                message = "Invalid Quarter.  Valid values are Q1, Q2, Q3, or Q4";
                            break;
                    }
                }
            }
            else if (fc.FilterDataType == DataType.Time)
            {
                string[] times = trimmedValue.Replace("'", "").Split(',');
                foreach (var v in times)
                {
                    switch (fc.DateViewOption)
                    {
                        case DateOptionView.Time:
                            // Here the Time option requires ValueTypeInfo to report Time for each
                            // piece.
                            if (ValueType.ValueTypeInfo(v) != DataType.Time) message = "Invalid Time";
                            break;

                        case DateOptionView.Hour:
                            if (!v.isNumberInRange(0, 24)) message = "Invalid Hour";
                            break;

                        case DateOptionView.Minute:
                            if (!v.isNumberInRange(0, 60)) message = "Invalid Minute";
                            break;

                        case DateOptionView.Second:
                            if (!v.isNumberInRange(0, 60)) message = "Invalid Second";
                            break;
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Every column gets the null tests and six comparisons, 8 operators in all. Only Numeric
        /// adds IN, NOT IN and the two between forms, for 12.
        /// </summary>
        public static List<string> getExpressionOperators(this FactColumn fc)
        {
            List<string> operators = new List<string>();
            operators.Add("is null");
            operators.Add("is not null");
            operators.Add("=");
            operators.Add("!=");
            operators.Add("<");
            operators.Add("<=");
            operators.Add(">");
            operators.Add(">=");
            switch (fc.DataType)
            {
                case DataType.Numeric:
                    operators.Add("IN");
                    operators.Add("NOT IN");
                    operators.Add("between");
                    operators.Add("not between");
                    break;

                default:
                    break;
            }
            return operators;
        }

        /// <summary>
        /// An empty Operator yields an empty string. Date and Time columns are referenced by
        /// component: InternalName "OrderDt" with option Month gives "[OrderDt_Month]".
        /// </summary>
        public static string getNumericOrDateExpression(this FactColumn fc, IIMDBInterface imddb, string Operator, string From, string To)
        {
            string expression = "";
            string fName = "[" + fc.InternalName + "]";
            if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                fName = "[" + fc.InternalName + "_" + fc.DateViewOption.ToString() + "]";
            if (Operator != "")
            {
                // The branches are tested in order against substrings of the upper-cased operator,
                // so "is null" and "is not null" take the first branch. Reordering the branches
                // changes which branch an operator falls into.
                if (Operator.ToUpper().Contains("IS"))
                {
                    expression = string.Format("{0} {1}", fName, Operator);
                }
                else if (Operator.ToUpper().Contains("BETWEEN"))
                {
                    // Both bounds go through prepareValueForExpression. For example, a numeric
                    // "[Amount]" with 10 and 20 gives "[Amount] between 10 and 20".
                    expression = string.Format("{0} {1} {2} and {3}", fName, Operator, From.prepareValueForExpression(fc, imddb), To.prepareValueForExpression(fc, imddb));
                }
                else if (Operator.ToUpper().Contains("IN"))
                {
                    // For IN and NOT IN, From is placed unchanged inside parentheses, so the
                    // caller must pass a list that is already quoted.
                    expression = string.Format("{0} {1} ({2})", fName, Operator, From);
                }
                else
                    expression = string.Format("{0} {1} {2}", fName, Operator, From.prepareValueForExpression(fc, imddb));
            }
            return expression;
        }

        /// <summary>
        /// Without imddb, every type except Numeric is wrapped in single quotes. With imddb, the
        /// value is first trimmed through padDateComponentvalue. Date quarters, Time and String are
        /// then quoted from the untrimmed input, and other values stay bare: Date/Year " 2020 "
        /// gives "2020", and Date/Quarter "Q1" gives "'Q1'".
        /// </summary>
        public static string prepareValueForExpression(this string s, FactColumn fc, IIMDBInterface imddb)
        {
            string value = s;
            if (imddb == null)
            {
                if (fc.DataType != DataType.Numeric) value = string.Format("'{0}'", s);
            }
            else
            {
                value = padDateComponentvalue(fc, value);
                if ((fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.Quarter) || fc.DataType == DataType.Time || fc.DataType == DataType.String)
                    value = string.Format("'{0}'", s);
            }
            return value;
        }

        /// <summary>
        /// For ValueMapped, the text is "dataset|key=&gt;value", or empty when no mapping dataset
        /// is set. For RuleMapped, each rule adds "rule:newvalue|", so the text ends with a bar.
        /// Any other mapping type, or a missing lookup table or rule base, gives an empty string.
        /// </summary>
        public static string displayRule(this FactColumn fc)
        {
            switch (fc.MappingType)
            {
                case MappingType.ValueMapped:

                    if (fc.LookupTable != null)
                    {
                        string name = string.Empty;
                        if (fc.LookupTable.MappingDataSet != null)
                        {
                            name = fc.LookupTable.MappingDataSet + "|" + fc.LookupTable.MappingTableKeyColumn + "=>" + fc.LookupTable.MappingTableValueColumn;
                        }
                        return name;
                    }
                    break;

                case MappingType.RuleMapped:

                    if (fc.RuleBase != null)
                    {
                        string cDvalue = string.Empty;
                        if (fc.RuleBase.Rules != null)
                        {
                            foreach (var c in fc.RuleBase.Rules)
                            {
                                cDvalue = cDvalue + c.RuleString + ":" + c.NewValue + "|";
                            }
                        }
                        return cDvalue;
                    }
                    break;
            }
            return string.Empty;
        }

        public static string displayDomainCol(this FactColumn c, DataSheet dsheet)
        {
            try
            {
                // First throws when no domain column has the matching GUID. The catch turns that,
                // and any other exception, into an empty string.
                var domainColumn = dsheet.DomainColumns.Where((v) => { return v.GUID == c.DomainColumGUID; }).First();
                return domainColumn.Properties.ColumnName;
            }
            catch
            {
                return "";
            }
        }

        public static string displayExpression(this FactColumn c)
        {
            return c.Properties.SourceExpression;
        }

        public static string displayRange(this FactColumn c)
        {
            // Checks run in priority order: a transposed column first, then a calculated column or
            // one using an expression other than "[Name]". For example, Name "Qty" with Expression
            // "[Qty]*2" and UseExpression set gives "Calculated column". All other columns show
            // their Range text.
            if (c.CalcType == CalculationTypes.TransposeColumn)
            {
                return "Normalized column";
            }
            else if (c.IsCalculatedColumn || (c.Properties.UseExpression && c.Expression != "[" + c.Name + "]"))
            {
                return "Calculated column";
            }
            else
            {
                return c.Range;
            }
        }

        /// <summary>
        /// Check for custom defined member
        /// </summary>
        public static bool IsCustomHierarchyChildColumn(this FactColumn fc)
        {
            // Only group members qualify: any non-date member, or a date member whose view option
            // is None. Date component children built by UpdateDateComponentColumn are group
            // members with an option set, so they are excluded.
            bool isCV = false;
            if (fc.IsGroupMember)
            {
                if (fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None)
                {
                    isCV = true;
                }
                else if (fc.DataType != DataType.Date)
                {
                    isCV = true;
                }
            }
            return isCV;
        }

        public static bool IsCalculatedColumn(this FactColumn fc)
        {
            // Unlike the IsCalculatedColumn flag read elsewhere in this class, this result comes
            // from CalcType alone: it is true for ViewCalculatedColumn and ValueGroupColumn only.
            return fc.CalcType == CalculationTypes.ViewCalculatedColumn || fc.CalcType == CalculationTypes.ValueGroupColumn;
        }

        #endregion Get info for UI

        #region FactColumn Methods

        public static bool isSharedOnView(this FactColumn fc, MirandaList<FactColumn> sharedFcList)
        {
            // The lookup uses FilterKeyName, so date and time columns are matched on
            // DateInternalName.
            string colName = fc.FilterKeyName();
            var scol = sharedFcList.findColumnByName(colName);
            return scol != null;
        }

        /// <summary>
        /// Columns that are not view-calculated are always valid. A date component takes its
        /// validity from the group root found by GroupRootGuid, and it stays valid if that root is
        /// not in the list.
        /// </summary>
        public static bool IsValidViewCalculatedColumn(this FactColumn fc, MirandaList<FactColumn> factcolumns)
        {
            bool valid = true;
            if (fc.CalcType == CalculationTypes.ViewCalculatedColumn)
            {
                if (fc.DataType == DataType.Date && fc.DateViewOption == DateOptionView.None)
                {
                    valid = fc.hasValidExpression;
                }
                else if (fc.DataType == DataType.Date && fc.DateViewOption != DateOptionView.None)
                {
                    var columnRoot = factcolumns.findColumnByGuid(fc.GroupRootGuid);
                    if (columnRoot != null)
                        valid = columnRoot.hasValidExpression;
                }
                else
                {
                    valid = fc.hasValidExpression;
                }
            }
            return valid;
        }

        public static string displayAggregateType(this FactColumn c)
        {
            //Current issue as it binds to the enum from within combo box editing mode control
            //Also have to format for output .. so easy just to force output here
            return c.Aggregate.ToString();
        }

        public static string displayColName(this FactColumn c)
        {
            return c.FriendlyName;
        }

        public static string displayOrgName(this FactColumn c)
        {
            return c.Name.Trim();
        }

        public static string displaySampleData(this FactColumn c)
        {
            // A value-mapped column with a lookup table shows a fixed label instead of its sample.
            if (c.LookupTable != null && c.MappingType == MappingType.ValueMapped)
            {
                return "Mapped Value";
            }
            return c.SampleData;
        }

        public static string displayDataType(this FactColumn c)
        {
            return c.DataType.ToString();
        }

        public static string displayColType(this FactColumn c)
        {
            return c.ColumnType.ToString();
        }

        /// <summary>
        /// Returns the value trimmed and does not read the column.
        /// </summary>
        public static string padDateComponentvalue(this FactColumn fc, string value)
        {
            string retValue = value.Trim();
            return retValue;
        }

        /// <summary>
        /// Copies a domain column's definition onto this fact column. Properties are cloned, and
        /// the lookup table or rule base is cloned only for the matching mapping type.
        /// </summary>
        public static void setProperties(this FactColumn fc, DomainColumn dc)
        {
            fc.Properties = (DomainColumnProperties)dc.Properties.Clone();
            if (dc.ValueMappingType == MappingType.ValueMapped)
                fc.LookupTable = (ValueMappingLookUp)dc.LoopupTable.Clone();
            if (dc.ValueMappingType == MappingType.RuleMapped)
                fc.RuleBase = (ValueMappingRuleBase)dc.RuleBase.Clone();
            fc.MappingType = dc.ValueMappingType;
            fc.FriendlyName = dc.Properties.ColumnName;

            // Enum.Parse throws when the stored data type text does not name a DataType member.
            fc.DataType = (DataType)Enum.Parse(typeof(DataType), dc.Properties.DataType);
            // The default aggregate is None for Date, Time and String, and Sum for every other
            // type.
            if (fc.DataType == DataType.Date || fc.DataType == DataType.Time || fc.DataType == DataType.String)
            {
                fc.Aggregate = AggregateType.None;
            }
            else
            {
                fc.Aggregate = AggregateType.Sum;
            }

            fc.Expression = dc.Properties.SourceExpression;
        }

        /// <summary>
        /// Unlike setProperties, this copies outward: the receiver is the source and targetColumn
        /// is written.
        /// </summary>
        public static void SetProperties(this FactColumn fc, FactColumn targetColumn)
        {
            targetColumn.DisplayProperties = fc.DisplayProperties;
            targetColumn.EditableName = fc.EditableName;
        }

        /// <summary>
        /// Scans every dataset on the sheet except the one named by ParentFactName. It returns true
        /// at the first column there with the same FriendlyName and DataType.
        /// </summary>
        public static bool isSharedColumn(this FactColumn fc, DataSheet dsheet)
        {
            foreach (DataSetFact d in dsheet.DataSets.Keys)
            {
                if (d.Name != fc.ParentFactName)
                {
                    foreach (FactColumn c in d.FactColumns)
                    {
                        if (c.FriendlyName == fc.FriendlyName && c.DataType == fc.DataType)
                            return true;
                    }
                }
            }
            return false;
        }

        public static bool IsCalcDelete(this FactColumn fc)
        {
            // True for every calculation type except NotCalculated.
            bool bln = fc.CalcType != CalculationTypes.NotCalculated;
            return bln;
        }

        /// <summary>
        /// This key identifies the column in filters. Date and Time use DateInternalName, and all
        /// other types use InternalName.
        /// </summary>
        public static string FilterKeyName(this FactColumn fc)
        {
            string key = null;
            if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
            {
                key = fc.DateInternalName;
            }
            else
            {
                key = fc.InternalName;
            }
            return key;
        }

        public static string ColumnCacheKey(this FactColumn fc)
        {
            // For example, ParentFactName "Sales" with InternalName "Amt" gives "Sales_Amt".
            return fc.ParentFactName + "_" + fc.InternalName;
        }

        /// <summary>
        /// The match ignores case. A column in the named dataset matches a bare "[name]" or
        /// "[dataset].[name]". A column elsewhere matches only the qualified form. In both branches
        /// a null Expression gives no calculation reference.
        /// </summary>
        public static bool HasExpressionReferences(this FactColumn c, string _friendlyName, string datasetName)
        {
            // For friendly name "Qty" and dataset "Sales", the search texts are "[QTY]" and
            // "[SALES].[QTY]". SourceExpression is read without a null check, so it must be set.
            var lfriendlyName = "[" + _friendlyName + "]";
            lfriendlyName = lfriendlyName.ToUpper();
            var fqFname = string.Format("[{0}].[{1}]", datasetName, _friendlyName).ToUpper();

            if (c.ParentFactName == datasetName)
            {
                bool hasCalculationRef = (c.Expression != null && (c.Expression.ToUpper().Contains(lfriendlyName) || c.Expression.ToUpper().Contains(fqFname)));
                bool hasExpressionRef = (c.Properties.SourceExpression.ToUpper().Contains(lfriendlyName) || c.Properties.SourceExpression.ToUpper().Contains(fqFname));
                return (hasCalculationRef || hasExpressionRef);
            }
            else
            {
                bool hasCalculationRef = (c.Expression != null && c.Expression.ToUpper().Contains(fqFname));
                bool hasExpressionRef = (c.Properties.SourceExpression.ToUpper().Contains(fqFname));
                return (hasCalculationRef || hasExpressionRef);
            }
        }

        /// <summary>
        /// Expression and SourceExpression each get the same two case-insensitive replacements, the
        /// bare name first and then the dataset-qualified name. Both must be non-null.
        /// </summary>
        public static void ReplaceExpressionReferences(this FactColumn c, string oldName, string oldDatasetName, string newName, string newDatasetName)
        {
            var oFriendlyName = "[" + oldName + "]";
            var oFqFname = string.Format("[{0}].[{1}]", oldDatasetName, oldName);

            var nFriendlyName = "[" + newName + "]";
            var nFqFname = string.Format("[{0}].[{1}]", newDatasetName, newName).ToUpper();

            c.Expression = c.Expression.replaceIgnoreCase(oFriendlyName, nFriendlyName);
            c.Expression = c.Expression.replaceIgnoreCase(oFqFname, nFqFname);
            c.Properties.SourceExpression = c.Properties.SourceExpression.replaceIgnoreCase(oFriendlyName, nFriendlyName);
            c.Properties.SourceExpression = c.Properties.SourceExpression.replaceIgnoreCase(oFqFname, nFqFname);
        }

        /// <summary>
        /// A missing previous column, or any value-group column, always needs a refresh. Otherwise
        /// only a change of Expression or DataType does, and renames or display changes do not.
        /// </summary>
        public static bool ChangeRequiresRefreshFromDB(this FactColumn isCol, FactColumn wasCol)
        {
            bool result = false;

            if (wasCol != null)
            {
                if (isCol.CalcType != CalculationTypes.ValueGroupColumn)
                {
                    //does exression change >> change the tables
                    if (isCol.Expression != wasCol.Expression)
                        result = true;

                    //Does datatype change >> change tables
                    if (isCol.DataType != wasCol.DataType)
                        result = true;
                }
                else if (isCol.CalcType == CalculationTypes.ValueGroupColumn)
                {
                    result = true; //on valuegrouping >> need to requery
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true at the first listed field that differs. Fields outside the list, such as
        /// CalcType, DateViewOption or DisplayProperties, never make a column count as modified.
        /// </summary>
        public static bool CompareIsModified(this FactColumn c, FactColumn c2)
        {
            bool blnRet = false;

            if (c.Name != c2.Name)
            {
                blnRet = true;
            }
            else if (c.FriendlyName != c2.FriendlyName)
            {
                blnRet = true;
            }
            else if (c.Expression != c2.Expression)
            {
                blnRet = true;
            }
            else if (c.Properties.SourceExpression != c2.Properties.SourceExpression)
            {
                blnRet = true;
            }
            else if (c.InternalName != c2.InternalName)
            {
                blnRet = true;
            }
            else if (c.DataType != c2.DataType)
            {
                blnRet = true;
            }
            else if (c.ParentFactName != c2.ParentFactName)
            {
                blnRet = true;
            }
            else if (c.SampleData != c2.SampleData)
            {
                blnRet = true;
            }
            else if (c.MappedDomainColumn != c2.MappedDomainColumn)
            {
                blnRet = true;
            }
            else if (c.MappingType != c2.MappingType)
            {
                blnRet = true;
            }
            else if (c.RuleBase != c2.RuleBase)
            {
                blnRet = true;
            }
            else if (c.LookupTable != c2.LookupTable)
            {
                blnRet = true;
            }
            else if (c.Aggregate != c2.Aggregate)
            {
                blnRet = true;
            }
            else if (c.UseForDeltaRefreshCompare != c2.UseForDeltaRefreshCompare)
            {
                blnRet = true;
            }
            else if (c.Granularity != c2.Granularity)
            {
                blnRet = true;
            }
            else if (c.NoOfPeriods != c2.NoOfPeriods)
            {
                blnRet = true;
            }
            else if (c.Properties.Description != c2.Properties.Description)
            {
                blnRet = true;
            }
            else if (c.Properties.ErrorValue != c2.Properties.ErrorValue)
            {
                blnRet = true;
            }
            else if (c.IsSelected != c2.IsSelected)
            {
                blnRet = true;
            }
            else
            {
                blnRet = false;
            }
            return blnRet;
        }

        /// <summary>
        /// Here the receiver lu is the source and fc is written, the reverse of CopyNames and Copy.
        /// The writes sit between ClearAllEvents and SubcribeAllEvents, and new assignments belong
        /// between those two calls.
        /// </summary>
        public static void CopyReferences(this FactColumn lu, FactColumn fc)
        {
            fc.ClearAllEvents();
            fc.GUID = lu.GUID;
            fc.HierarchyParent = lu.HierarchyParent;
            fc.GroupRootGuid = lu.GroupRootGuid;
            fc.NextHierarchyColumn = lu.NextHierarchyColumn;

            fc.FriendlyName = lu.FriendlyName;
            fc.InternalName = lu.InternalName;
            fc.SubcribeAllEvents();
        }

        public static void CopyNames(this FactColumn fc, FactColumn lu)
        {
            // The receiver is the target here: identity and the three name fields are taken from
            // lu.
            fc.ClearAllEvents();
            fc.GUID = lu.GUID;
            fc.Name = lu.Name;
            fc.InternalName = lu.InternalName;
            fc.FriendlyName = lu.FriendlyName;
            fc.SubcribeAllEvents();
        }

        public static void Copyfc(this HierarchyFactColumn fc, HierarchyFactColumn lu)
        {
            // The target's grouped column list is replaced by a CloneCopy of the source's list.
            fc.GroupedColumnList = lu.GroupedColumnList.CloneCopy();
        }

        public static void Copy(this FactColumn fc, FactColumn lu)
        {
            // The receiver is overwritten from lu between the event clear and resubscribe calls.
            fc.ClearAllEvents();

            fc.GUID = lu.GUID;
            fc.Name = lu.Name;
            fc.DataType = lu.DataType;
            fc.SampleData = lu.SampleData;
            fc.InternalName = lu.InternalName;
            fc.FriendlyName = lu.FriendlyName;

            fc.IsVisible = lu.IsVisible;
            fc.IsValid = lu.IsValid;

            // IsExpanded is always false after a copy, whatever lu holds.
            fc.IsExpanded = false; //Always get set to collapsed for any updates

            fc.Aggregate = lu.Aggregate;
            fc.CalcType = lu.CalcType;
            fc.ColumnType = lu.ColumnType;

            // The CalcType tested here was just copied from lu, so for custom hierarchy columns
            // both objects must be HierarchyFactColumn instances for Copyfc.
            if (fc.CalcType == CalculationTypes.CustomHiearachyColumn)
            {
                (fc as HierarchyFactColumn).Copyfc(lu as HierarchyFactColumn);
            }

            // Properties and DisplayProperties are cloned, while the remaining fields are assigned
            // directly.
            fc.Properties = (DomainColumnProperties)lu.Properties.Clone();

            fc.DisplayProperties = (FactColumnDisplayProperties)lu.DisplayProperties.Clone();

            fc.DateViewOption = lu.DateViewOption;
            fc.ParentFactName = lu.ParentFactName;
            fc.UseExpression = lu.UseExpression;
            fc.Expression = lu.Expression;
            fc.SubcribeAllEvents();
        }

        public static string LongName(this FactColumn fc)
        {
            // For example, parent "Sales", DbAlias "amt1" and aggregate Sum give "Sales_amt1_Sum".
            return String.Format("{0}_{1}_{2}", fc.ParentFactName, fc.DbAlias, fc.Aggregate.ToString());
        }

        public static FactColumn HierarchyRoot(this FactColumn c)
        {
            // Follows HierarchyParent links recursively up to the member that has no parent. A
            // column that is not a group member returns null.
            if (c.IsGroupMember)
            {
                if (c.HierarchyParent == null)
                    return c;
                else return HierarchyRoot(c.HierarchyParent);
            }
            return null;
        }

        /// <summary>
        /// This runs lazily, only when enumerated. It recurses down NextHierarchyColumn and yields
        /// the deepest column first, so for a chain A→B→C it yields C, B, then A.
        /// </summary>
        public static IEnumerable<FactColumn> GetAllHierarchyNodeToRemove(this FactColumn c)
        {
            //if has children goto the end of the parent chain(no parent)
            if (c.NextHierarchyColumn != null)
            {
                foreach (FactColumn child in c.NextHierarchyColumn.GetAllHierarchyNodeToRemove())
                {
                    yield return child;
                }
            }
            yield return c; //go back up the stack removing each column as we return                        
        }

        public static string selectDBColumn(this FactColumn fc)
        {
            // Numeric columns, and Date columns with option None or Custom, read "key". Date/Day
            // reads "Date", and other date options read the option's name, such as "Month". Every
            // other type, including Time, reads "value".
            if (fc.DataType == DataType.Numeric)
            {
                return "key";
            }
            else if (fc.DataType == DataType.Date)
            {
                if (fc.DateViewOption == DateOptionView.None || fc.DateViewOption == DateOptionView.Custom)
                    return ("key");
                else if (fc.DateViewOption == DateOptionView.Day)
                {
                    return "Date";
                }
                else
                    return fc.DateViewOption.ToString();
            }
            else
            {
                return "value";
            }
        }

        public static void EditFactColumn(this FactColumn fc, string newName, string Expression, DataType newDT, string errorValue)
        {
            // The new name is parsed separately into the friendly and internal forms, and
            // ColumnName then follows the friendly form.
            fc.FriendlyName = newName.parseForFriendlyName();
            fc.InternalName = newName.parseForInternalName();
            fc.Expression = Expression;
            fc.DataType = newDT;
            fc.Properties.ErrorValue = errorValue;
            fc.Properties.DataType = newDT.ToString();
            fc.Properties.ColumnName = fc.FriendlyName;
            fc.Properties.SourceExpression = Expression;
            // UseExpression is switched on when the expression differs from "[Name]", but this
            // method never switches it off.
            if (Expression != "[" + fc.Name + "]")
                fc.Properties.UseExpression = true;
        }

        public static DataColumn GetTypedDataColumn(this FactColumn fc, bool useDatasetName)
        {
            //datacolumn
            DataColumn retCol;

            // The column name is DbAlias, or DbAlias followed by ParentFactName when
            // useDatasetName is set and the parent is not "Shared". For example, "amt1" and
            // "Sales" give "amt1Sales".
            string colName = (useDatasetName == false || fc.ParentFactName == "Shared") ? fc.DbAlias : fc.DbAlias + fc.ParentFactName;

            // Numeric maps to Double, and Date and Time map to String. Other types map to Double
            // only when aggregated by Count or CountDistinct, since those results are counts, and
            // to String otherwise.
            switch (fc.DataType)
            {
                case DataType.Numeric:
                    retCol = new DataColumn(colName, Type.GetType(typeof(Double).ToString()));
                    break;
                case DataType.Date:
                case DataType.Time:
                    retCol = new DataColumn(colName, Type.GetType("System.String"));
                    break;
                default:
                    if (fc.Aggregate == AggregateType.Count || fc.Aggregate == AggregateType.CountDistinct)
                        retCol = new DataColumn(colName, Type.GetType("System.Double"));
                    else
                        retCol = new DataColumn(colName, Type.GetType("System.String"));
                    break;
            }

            return retCol;
        }

        #endregion FactColumn Methods

        #region DateTimeComponentColumn Methods

        public static bool ExpressionHasGlobalVariable(this FactColumn fc)
        {
            // True when GetGlobalVariablesFromExpression finds at least one global variable in
            // SourceExpression.
            int gvCount = Quest.Analytics.Utils.StringExtensions.GetGlobalVariablesFromExpression(fc.Properties.SourceExpression).Count;
            return gvCount > 0;
        }

        /// <summary>
        /// The new component starts with its option and the source's aggregate, with events
        /// suppressed. It is filled by UpdateDateComponentColumn, and then its Properties are
        /// replaced by a clone of the source's.
        /// </summary>
        public static FactColumn GenerateDateComponentColumn(this FactColumn fc, DateOptionView dateComponent)
        {
            FactColumn fcComponent = new FactColumn();
            fcComponent.DateViewOption = dateComponent;
            fcComponent.SuppressEvents = true;
            fcComponent.Aggregate = fc.Aggregate;

            UpdateDateComponentColumn(fcComponent, fc);
            fcComponent.Properties = (DomainColumnProperties)fc.Properties.Clone();
            return fcComponent;
        }

        public static void UpdateDateComponentColumn(this FactColumn fcComponent, FactColumn originalFactColumn)
        {
            // The option must already be set on the component, because the names and branch below
            // depend on it.
            DateOptionView dvo = fcComponent.DateViewOption;
            string dvoFriendlyName = dvo.ToString().ToLower();

            fcComponent.IsCalculatedColumn = originalFactColumn.IsCalculatedColumn;
            fcComponent.Expression = originalFactColumn.Expression;
            fcComponent.CalcType = originalFactColumn.CalcType;
            fcComponent.ParentFactName = originalFactColumn.ParentFactName;
            fcComponent.InternalName = originalFactColumn.InternalName;
            // The name is the original friendly name plus the lower-cased option, for example
            // "Order Date month".
            fcComponent.Name = originalFactColumn.FriendlyName + " " + dvoFriendlyName;
            fcComponent.ColumnType = originalFactColumn.ColumnType;
            fcComponent.DataType = originalFactColumn.DataType;
            fcComponent.NextHierarchyColumn = null;
            fcComponent.NextHierarchyColumnName = string.Empty;

            // With option None, the component takes the original's identity (GUID, properties,
            // display settings and friendly name) and is not a group member.
            if (dvo == DateOptionView.None)
            {
                fcComponent.HasHierarchyChieldren = false;
                fcComponent.SampleData = originalFactColumn.SampleData;
                fcComponent.Properties = originalFactColumn.Properties;
                fcComponent.Expression = originalFactColumn.Expression;
                fcComponent.GUID = originalFactColumn.GUID;
                fcComponent.DisplayProperties = originalFactColumn.DisplayProperties;
                fcComponent.IsGroupMember = false;
                fcComponent.FriendlyName = originalFactColumn.FriendlyName;
            }
            else
            {
                // Any other option makes a collapsed group member that links to the original
                // through GroupRootGuid.
                fcComponent.IsExpanded = false;
                fcComponent.GroupRootGuid = originalFactColumn.GUID;
                fcComponent.IsGroupMember = true;
                fcComponent.FriendlyName = originalFactColumn.FriendlyName + " " + dvoFriendlyName;
            }

            fcComponent.MappedDomainColumn = originalFactColumn.MappedDomainColumn;
        }

        /// <summary>
        /// Sets the next-column link and its cached name together. A null column clears the name to
        /// an empty string.
        /// </summary>
        public static void SetFCNextHierarchyColumn(this FactColumn a, FactColumn b)
        {
            a.NextHierarchyColumn = b;
            if (b != null)
            {
                a.NextHierarchyColumnName = b.Name;
            }
            else
            {
                a.NextHierarchyColumnName = "";
            }

            a.NextHierarchyColumn = b;
        }

        /// <summary>
        /// Sets the parent link and its cached name together. A null parent clears the name to an
        /// empty string.
        /// </summary>
        public static void SetFCParentHierarchyColumn(this FactColumn a, FactColumn b)
        {
            a.HierarchyParent = b;
            if (b != null)
            {
                a.HierarchyParentName = b.Name;
            }
            else
            {
                a.HierarchyParentName = "";
            }
        }

        /// <summary>
        /// True only for a column flagged as calculated whose expression contains aggregate
        /// functions and none of the listed function-call texts. All tests are case-sensitive.
        /// </summary>
        public static bool IsAggregatedCalcualtedField(this FactColumn fc)
        {
            if (fc.IsCalculatedColumn)
            {
                string usedExpression = (fc.Expression != null) ? fc.Expression : fc.Properties.SourceExpression;
                if (usedExpression.ContainsAggregateFunctions())
                {
                    if (!(usedExpression.Contains("By(")) && !(usedExpression.Contains("Exist(")) && !(usedExpression.Contains("CountExist(")) && !(usedExpression.Contains("PhoneticValueGroup(")) && !(usedExpression.Contains("PhoneticValueDiffGroup(")) && !(usedExpression.Contains("Values(")))
                        return true;
                }
            }
            return false;
        }

        #endregion DateTimeComponentColumn Methods

        #region JSon

        public static string getFormattedData(this FactColumn factColumn, object data, Int32 startOfYear)
        {
            // Delegates with GetMonthName set to false, so month components are returned as raw
            // text.
            return getFormattedData(factColumn, data, false, startOfYear);
        }

        public static string getFormattedData(this FactColumn factColumn, object data, bool GetMonthName, Int32 startOfYear)
        {
            // Data must be non-null, because every branch calls ToString on it.
            string formattedValue = string.Empty;

            FactColumnDisplayProperties dispProps = factColumn.DisplayProperties;

            //We need to do this on the column level, because if date column displayed
            //as long as datetime, it doesn't need to have date on the column name, and
            //hence in the cache.
            if (factColumn.DataType == DataType.Date)
            {
                // A month component asked for a name is parsed as an integer and turned into a
                // month string using startOfYear. Non-integer data gives an empty string.
                if ((factColumn.DateViewOption == DateOptionView.Month) && GetMonthName)
                {
                    Int32 outInt = 0;
                    if (Int32.TryParse(data.ToString(), out outInt))
                    {
                        formattedValue = HeplerStaticMethods.GetMonthString(short.Parse(data.ToString()), startOfYear);
                    }
                    else
                    {
                        formattedValue = "";
                    }
                }
                else if ((factColumn.DateViewOption == DateOptionView.None) && (factColumn.Aggregate != AggregateType.Count && factColumn.Aggregate != AggregateType.CountDistinct))
                {
                    // A whole date that is not counted is parsed with DateTime.TryParse and
                    // printed with the column's FormatString in the invariant culture. Unparseable
                    // input gives an empty string.
                    DateTime outDate = new DateTime();
                    if (DateTime.TryParse(data.ToString(), out outDate))
                    {
                        formattedValue = outDate.ToString(dispProps.FormatString, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        formattedValue = "";
                    }
                }
                else
                {
                    formattedValue = data.ToString();
                }
            }
            else if ((factColumn.DataType == DataType.String && factColumn.IsTreatAsDim) || ChartViewBaseExtensions.GetColumnType(factColumn.DataType) == ColumnType.Measure)
            {
                // This branch handles measures and String columns treated as dimensions.
                // Non-numeric text is returned unchanged, a plain double string is used when
                // formatting is off, and otherwise the value is number-formatted and then given
                // any currency prefix and suffix.
                double value = 0;
                string outVal = data.ToString();
                if (double.TryParse(data.ToString(), out value))
                {
                    if (dispProps.ApplyFormatting == false)
                    {
                        outVal = value.ToString();
                    }
                    else
                    {
                        outVal = outVal.FormatNumber((decimal)value, dispProps.UseCommaSeparator, dispProps.UseAbbreviate, dispProps.Precision);

                        if (!string.IsNullOrEmpty(dispProps.CurrencyPrefix))
                        {
                            outVal = outVal.SetPrefix(dispProps.CurrencyPrefix);
                        }
                        if (!string.IsNullOrEmpty(dispProps.CurrencySuffix))
                        {
                            outVal = outVal.SetSuffix(dispProps.CurrencySuffix);
                        }
                    }
                }
                formattedValue = outVal;
            }
            else
            {
                formattedValue = data.ToString();
            }

            return formattedValue;
        }

        public static Dictionary<string, object> getFCInfoSerializabletoJSON(this FactColumn fc)
        {
            // IsCustomHierarchyChild defaults to false. NextHierarchyColumnGUID is added only for
            // a custom hierarchy child that has a next column.
            Dictionary<string, object> d = new Dictionary<string, object>();
            d["FriendlyName"] = fc.FriendlyName;
            d["DisplayName"] = fc.DisplayName;
            d["InternalName"] = fc.InternalName;
            // The top-level GUID is stored as a string, while the nested GUIDs and view options
            // are stored as their own types.
            d["GUID"] = fc.GUID.ToString();
            d["DataType"] = fc.DataType.ToString();
            d["TreatAsDim"] = fc.IsTreatAsDim;
            d["filterKey"] = fc.FilterKeyName();
            d["IsCustomHierarchyChild"] = false;
            if (fc.IsCustomHierarchyChildColumn())
            {
                d["IsCustomHierarchyChild"] = true;
                if (fc.NextHierarchyColumn != null)
                {
                    d["NextHierarchyColumnGUID"] = fc.NextHierarchyColumn.GUID;
                }
            }
            // Date and Time columns add a DateParts list, with one entry for each item in
            // DateComponents.
            if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
            {
                List<object> fcDateParts = new List<object>();
                foreach (FactColumn fcdatepart in fc.DateComponents)
                {
                    Dictionary<string, object> dp = new Dictionary<string, object>();
                    dp["dvo"] = fcdatepart.DateViewOption;
                    dp["GUID"] = fcdatepart.GUID;
                    dp["filterKey"] = fcdatepart.FilterKeyName();
                    dp["DisplayName"] = fcdatepart.DisplayName;
                    fcDateParts.Add(dp);
                }
                d["DateParts"] = fcDateParts;
            }
            return d;
        }

        #endregion JSon
    }
}
