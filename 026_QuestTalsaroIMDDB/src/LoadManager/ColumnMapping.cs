/*
 * Works out how one fact column gets its value from a source DataRow. The constructor chooses the
 * column's settings, either from the fact column itself or from a clone of its mapped domain
 * column, decides whether the column needs an expression evaluation, and binds
 * GetColumnValueHandler to one of four getters: single cell, plain pass-through, lookup table or
 * rule based. The lookup path loads a key/value table into secondarydt once. The rule-based path
 * builds per-rule expression evaluators in valueRuleEvaluators, which GetEvaluatedRule then uses
 * for each row. Several branches also clear the shared dataprep.ZeroCalculatedColumns flag, so
 * building a mapping changes state on the DataPreparation it was given.
 */
using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.LoadManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Quest.Analytics.Model;
    using Quest.Analytics.Model.Enums;
    using MappingType = Quest.Analytics.Model.Enums.MappingType;
    using Quest.Talsaro.IMDDB.Expressions;

    public class ColumnMapping
    {
        /// <summary>
        /// Signature shared by GetdataValuesingleCell, GetdataValueNone, GetdataValueMapped and
        /// GetdataValueRuleBased, so callers can invoke GetColumnValueHandler per row without
        /// knowing which mapping type was chosen.
        /// </summary>
        public delegate object GetValueDelegate(DataRow dr, string sourceColumn);

        public FactColumn Column;

        /// <summary>
        /// Set by the constructor when the source expression is not a plain reference to the column
        /// itself; when true, Evaluator is parsed with the trimmed expression at the end of
        /// construction.
        /// </summary>
        public bool NeedsCalculation;

        /// <summary>
        /// Settings the getters read: mapping type, lookup table, rule base and column properties.
        /// They come from the fact column, or from the mapped domain column's clone.
        /// </summary>
        public DomainColumn DomainProperties;

        public GetValueDelegate GetColumnValueHandler;

        public string expression;

        public ExpressionEvaluator Evaluator;

        /// <summary>
        /// Turns true after the first "Raise Exception" rule match writes its header line to the
        /// refresh log, so that header is written once per instance while each matching row is
        /// still logged.
        /// </summary>
        public bool raisexception;

        /// <summary>
        /// Lookup data for MappingType.LookupTable, filled once in the constructor. If the fetch
        /// fails it stays this empty table, so every lookup finds no match and falls through to the
        /// unmapped value.
        /// </summary>
        private DataTable secondarydt = new DataTable();

        private DataPreparation dataprep;

        /// <summary>
        /// Set to 1 when the lookup key and value columns are the same; GetdataValueMapped then
        /// returns the matched key cell instead of the value cell.
        /// </summary>
        private int lookUpflag;

        /// <summary>
        /// Name of the source row column whose value is matched against the lookup table's key
        /// cells.
        /// </summary>
        private string keycol = string.Empty;

        /// <summary>
        /// Column name passed to the constructor. The rule-based getter reads this column when the
        /// row has it, and the lookup path falls back to it as the key column.
        /// </summary>
        private string sourceIndex;

        /// <summary>
        /// True only when the lookup's mapping dataset resolves to the current dataset, in which
        /// case lookups return the source cell unchanged.
        /// </summary>
        private bool sameDs;

        private bool dontApplyBusinesCol;

        public bool IsAggregatedCalculatedColumn { get; set; }

        /// <summary>
        /// Evaluators for rules whose values are expressions rather than constants, keyed by the
        /// rule. List order depends on the rule type and must match the indexes GetEvaluatedRule
        /// reads.
        /// </summary>
        private Dictionary<ValueRule, List<ExpressionEvaluator>> valueRuleEvaluators = new Dictionary<ValueRule, List<ExpressionEvaluator>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnMapping" />class.
        /// </summary>
        /// <param name="prep">object of dataprepration.</param>
        /// <param name="fc">object of factcolumn.</param>
        /// <param name="Name">column Name.</param>
        public ColumnMapping(DataPreparation prep, FactColumn fc, string Name)
        {
            // The fact column's dontapplyBusinessCol flag decides below whether its own settings
            // win over a mapped domain column.
            this.Column = fc;
            if(fc!=null)
            {
                this.dontApplyBusinesCol = fc.dontapplyBusinessCol;
            }      
            this.dataprep = prep;
            this.sourceIndex = Name;
            // The main evaluator gets its data references here and again in InitExpEvaluator,
            // which only runs when NeedsCalculation is set.
            this.Evaluator = new ExpressionEvaluator(ExpressionContext.None);
            this.Evaluator.AllData = prep.SourceData;
            this.Evaluator.IMDDB = prep.IMDDB;
            this.Evaluator.Dataset = prep.DataSetFact;
            this.DomainProperties = new DomainColumn(prep.IMDDB);

            // With no mapped domain column, or when business columns are turned off, the column's
            // own mapping type, lookup table, rule base and properties are used directly.
            if (fc.MappedDomainColumn == null || this.dontApplyBusinesCol)
            {
                this.DomainProperties.ValueMappingType = fc.MappingType;
                this.DomainProperties.LoopupTable = fc.LookupTable;
                this.DomainProperties.RuleBase = fc.RuleBase;
                this.DomainProperties.Properties = fc.Properties;
            }
            else
            {
                // With a mapped domain column, the settings start from that column's Clone(). Its
                // source expression is rewritten by GetMappedExpression against the fact column's
                // expression, it takes the fact column's friendly name, and the fact column's
                // InternalName becomes a catalog-valid form of the domain column's name.
                DomainColumn  domainCol = fc.MappedDomainColumn;
                this.DomainProperties = (DomainColumn)domainCol.Clone();
                this.DomainProperties.Properties.SourceExpression = this.DomainProperties.Properties.SourceExpression.GetMappedExpression(fc.Properties.SourceExpression);
                this.DomainProperties.Properties.ColumnName = fc.FriendlyName;
                this.Column.InternalName = prep.IMDDB.CatalogGetValidName(fc.MappedDomainColumn.Properties.ColumnName);
            }

            // A calculation is needed only when the source expression differs from "[ColumnName]"
            // and the column is neither a filter nor a single cell. For example, with ColumnName
            // "Sales", "[Sales]" needs none, while "=[Price]*[Qty]" differs from both "[Sales]"
            // and "[fc.Name]" and needs one.
            if (this.DomainProperties.Properties.SourceExpression != "[" + this.DomainProperties.Properties.ColumnName + "]"
                && fc.CalcType != CalculationTypes.Filter && !fc.IsSingleCell)
            {
                // An expression equal to "[fc.Name]" still counts as a calculation when
                // UseExpression is set. Only this branch clears ZeroCalculatedColumns; the
                // IsCalculatedColumn branch below leaves it unchanged.
                if (this.DomainProperties.Properties.SourceExpression != "[" + fc.Name + "]" || (this.DomainProperties.Properties.UseExpression && this.DomainProperties.Properties.SourceExpression == "[" + fc.Name + "]"))
                {
                    this.NeedsCalculation = true;
                    this.dataprep.ZeroCalculatedColumns = false;
                }
                else if (fc.IsCalculatedColumn)
                {
                    this.NeedsCalculation = true;
                }
            }

            // Single-cell columns return early, so they get no mapping-type handler and no
            // expression setup; NeedsCalculation is already false for them because of the check
            // above.
            if (fc.IsSingleCell)
            {
                this.GetColumnValueHandler = this.GetdataValuesingleCell;
                prep.ZeroCalculatedColumns = false;
                return;
            }

            switch (this.DomainProperties.ValueMappingType)
            {
                case MappingType.None:
                    this.GetColumnValueHandler = this.GetdataValueNone;
                    break;
                case MappingType.LookupTable:
                    // The key column is the source expression without its brackets, so "[Region]"
                    // gives "Region". If no configured fact column has that friendly name, the
                    // column name given to the constructor is used.
                    this.keycol = DomainProperties.Properties.SourceExpression.CustomTrimBothEnds('[', ']');
                    if (!prep.DataSetFact.FactColumnsConfigured.Any(f => f.FriendlyName == this.keycol))
                    {
                        this.keycol = this.sourceIndex;
                    }
                    this.GetColumnValueHandler = this.GetdataValueMapped;
                    this.dataprep.ZeroCalculatedColumns = false;
                    var mappingds = new DataSetFact();
                    // The mapping dataset is looked up first among the required dataset facts.
                    // ElementAt(0) throws when none match, and the catch then searches the
                    // workbook's datasets, falling back to the current dataset. sameDs can only be
                    // set on this catch path.
                    try 
                    {
                        var ds = prep.DataSetFact.ReqDataSetFacts.Where(v => v.FriendlyName == DomainProperties.LoopupTable.MappingDataSet);
                        mappingds = ds.ElementAt(0);
                    }
                    catch
                    {
                        mappingds = prep.CurrentWorkbook.DataSheet.DataSets.Where(v => v.Key.FriendlyName == DomainProperties.LoopupTable.MappingDataSet).Select(v => v.Key).FirstOrDefault();
                        if (mappingds == null)
                        {
                            mappingds = prep.DataSetFact;
                        }
                        if(mappingds.FriendlyName==prep.DataSetFact.FriendlyName)
                        {
                            this.sameDs = true;
                        }
                    }

                    // The key column is added first and the value column second. Either can be
                    // null if no configured column has the named friendly name.
                    MirandaList<FactColumn> cols = new MirandaList<FactColumn>();
                    var secondaryFactCol = mappingds.FactColumnsConfigured.Where(v => v.FriendlyName == DomainProperties.LoopupTable.MappingTableKeyColumn).FirstOrDefault();
                    cols.Add(secondaryFactCol);
                    var tertiaryFactCol = mappingds.FactColumnsConfigured.Where(v => v.FriendlyName == DomainProperties.LoopupTable.MappingTableValueColumn).FirstOrDefault();
                    cols.Add(tertiaryFactCol);

                    // The fetch result feeds GetdataValueMapped, which matches on ItemArray[1] and
                    // reads ItemArray[2]. A failure is logged at debug level only and leaves
                    // secondarydt empty.
                    try
                    {                       
                        secondarydt = dataprep.IMDDB.GetData(cols, ResultType.Plan_Report, string.Empty);
                    }
                    catch (Exception)
                    {
                        Quest.Talsaro.Logger.MirandaLogger.LogDebug("Required columns are not present in mapped database");
                    }

                    //if both the source and tertiary cloumn are same then populate the sorce catalog table with keyvalue
                    if (DomainProperties.LoopupTable.MappingTableKeyColumn == DomainProperties.LoopupTable.MappingTableValueColumn)
                    {
                        this.lookUpflag = 1;
                    }
                    break;
                case MappingType.RuleBased:
                    // A rule whose min, max, old and new values are all constants gets no
                    // evaluators, and GetEvaluatedRule returns it unchanged. Any non-constant
                    // value sets NeedsEvaluation and builds a list of evaluators for that rule.
                    dataprep.ZeroCalculatedColumns = false;
                    foreach (ValueRule rule in DomainProperties.RuleBase.Rules)
                    {
                        if (!rule.MinValue.IsConstant() || !rule.MaxValue.IsConstant() || !rule.OldValue.IsConstant() || !rule.NewValue.IsConstant())
                        {
                            rule.NeedsEvaluation = true;
                            List<ExpressionEvaluator> list = new List<ExpressionEvaluator>();
                            // Between rules store evaluators in the order min, max, new value,
                            // which is indexes 0, 1 and 2 in GetEvaluatedRule.
                            if (rule.Operator == "between" || rule.Operator == "not between")
                            {
                                rule.ruleType = RuleType.BetweenType;
                                ExpressionEvaluator eval = new ExpressionEvaluator(ExpressionContext.None);
                                InitExpEvaluator(eval, rule.MinValue, dataprep.IMDDB);
                                list.Add(eval);
                                eval = new ExpressionEvaluator(ExpressionContext.None);
                                InitExpEvaluator(eval, rule.MaxValue, dataprep.IMDDB);
                                list.Add(eval);
                                eval = new ExpressionEvaluator(ExpressionContext.None);
                                InitExpEvaluator(eval, rule.NewValue, dataprep.IMDDB);
                                list.Add(eval);
                            }
                            else if (rule.Operator == "is null" || rule.Operator == "is not null" || rule.Operator == "IN" || rule.Operator == "NOT IN")
                            {
                                ExpressionEvaluator evalNew = new ExpressionEvaluator(ExpressionContext.None);
                                InitExpEvaluator(evalNew, rule.NewValue, dataprep.IMDDB);
                                list.Add(evalNew);
                                rule.ruleType = RuleType.NullType;
                            }
                            else
                            {
                                // Any other operator stores evaluators for the old value and then
                                // the new value, which is indexes 0 and 1.
                                rule.ruleType = RuleType.NonBetweenType;
                                ExpressionEvaluator eval = new ExpressionEvaluator(ExpressionContext.None);
                                InitExpEvaluator(eval, rule.OldValue, dataprep.IMDDB);
                                list.Add(eval);
                                eval = new ExpressionEvaluator(ExpressionContext.None);
                                InitExpEvaluator(eval, rule.NewValue, dataprep.IMDDB);
                                list.Add(eval);
                            }
                            this.valueRuleEvaluators[rule] = list;
                        }
                    }

                    this.GetColumnValueHandler = this.GetdataValueRuleBased;
                    break;
            }

            if (this.NeedsCalculation)
            {
                // A leading '=' is removed before parsing, so "=SUM([Qty])" becomes "SUM([Qty])".
                // That trimmed text is also what gets checked for aggregate functions.
                this.expression = DomainProperties.Properties.SourceExpression.TrimStart('=');
               this.InitExpEvaluator(this.Evaluator, this.expression, dataprep.IMDDB);
                this.IsAggregatedCalculatedColumn = this.expression.ContainsAggregateFunctions();
            }
        }

        /// <summary>
        /// This method is used to initialize a caluclated field evaluator.
        /// </summary>
        /// <param name="evaluator">Expression evaluator</param>
        /// <param name="expression">Caluclated field's expression</param>
        /// <param name="imdbInstance">IMDDB instance containing various data references.</param>
        public void InitExpEvaluator(ExpressionEvaluator evaluator, string expression, IIMDBInterface imdbInstance)
        {
            // The data references come from dataprep, not from imdbInstance. The parameter is used
            // only for global variable substitution.
            evaluator.AllData = dataprep.SourceData;
            evaluator.IMDDB = dataprep.IMDDB;
            evaluator.Dataset = dataprep.DataSetFact;

            // The stages run in order, each on the output of the one before: constant conversion,
            // parser adjustment, substitution of calculated fields, substitution of global
            // variables, aggregate parsing, then the final parse into the evaluator.
            expression = expression.ConvertIfConstant();
            expression = (Parser.AdjustExpresion(expression));
            expression = evaluator.SubtituteCalcualatedFields(expression);
            expression = GlobalVariableEvaluator.SubstituteVariables(expression, imdbInstance);
            // Aggregate parsing needs the workbook's dataset keys and is skipped for the Export
            // step, where the expression is parsed without it.
            if (this.dataprep.StepType != DataSetFactStepType.Export)
            {
                expression = evaluator.ParseAggregates(expression, this.dataprep.CurrentWorkbook.DataSheet.DataSets.Keys);
            }
            evaluator.ParseExpression(expression);
        }

        /// <summary>
        /// This methods returns the singel cell value
        /// </summary>
        /// <param name="sourceRow">object of DataRow.</param>
        /// <param name="sourceColumn">Name of the column.</param>
        /// <returns>single cell value</returns>
        public object GetdataValuesingleCell(DataRow sourceRow, string sourceColumn)
        {
            // Ignores the row. The value is the fact column's SampleData validated against its
            // data type, with the column's error value as the fallback passed to ValidateData.
            object singleCellValue = this.Column.SampleData.ValidateData(this.Column.DataType, Column.Properties.ErrorValue);
            return singleCellValue;
        }

        /// <summary>
        /// Checks the row value against every rule in order, with no early exit. Each matching rule
        /// overwrites the result, so the last match wins. For example, with rules "&gt; 10 gives
        /// High" and "&gt; 100 gives Very High", the value 150 matches both and returns "Very
        /// High". If no rule matches, the original cell value is returned.
        /// </summary>
        public object GetdataValueRuleBased(DataRow sourcerow, string sourceColumn)
        {
            object ret = null;
            // Reads the column named at construction when the row's table has it, and otherwise
            // the column the caller named.
            if (sourcerow.Table.Columns.Contains(this.sourceIndex))
            {
                ret = sourcerow[this.sourceIndex];
            }
            else
            {
                ret = sourcerow[sourceColumn];
            }

            object returnvalue = null;
            bool isnull = false;
            // This dataset-level setting decides whether string comparisons in between, IN, NOT
            // IN, contains, =, !=, starts with and ends with use upper-casing or
            // OrdinalIgnoreCase, or exact matching.
            bool caseSensitive = dataprep.DataSetFact.EnableCaseSensitivity;
            foreach (ValueRule rule in DomainProperties.RuleBase.Rules)
            {
                ValueRule tRule = null;
                // Expression-valued rules are resolved against this row into a copy, so tRule
                // holds literal text for the comparisons below.
                tRule = GetEvaluatedRule(rule, sourcerow);
                bool ruleapplied = false;
                // Any conversion or parse error in a comparison, such as a non-numeric text under
                // a Numeric column, is caught and logged. The rule then counts as not applied and
                // the loop moves on to the next rule.
                try
                {
                    switch (tRule.@Operator)
                    {
                        case "between":
                            {
                                // Between is inclusive at both ends: a numeric 5 between 1 and 5
                                // applies. Text columns compare with string CompareTo,
                                // upper-casing both sides when case sensitivity is off.
                                if (Column.DataType == DataType.Date || Column.DataType == DataType.Date)
                                {
                                    if (Convert.ToDateTime(ret) >= Convert.ToDateTime(tRule.MinValue) && Convert.ToDateTime(ret) <= Convert.ToDateTime(tRule.MaxValue))
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else if (Column.DataType == DataType.Numeric)
                                {
                                    if (Convert.ToDecimal(ret) >= Convert.ToDecimal(tRule.MinValue) && Convert.ToDecimal(ret) <= Convert.ToDecimal(tRule.MaxValue))
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else
                                {
                                    if (!caseSensitive)
                                    {
                                        if (Convert.ToString(ret).ToUpper().CompareTo(tRule.MinValue.ToUpper()) >= 0 && Convert.ToString(ret).ToUpper().CompareTo(tRule.MaxValue.ToUpper()) <= 0)
                                        {
                                            ruleapplied = true;
                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToString(ret).CompareTo(tRule.MinValue) >= 0 && Convert.ToString(ret).CompareTo(tRule.MaxValue) <= 0)
                                        {
                                            ruleapplied = true;
                                        }
                                    }
                                }
                                break;
                            }

                        // The exact inverse of between for each data type: a value on either
                        // boundary does not match. For example, 5 not between 1 and 5 is false.
                        case "not between":
                            {
                                if (Column.DataType == DataType.Date || Column.DataType == DataType.Date)
                                {
                                    if (Convert.ToDateTime(ret) >= Convert.ToDateTime(tRule.MinValue) && Convert.ToDateTime(ret) <= Convert.ToDateTime(tRule.MaxValue))
                                    {
                                        ruleapplied = false;
                                    }
                                    else
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else if (Column.DataType == DataType.Numeric)
                                {
                                    if (Convert.ToDecimal(ret) >= Convert.ToDecimal(tRule.MinValue) && Convert.ToDecimal(ret) <= Convert.ToDecimal(tRule.MaxValue))
                                    {
                                        ruleapplied = false;
                                    }
                                    else
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else
                                {
                                    if (!caseSensitive)
                                    {
                                        if (Convert.ToString(ret).ToUpper().CompareTo(tRule.MinValue.ToUpper()) >= 0 && Convert.ToString(ret).ToUpper().CompareTo(tRule.MaxValue.ToUpper()) <= 0)
                                        {
                                            ruleapplied = false;
                                        }
                                        else
                                        {
                                            ruleapplied = true;
                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToString(ret).CompareTo(tRule.MinValue) >= 0 && Convert.ToString(ret).CompareTo(tRule.MaxValue) <= 0)
                                        {
                                            ruleapplied = false;
                                        }
                                        else
                                        {
                                            ruleapplied = true;
                                        }
                                    }
                                }

                                break;
                            }

                        case "IN":
                            {
                                // The IN list is split on commas without trimming, so "A, B" holds
                                // " B", which does not equal "B". Dates compare after converting
                                // each item. Other types compare the value's string form against
                                // the items, upper-cased when case sensitivity is off.
                                string[] oldArr = tRule.OldValue.Split(Convert.ToChar(","));
                                if (Column.DataType == DataType.Date || Column.DataType == DataType.Date)
                                {
                                    for (int i = 0; i < oldArr.Length; i++)
                                    {
                                        if (Convert.ToDateTime(ret) == Convert.ToDateTime(oldArr[i]))
                                        {
                                            ruleapplied = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (oldArr.Count() > 0)
                                    {
                                        if (!caseSensitive)
                                        {
                                            oldArr = oldArr.Select(str => str.ToUpper()).ToArray(); 
                                            if (oldArr.Contains(ret.ToString().ToUpper()))
                                            {
                                                ruleapplied = true;
                                            }
                                        }
                                        else
                                        {
                                            oldArr = oldArr.Select(str => str).ToArray();
                                            if (oldArr.Contains(ret.ToString()))
                                            {
                                                ruleapplied = true;
                                            }
                                        }
                                    }
                                }

                                break;
                            }

                        case "NOT IN":
                            {
                                // For dates the loop stops at the first equal item, so the rule
                                // applies only when no item matches. Other types upper-case the
                                // whole list before splitting when case sensitivity is off.
                                if (Column.DataType == DataType.Date || Column.DataType == DataType.Date)
                                {
                                    string[] oldArr1 = tRule.OldValue.Split(Convert.ToChar(","));
                                    for (int i = 0; i < oldArr1.Length; i++)
                                    {
                                        if (Convert.ToDateTime(ret) == Convert.ToDateTime(oldArr1[i]))
                                        {
                                            ruleapplied = false;
                                            break;
                                        }
                                        else
                                        {
                                            ruleapplied = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (!caseSensitive)
                                    {
                                        string[] oldArr = tRule.OldValue.ToUpper().Split(Convert.ToChar(","));
                                        if (oldArr.Count() > 0)
                                        {
                                            if (oldArr.Contains(ret.ToString().ToUpper()))
                                            {
                                                ruleapplied = false;
                                            }
                                            else
                                            {
                                                ruleapplied = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        string[] oldArr = tRule.OldValue.Split(Convert.ToChar(","));
                                        if (oldArr.Count() > 0)
                                        {
                                            if (oldArr.Contains(ret.ToString()))
                                            {
                                                ruleapplied = false;
                                            }
                                            else
                                            {
                                                ruleapplied = true;
                                            }
                                        }
                                    }
                                }

                                break;
                            }

                        case "is null":
                            {
                                // Convert.ToString returns an empty string for null and DBNull, so
                                // empty strings and database nulls both satisfy "is null".
                                if (ret == null || string.IsNullOrEmpty(Convert.ToString(ret)) || isnull)
                                {
                                    ruleapplied = true;
                                }

                                break;
                            }

                        case "is not null":
                            {
                                if (ret != null && !String.IsNullOrEmpty(Convert.ToString(ret)) && !isnull)
                                {
                                    ruleapplied = true;
                                }

                                break;
                            }

                        // An empty OldValue is found at index 0 of every string, so "contains"
                        // with no text applies to every row and "does not contain" to none.
                        case "contains":
                            {
                                if (!caseSensitive)
                                {
                                    if (Convert.ToString(ret).IndexOf(tRule.OldValue, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else
                                {
                                    if (Convert.ToString(ret).IndexOf(tRule.OldValue, StringComparison.Ordinal) >= 0)
                                    {
                                        ruleapplied = true;
                                    }
                                }

                                break;
                            }

                        case "does not contain":
                            {
                                if (!caseSensitive)
                                {
                                    if (Convert.ToString(ret).IndexOf(tRule.OldValue, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                    }
                                    else
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else
                                {
                                    if (Convert.ToString(ret).IndexOf(tRule.OldValue, StringComparison.Ordinal) >= 0)
                                    {
                                    }
                                    else
                                    {
                                        ruleapplied = true;
                                    }
                                }

                                break;
                            }

                        case "=":
                            {
                                switch (Column.DataType)
                                {
                                    case DataType.Numeric:
                                        if (Convert.ToDecimal(ret) == Convert.ToDecimal(tRule.OldValue))
                                        {
                                            ruleapplied = true;
                                        }

                                        break;
                                    case DataType.String:
                                        // For strings, a literal "NULL" old value matches empty or
                                        // null cells, and any other old value compares for
                                        // equality. Numeric values compare as decimals, and dates
                                        // compare against DateTime.Parse of the old value.
                                        if (tRule.OldValue != "NULL")
                                        {
                                            if (!caseSensitive)
                                            {
                                                if (!Convert.ToString(ret).Equals(tRule.OldValue, StringComparison.OrdinalIgnoreCase))
                                                {
                                                 }
                                                else
                                                {
                                                    ruleapplied = true;
                                                }
                                            }
                                            else
                                            {
                                                if (!Convert.ToString(ret).Equals(tRule.OldValue, StringComparison.Ordinal))
                                                {
                                                }
                                                else
                                                {
                                                    ruleapplied = true;
                                                }
                                            }
                                        }
                                        else if (tRule.OldValue == "NULL" && string.IsNullOrEmpty(Convert.ToString(ret)))
                                        {
                                            ruleapplied = true;
                                        }

                                        break;
                                    case DataType.Date:
                                        ruleapplied = DateTime.Compare(Convert.ToDateTime(ret), DateTime.Parse(tRule.OldValue)) == 0;
                                        break;
                                }

                                break;
                            }

                        case "!=":
                            {
                                switch (Column.DataType)
                                {
                                    case DataType.Numeric:
                                        if (Convert.ToDecimal(ret) != Convert.ToDecimal(tRule.OldValue))
                                        {
                                            ruleapplied = true;
                                        }

                                        break;
                                    case DataType.String:
                                        // Mirrors "=": a literal "NULL" matches any non-empty
                                        // string, and any other old value matches strings that
                                        // differ from it.
                                        if (tRule.OldValue == "NULL")
                                        {
                                            if (!string.IsNullOrEmpty(Convert.ToString(ret)))
                                            {
                                                ruleapplied = true;
                                            }
                                        }
                                        else if (tRule.OldValue != "NULL")
                                        {
                                            if (!caseSensitive)
                                            {
                                                if (Convert.ToString(ret).Equals(tRule.OldValue, StringComparison.OrdinalIgnoreCase))
                                                {
                                                }
                                                else
                                                {
                                                    ruleapplied = true;
                                                }
                                            }
                                            else
                                            {
                                                if (Convert.ToString(ret).Equals(tRule.OldValue, StringComparison.Ordinal))
                                                {
                                                }
                                                else
                                                {
                                                    ruleapplied = true;
                                                }
                                            }
                                        }

                                        break;
                                    case DataType.Date:
                                        ruleapplied = DateTime.Compare(Convert.ToDateTime(ret), DateTime.Parse(tRule.OldValue)) != 0;
                                        break;
                                }

                                break;
                            }

                        // Ordering operators handle only Numeric and Date columns, so on a String
                        // column they never apply. For dates the cell is cast straight to
                        // DateTime, which throws into the catch if the cell holds text.
                        case "<":
                            switch (Column.DataType)
                            {
                                case DataType.Numeric:
                                    if (Convert.ToDecimal(ret) < Convert.ToDecimal(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                                case DataType.Date:
                                    if ((DateTime)ret < DateTime.Parse(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                            }

                            break;
                        case ">":
                            switch (Column.DataType)
                            {
                                case DataType.Numeric:
                                    if (Convert.ToDecimal(ret) > Convert.ToDecimal(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                                case DataType.Date:
                                    if ((DateTime)ret > DateTime.Parse(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                            }

                            break;
                        case "<=":
                            switch (Column.DataType)
                            {
                                case DataType.Numeric:
                                    if (Convert.ToDecimal(ret) <= Convert.ToDecimal(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                                case DataType.Date:
                                    if ((DateTime)ret <= DateTime.Parse(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                            }

                            break;
                        case ">=":
                            switch (Column.DataType)
                            {
                                case DataType.Numeric:
                                    if (Convert.ToDecimal(ret) >= Convert.ToDecimal(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                                case DataType.Date:
                                    if ((DateTime)ret >= DateTime.Parse(tRule.OldValue))
                                    {
                                        ruleapplied = true;
                                    }

                                    break;
                            }

                            break;

                        case "starts with":
                            {
                                if (!caseSensitive)
                                {
                                    if (Convert.ToString(ret).StartsWith(tRule.OldValue, StringComparison.OrdinalIgnoreCase))
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else
                                {
                                    if (Convert.ToString(ret).StartsWith(tRule.OldValue, StringComparison.Ordinal))
                                    {
                                        ruleapplied = true;
                                    }
                                }

                                break;
                            }

                        case "ends with":
                            {
                                if (!caseSensitive)
                                {
                                    if (Convert.ToString(ret).EndsWith(tRule.OldValue, StringComparison.OrdinalIgnoreCase))
                                    {
                                        ruleapplied = true;
                                    }
                                }
                                else
                                {
                                    if (Convert.ToString(ret).EndsWith(tRule.OldValue, StringComparison.Ordinal))
                                    {
                                        ruleapplied = true;
                                    }
                                }

                                break;
                            }
                    }
                }
                catch (Exception ex)
                {
                    Quest.Talsaro.Logger.MirandaLogger.LogError("Dataprepation_rule_mapping_error", ex);
                }

                // A matching rule's "Null" or empty new value becomes the data type's null value,
                // and "Raise Exception" logs the row. A later matching rule can still overwrite
                // either result.
                if (ruleapplied)
                {
                    if (tRule.NewValue != "Raise Exception")
                    {
                        if (tRule.NewValue == "Null" || string.IsNullOrEmpty(tRule.NewValue))
                        {
                            returnvalue = Column.DataType.NullValue();
                        }
                        else
                        {
                            returnvalue = tRule.NewValue;
                        }
                    }
                    else
                    {
                        // For "Raise Exception", the first match on this instance writes a header
                        // line, and every match writes the serialized row. The result becomes the
                        // column's error value, or an empty string when none is set.
                        if (!raisexception)
                        {
                            this.dataprep.CurrentWorkbook.RefreshLog.WriteLog("{" + this.dataprep.DataSetFact.FriendlyName + "}Datapreparation_raise_exception");
                            raisexception = true;
                        }

                        this.dataprep.CurrentWorkbook.RefreshLog.WriteLog("{" + this.dataprep.DataSetFact.FriendlyName + "}" + sourcerow.Serialize());
                        if (!string.IsNullOrEmpty(this.Column.Properties.ErrorValue))
                        {
                            returnvalue = this.Column.Properties.ErrorValue;
                        }
                        else
                        {
                            returnvalue = string.Empty;
                        }
                    }
                }
                else if (isnull)
                {
                    returnvalue = Column.DataType.NullValue();
                }
            }

            // A null returnvalue means no rule produced a value, so the value read from the row is
            // returned unchanged.
            if (returnvalue == null)
            {
                if (isnull)
                {
                    return Column.DataType.NullValue();
                }
                else
                {
                    return ret;
                }
            }

            return returnvalue;
        }

        /// <summary>
        /// Finds the first row of secondarydt whose ItemArray[1] text equals the text of the row's
        /// key column, and returns its ItemArray[2], or ItemArray[1] when lookUpflag is 1. For
        /// example, key "A" against a row ["…","A","Alpha"] returns "Alpha". If the mapping dataset
        /// is this dataset, the source cell is returned as is.
        /// </summary>
        public object GetdataValueMapped(DataRow sourcerow, string sourceColumn)
        {
            if (this.sameDs)
            {
                return sourcerow[sourceColumn];
            }
            else
            {
            var t = secondarydt.AsEnumerable();
            IEnumerable<object> d;
            if (this.lookUpflag == 0)
            {
                d = t.Where(v => v.ItemArray[1].ToString() == sourcerow[this.keycol].ToString()).Select(v => v.ItemArray[2]);
            }
            else
            {
                d = t.Where(v => v.ItemArray[1].ToString() == sourcerow[this.keycol].ToString()).Select(v => v.ItemArray[1]);
            }

            // When several lookup rows match, the first one in secondarydt order is used. An empty
            // matched value becomes the data type's null value.
            if (d.Count() != 0)
            {
                string ret = d.ElementAt(0).ToString();
                try
                {
                    if (string.IsNullOrEmpty(ret))
                    {
                        return Column.DataType.NullValue();
                    }
                    else
                    {
                        return ret;
                    }
                }
                catch
                {
                    if (string.IsNullOrEmpty(DomainProperties.Properties.ErrorValue))
                    {
                        return Column.DataType.NullValue();
                    }

                    return DomainProperties.Properties.ErrorValue;
                }
            }
            else
            {
                // With no match, an empty unmapped setting gives the data type's null value.
                // Otherwise the unmapped text goes through global variable evaluation with the
                // workbook's variables.
                string un = DomainProperties.LoopupTable.MappingTableUnmappedValue;
                if (string.IsNullOrEmpty(un))
                {
                    return Column.DataType.NullValue();
                }
                else
                {
                    return GlobalVariableEvaluator.DetectAndEvaluateValueForColumnMapping(un, this.dataprep.CurrentWorkbook.GlobalVariables, false);
                }
            }
        }
        }

        /// <summary>
        /// Returns the raw cell, including DBNull, with no conversion.
        /// </summary>
        public object GetdataValueNone(DataRow sourcerow, string sourceColumn)
        {
            return sourcerow[sourceColumn];
        }

        /// <summary>
        /// Resolves a rule's expression values against one row and returns a copy, so each row's
        /// results never overwrite the shared rule definition. Rules with only constant values are
        /// returned as they are.
        /// </summary>
        public ValueRule GetEvaluatedRule(ValueRule rule, DataRow sourceRow)
        {
            if (rule.NeedsEvaluation)
            {
                // The row's position in Rows is used to index the table's DefaultView, so this
                // relies on the view having no sort or filter that changes row order.
                DataRowView view = sourceRow.Table.DefaultView[sourceRow.Table.Rows.IndexOf(sourceRow)];
                ValueRule temp = (ValueRule)rule.Clone();
                switch (rule.ruleType)
                {
                    // The indexes follow the order the constructor built each list in: between is
                    // [min, max, new], non-between is [old, new], and null-type is [new].
                    case RuleType.BetweenType:
                        temp.MinValue = this.valueRuleEvaluators[rule][0].EvaluateExpressionRow(temp.MinValue, view).ToString();
                        temp.MaxValue = this.valueRuleEvaluators[rule][1].EvaluateExpressionRow(temp.MaxValue, view).ToString();
                        temp.NewValue = this.valueRuleEvaluators[rule][2].EvaluateExpressionRow(temp.NewValue, view).ToString();
                        break;
                    case RuleType.NonBetweenType:
                        temp.OldValue = this.valueRuleEvaluators[rule][0].EvaluateExpressionRow(temp.OldValue, view).ToString();
                        temp.NewValue = this.valueRuleEvaluators[rule][1].EvaluateExpressionRow(temp.NewValue, view).ToString();
                        break;
                    case RuleType.NullType:
                        temp.NewValue = this.valueRuleEvaluators[rule][0].EvaluateExpressionRow(temp.NewValue, view).ToString();
                        break;
                }

                return temp;
            }

            return rule;
        }
    }
}
