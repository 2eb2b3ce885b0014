/*
 * Evaluates a text formula against tabular data one row at a time and returns a value per row.
 * SetExpression prepares a formula in several steps: it normalizes it and substitutes global
 * variables, then precomputes aggregate calls into accumulators registered in the shared context,
 * optionally grouped by a following By call. It also rewrites [dataset].[column] references into
 * dotted names, adds those columns to AllData, and parses the final text into a root node.
 * EvaluateExpressionRow then points that root at one DataRowView. Rows come either from a
 * DataTable cleaned into typed columns, or from object arrays that PrepareforCalculatedData loads
 * into a FastTable; the lazy GetCalculatedData(bool, bool) then replays them through one reusable
 * DataTable row and must run after it. The validation methods use this second path to check
 * whether a formula gives one value across all rows.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace Quest.Talsaro.IMDDB.Expressions
{
    /// <summary>
    /// Holds one prepared formula, made of the root node and its rewritten text in Expression,
    /// together with the data it is evaluated against. Every evaluation method reuses that state,
    /// and each SetExpression call replaces it.
    /// </summary>
    public class ExpressionEvaluator :IDisposable
    {
        /// <summary>
        /// When true, SetExpression rewrites only cross-dataset references and leaves aggregate
        /// calls in the text without precomputing them.
        /// </summary>
        public bool ischeck;
        public IIMDBInterface IMDDB { get; set; }

        public DataTable AllData { get; set; }

        public FastTable FastTable { get; set; }

        /// <summary>
        /// Shared with every parse node built by ParseExpression. ParseAggregates fills in its data
        /// source, IMDB instance and dataset, and registers precomputed accumulators in its
        /// function generator.
        /// </summary>
        private Context context = new Context();
        /// <summary>
        /// ParseJoin adds one entry per [dataset].[column] match, or null when the dataset or
        /// column is not found. SetExpression turns non-null entries into AllData columns and
        /// reports a null entry as a missing property.
        /// </summary>
        public MirandaList<FactColumn> extraColumns = new MirandaList<FactColumn>();
        /// <summary>
        /// Set only by ParseExpression(string); EvaluateExpressionRow needs it to be set first.
        /// </summary>
        private ExpressionBase root;

        private DataSetFact _dataSetFact;
        /// <summary>
        /// Shares its backing field with the evaluation methods, so GetCalculatedData and
        /// PrepareforCalculatedData overwrite whatever a caller set here.
        /// </summary>
        public DataSetFact Dataset
        {
            get { return _dataSetFact; }
            set { _dataSetFact = value; }
        }

        public ExpressionContext ExpressionContext { get; set; }

        /// <summary>
        /// Becomes Different once ParseJoin sees a cross-dataset reference. SetExpression then adds
        /// extra columns, and GetCleanDataFast fills empty int cells with 0.
        /// </summary>
        public ExpressionMode ExpMode { get; set; }

        public string Expression { get; set; }

        public string PrimaryDataset = string.Empty;

        /// <summary>
        /// Stores the caller's expression context in the shared Context and applies the display
        /// date/time format to the current thread.
        /// </summary>
        public ExpressionEvaluator(ExpressionContext expcontext)
        {
            context.context = expcontext;
            WindowsUserDataEnvironment.SetCurrentThreadDisplayDateTimeFormat();
        }

        /// <summary>
        /// Evaluates a formula against every row of dt and returns one result per row, in row
        /// order. A failed parenthesis check throws after only the two assignments below have run.
        /// An empty table gives an empty array.
        /// </summary>
        public object[] GetCalculatedData(DataSetFact datasetfact, string expression, DataTable dt, IIMDBInterface imdbInstance)
        {

            object[] results = new object[dt.Rows.Count];

            // Assign
            _dataSetFact = datasetfact;
            AllData = dt;

            // Normalize the expresion
            expression = Parser.AdjustExpresion(expression);

            if (Parser.ParseSyntax(expression))
            {
                // 2.) Set the expression to the root AST node
                SetExpression(expression, imdbInstance);

                // 3.) Traverse the AST subtree calculating the result and backpropagating it to the root or to the last context switch
                //      e.g. we have parenthesis in our expressions

                int row = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // results[row] takes the view's row at the same index, which lines up with
                    // dt.Rows only while the default view has no sort or filter.
                    DataRowView drv = dt.DefaultView[row];
                    results[row] = EvaluateExpressionRow(Expression, drv);
                    row++;
                }
            }
            else
            {
                throw new Exception("Syntax error. Parenthesis do not match");
            }

            return results;
        }

        /// <summary>
        /// Evaluates a calculated column over dt and rebuilds the caller's factlist in place. When
        /// dt has a "row" column, a numeric row fact goes first, followed by the original facts in
        /// their order, because GetCleanData reads columns by position. A null factlist returns an
        /// array of nulls, one per row of dt.
        /// </summary>
        public object[] GetCalculatedData(MirandaList<FactColumn> factlist, FactColumn calculatedColumn, DataTable dt, IIMDBInterface imdbInstance)
        {
            object[] results = new object[dt.Rows.Count];
            if (factlist != null)
            {
                MirandaList<FactColumn> facts = new MirandaList<FactColumn>();
                facts.AddRange(factlist);
                factlist.Clear();
                FactColumn newFC = new FactColumn();
                newFC.FriendlyName = "row";
                newFC.Name = "row";
                newFC.InternalName = "row";
                newFC.DataType = DataType.Numeric;
                newFC.SampleData = "1";
                newFC.ParentFactName = calculatedColumn.ParentFactName;
                //only add row column if it present in the datatable passed in, ie not part of the cleaned data table.
                if (dt.Columns.Contains("row"))
                {
                    factlist.Add(newFC);
                }
                factlist.AddRange(facts);
                DataSetFact d = new DataSetFact();
                
                // The else branch runs only when there are no facts and dt has no row column. It
                // adds a row column and one blank row to dt so the formula is still evaluated, and
                // resizes results to match; for an empty dt this gives one result.
                if(factlist.Count != 0)
                {
                    d.Name = factlist[0].ParentFactName;
                }
                else
                {
                    dt.Columns.Add("row");
                    dt.Rows.Add(dt.NewRow());
                    results = new object[dt.Rows.Count];
                }
                d.FactColumnsConfigured = factlist;
                _dataSetFact = d;
                // GetCleanData moves every row out of dt into a typed table, so after this dt has
                // no rows and AllData holds the cleaned copies.
                AllData = GetCleanData(d, dt);
                SetExpression(calculatedColumn.Expression, imdbInstance);
                int row = 0;
                foreach (DataRow dr in AllData.Rows)
                {
                    DataRowView drv = AllData.DefaultView[row];
                    // A row whose evaluation throws gets an empty string, so one failing row does
                    // not stop the rest.
                    try
                    {
                        results[row] = EvaluateExpressionRow(Expression, drv);
                    }
                    catch
                    {
                        results[row] = "";
                    }
                    row++;
                }
            }
            return results;
        }

        /// <summary>
        /// First step of the streaming path. It loads rdr into FastTable, prepares the formula, and
        /// sets AllData to an empty table of the fact columns with an int row column at ordinal 0.
        /// GetCalculatedData(bool, bool) must run after it. _dataSetFact must already be set,
        /// because its case-sensitivity setting is copied into the new dataset. A null factlist
        /// leaves all state unchanged.
        /// </summary>
        public void PrepareforCalculatedData(MirandaList<FactColumn> factlist, FactColumn calculatedColumn, IEnumerable<object[]> rdr, IIMDBInterface imdbInstance)
        {
            Dictionary<uint, object> dictionaryResult = new Dictionary<uint, object>();
            if (factlist != null)
            {
                DataSetFact d = new DataSetFact();

                if (factlist.Count != 0)
                {
                  d.Name = factlist[0].ParentFactName;
                }
                d.FactColumnsConfigured = factlist;
                d.EnableCaseSensitivity = _dataSetFact.EnableCaseSensitivity;
                _dataSetFact = d;
                // ExpMode here is whatever an earlier ParseJoin left, because SetExpression for
                // this formula only runs on the next line.
                FastTable = GetCleanDataFast(d, rdr, ExpMode);
                SetExpression(calculatedColumn.Expression, imdbInstance);
                //Set row column for getting calculated Data
                AllData = d.FactColumns.GetDataTable();
                // GetCalculatedData copies each FastTable row into AllData by position and reads
                // the row id from this column, so its ordinal matters.
                DataColumn dc = AllData.Columns.Add("row", typeof(int));
                dc.SetOrdinal(0);
            }
        }

        /// <summary>
        /// Lazily evaluates the prepared formula once per FastTable row and yields (row id, result)
        /// pairs; nothing runs until the caller enumerates. With useRow false every key is 0.
        /// </summary>
        public IEnumerable<KeyValuePair<uint,object>> GetCalculatedData(bool useRow,bool clearTableimmediately)
        {
            // Clearing the rows and adding one fresh row leaves AllData with exactly one row,
            // which DefaultView[0] below always refers to. Each FastTable row is copied into it
            // before evaluation.
            var dr = this.AllData.NewRow();
            AllData.Rows.Clear();
            AllData.Rows.Add(dr);
            uint rowid = 0;
            for (int countRow = 0; countRow < this.FastTable.Count; countRow++)
            {
                GetRowFromFastRow(dr, this.FastTable.Rows[countRow]);
                // The id comes from the copied row column. A value that does not convert to an
                // unsigned integer throws here, outside the evaluation catch.
                if (useRow)
                {
                    rowid = Convert.ToUInt32(AllData.Rows[0]["row"]);
                }
                DataRowView drv = AllData.DefaultView[0];
                object result;
                try
                {
                    result = EvaluateExpressionRow(Expression, drv);
                }
                catch
                {
                    result = "";
                }
                yield return new KeyValuePair<uint, object>(rowid, result);
            }
            // Runs only after the caller has enumerated every pair. A caller that breaks out
            // early, as the validation loops do on a mismatch, leaves both tables filled.
            if (clearTableimmediately)
            {
                this.FastTable.Clear();
                AllData.Clear();
            }
        }

        /// <summary>
        /// Rewrites each top-level aggregate call into a call named by the guid of an accumulator
        /// that is computed here and registered in the shared context, then returns the rewritten
        /// text. A first pass splits the text into top-level calls, each with its name, inner text
        /// and positions. If any top-level call is By, an aggregate directly followed by By is
        /// computed per group; otherwise each aggregate is computed alone. Calls that are not
        /// aggregates are handled by recursing into their inner text.
        /// </summary>
        public string ParseAggregates(string expression, IEnumerable<DataSetFact> allDataSets)
        {
            int bracketCounter = 0;
            StringBuilder sb = new StringBuilder();
            StringBuilder functionName = new StringBuilder();
            List<ExpressionPart> funcs = new List<ExpressionPart>();
            // Set when any top-level call is named By; it selects the grouped branch for the whole
            // expression.
            bool grpall = false;
            ExpressionPart grp = new ExpressionPart();
            int position = 0;

            bool parse = false;
            bool isSquareBracket = false;

            // The shared context reads data from AllData when that is set, and from FastTable only
            // otherwise.
            if (AllData != null)
            {
                context.AllData = AllData;
            }
            else
            {
                context.FastTable = FastTable;
            }

            context.IMDDB = this.IMDDB;
            context.datasetfact = this._dataSetFact;


            //adjust expression - add first any parenthesis functions ..whatever they are !
            foreach (char c in expression)
            {
                // Letters gather into the next call's name only outside square brackets and
                // outside a call, and are cleared when a top-level call closes. Example: in
                // Sum([Amount]) By([Region]) the name gathers Sum, is stored with inner text
                // [Amount] at the first top-level close, then gathers By.
                if (Char.IsLetter(c) && !isSquareBracket && !parse)
                    functionName.Append(c);

                if (c == '[')
                    isSquareBracket = true;
                else
                {
                    if (c == ']')
                        isSquareBracket = false;
                }
                // A close at depth 1 ends a top-level call. This check runs before the decrement
                // and before the character could be appended, so the outer parenthesis is left out
                // of subexpression while inner ones are kept.
                if (c == ')' && bracketCounter == 1)
                {
                    grp.end = position;
                    grp.function = functionName.ToString();
                    if (grp.function == "By")
                        grpall = true;
                    grp.subexpression = sb.ToString();
                    funcs.Add(grp);
                    parse = false;
                    grp = new ExpressionPart();
                    sb.Remove(0, sb.Length);
                    functionName.Remove(0, functionName.Length);

                }

                if (c == ')')
                    bracketCounter--;
                if (parse)
                    sb.Append(c);

                // Only the first '(' after a top-level call has closed starts a new part. Deeper
                // ones only raise the depth; they were already appended as inner text.
                if (c == '(')
                {
                    bracketCounter++;
                    if (parse == false)
                    {
                        parse = true;
                        grp.start = position;
                    }
                }
                position++;
            }
            // The calls recorded above keep the [dataset].[column] form, while the text being
            // rewritten now uses [dataset.column], so the replacements below try both spellings.
            expression = ParseJoin(expression, allDataSets);
            StringBuilder parsedExpression = new StringBuilder(expression.CustomRemoveWhiteSpaces());
            
            if(grpall)
            {
                foreach (ExpressionPart func in funcs)
                {
                    //If(sth.By(grp), Dup(x) <= Sum(x,grp))
                    //Dup:By(grp) <= Sum(x, grp)
                    if(func.function != "By") //eg Sum() //
                    {
                        // Assumes the call right after an aggregate is its By. When no call
                        // follows, an empty part stands in, so no By is matched.
                        int nextIndex = funcs.IndexOf(func) + 1;
                        ExpressionPart byFunc = nextIndex < funcs.Count ? funcs[nextIndex] : new ExpressionPart();
                        // Example: Sum([Amount]) followed by By([Region]) becomes one By aggregate
                        // over Amount grouped by Region, and the pair is replaced by
                        // <guid>([Region]).
                        if(func.function.IsAggregateFunction() && byFunc.function == "By")
                        {
                            string subexp1 = func.subexpression.Replace("].[", ".");
                            string subexp2 = byFunc.subexpression.Replace("].[", ".");

                            // Brackets are stripped for column lookup, so [Sales].[Amount] becomes
                            // Sales.Amount. That name is kept only if the current data has a
                            // column of that exact name; otherwise it is cut to the part after the
                            // first dot.
                            string newsubexp1 = func.subexpression.Replace("[", "").Replace("]", "");
                            string newsubexp2 = byFunc.subexpression.Replace("[", "").Replace("]", "");

                            AggregateFunction byAggFun = FunctionGenerator.GetAggFunction("By");
                            byAggFun.IMDDB = this.IMDDB;
                            byAggFun.FunctionName = func.function;
                            byAggFun.PrimaryDS = _dataSetFact;
                            byAggFun.AllDatasetsInDataSheet = allDataSets;
                            bool hasDotElements = false;
                            if(AllData != null)
                            {
                                byAggFun.AllData = AllData;
                                if(newsubexp1.IndexOf(".") != -1)
                                {
                                    if(!AllData.Columns.Contains(newsubexp1))
                                    {
                                        newsubexp1 = newsubexp1.Split('.')[1];
                                    }
                                    hasDotElements = true;
                                }
                                if (newsubexp2.IndexOf(".") != -1)
                                {
                                    if (!AllData.Columns.Contains(newsubexp2))
                                    {
                                        newsubexp2 = newsubexp2.Split('.')[1];
                                    }
                                    hasDotElements = true;
                                }
                            }
                            else
                            {
                                byAggFun.useFastTable = true;
                                byAggFun.FastTable = FastTable;
                                if (newsubexp1.IndexOf(".") != -1)
                                {
                                    if (!FastTable.Columns.Contains(newsubexp1))
                                    {
                                        newsubexp1 = newsubexp1.Split('.')[1];
                                    }
                                    hasDotElements = true;
                                }
                                if (newsubexp2.IndexOf(".") != -1)
                                {
                                    if (!FastTable.Columns.Contains(newsubexp2))
                                    {
                                        newsubexp2 = newsubexp2.Split('.')[1];
                                    }
                                    hasDotElements = true;
                                }
                            }

                            Accumulator accum = byAggFun.Evaluate((new object[] { newsubexp1, newsubexp2, func.function }));

                            // The accumulator is registered under the same guid string that
                            // replaces the call in the text, so the rewritten formula names it.
                            context.functionGenerator.aggValues.Add(accum.guid.ToString(), accum);
                            // The pair is matched with and without a space between the aggregate
                            // and By, and the By argument stays as the new call's argument.
                            parsedExpression.Replace(func.function + "(" + func.subexpression + ") " + byFunc.function + "(" + byFunc.subexpression + ")", accum.guid + "(" + byFunc.subexpression + ")");
                            parsedExpression.Replace(func.function + "(" + func.subexpression + ")" + byFunc.function + "(" + byFunc.subexpression + ")", accum.guid + "(" + byFunc.subexpression + ")");
                            //some expressions have dots
                            if(hasDotElements)
                            {
                                // These patterns use the [dataset.column] spelling that ParseJoin
                                // produced, with or without a space around By.
                                parsedExpression.Replace(func.function + "(" + subexp1 + ") " + byFunc.function + "(" + subexp2 + ")", accum.guid + "(" + subexp2 + ")");
                                parsedExpression.Replace(func.function + "(" + subexp1 + ")" + byFunc.function + "(" + subexp2 + ")", accum.guid + "(" + subexp2 + ")");
                                parsedExpression.Replace(func.function + "(" + subexp1 + ") " + byFunc.function + " (" + subexp2 + ")", accum.guid + "(" + subexp2 + ")");
                                parsedExpression.Replace(func.function + "(" + subexp1 + ")" + byFunc.function + " (" + subexp2 + ")", accum.guid + "(" + subexp2 + ")");
                            }
                            // Removing a space before '(' keeps later replacements matching, since
                            // they search for the name directly followed by '('.
                            parsedExpression.Replace(" (", "(");
                        }
                        else if (func.function.IsAggregateFunction())
                        {
                            // An aggregate outside a By pair must take plain arguments. Any
                            // operator or nested call in its inner text throws before anything is
                            // computed for this call.
                            if(Parser.ContainsOperators(func.subexpression) || Parser.GetFunctionsCount(func.subexpression) != 0)
                                throw new System.Exception("Nested expressions within aggregate/group/exist functions are currently not supported.");

                            // Arguments are split on every comma, so Sum([A],[B]) gives two
                            // strings, [A] and [B], each still in brackets.
                            object[] aggArgs = func.subexpression.Split(',');
                            Accumulator ac = context.GetAggregateFunction(func.function, allDataSets).Evaluate(aggArgs);
                            context.functionGenerator.aggValues.Add(ac.guid.ToString(), ac);
                            // Replaces this call, written with or without the dotted form of
                            // cross-dataset references.
                            parsedExpression.Replace(" (", "(");
                            parsedExpression.Replace(func.function + "(" + func.subexpression + ")", ac.guid + "(" + func.subexpression + ")");
                            parsedExpression.Replace(func.function + "(" + func.subexpression.Replace("].[", ".") + ")", ac.guid + "(" + func.subexpression.Replace("].[", ".") + ")");
                            parsedExpression.Replace(" (", "(");
                        }
                        else
                        {
                            // Non-aggregate calls such as If are searched recursively. The
                            // recursion registers its own accumulators, and its result replaces
                            // the inner text wherever that text occurs.
                            string parsedfuncexp = this.ParseAggregates(func.subexpression, allDataSets);
                            //parse subexpressions in func
                            if (!String.IsNullOrEmpty(parsedfuncexp))
                                parsedExpression =  parsedExpression.Replace(func.subexpression, parsedfuncexp);
                        }
                    }
                    
                }
                return parsedExpression.ToString();
            }
            else  //parsing not grouped by
            {
                // Without any By, each top-level aggregate is computed on its own, in the order
                // the calls appear.
                foreach (ExpressionPart func1 in funcs)
                {
                    if (func1.function.IsAggregateFunction())
                    {
                        if(Parser.ContainsOperators(func1.subexpression) || Parser.GetFunctionsCount(func1.subexpression) != 0)
                            throw new System.Exception("Nested expressions within aggregate/group/exist functions are currently not supported.");

                        object[] aggArgs = func1.subexpression.Split(',');
                        AggregateFunction aggFun = context.GetAggregateFunction(func1.function, allDataSets);
                        Accumulator accum = aggFun.Evaluate(aggArgs);
                        context.functionGenerator.aggValues.Add(accum.guid.ToString(), accum);
                        // Both the original and the [dataset.column] spelling of the call become
                        // <guid>(args).
                        parsedExpression.Replace(func1.function + "(" + func1.subexpression + ")", accum.guid.ToString()+"(" + func1.subexpression + ")");
                        parsedExpression.Replace(func1.function + "(" + func1.subexpression.Replace("].[", ".") + ")", accum.guid.ToString() + "(" + func1.subexpression.Replace("].[", ".") + ")");
                        parsedExpression.Replace(" (", "(");
                    }
                    else
                    {
                        string exp = this.ParseAggregates(func1.subexpression, allDataSets);
                        if (!String.IsNullOrEmpty(exp))
                        {
                            parsedExpression = parsedExpression.Replace(func1.subexpression, exp);
                        }
                    }
                }
                return parsedExpression.ToString();

            }

            
        }

        //If Project Analytics only have one ds 
        //For Expressionextractor its possible that there are more ds without any join.
        private string ParseJoin(string expression, IEnumerable<DataSetFact> allDataSets)
        {

            // Matches each [A].[B] pair of bracket-free names, for example "[Sales].[Amount]" gives dataset
            // "Sales" and column "Amount". Matching any pair switches ExpMode to Different, so
            // SetExpression later adds these columns to the data.
            Regex regex = new Regex(@"(\[[^\[\]]*\]\.\[[^\[\]]*\])");
            MatchCollection matches = regex.Matches(expression);

            if (matches.Count != 0)
            {
                ExpMode = ExpressionMode.Different;
                foreach (Match match in matches)
                {
                    string col = match.Groups[1].Value;
                    // Each half is trimmed of brackets at both ends, which gives the dataset and
                    // column friendly names.
                    string[] split = col.CustomSplit('.');
                    string datasetname = split[0].CustomTrimBothEnds('[', ']');
                    string factname = split[1].CustomTrimBothEnds('[', ']');
                    // Both lookups are by friendly name. A dataset or column that is not found
                    // adds null, which SetExpression later reports.
                    var ds = allDataSets.FirstOrDefault(d => d.FriendlyName == datasetname);
                    var fc = ds?.FactColumns.FindByFriendlyName(factname);
                    extraColumns.Add(fc);
                    // Every occurrence of the pair is rewritten, for example [Sales].[Amount] to
                    // [Sales.Amount]. A repeated match of the same pair then finds nothing left to
                    // replace.
                    string exp = col.Replace("].[", ".");
                    expression = expression.Replace(col, exp);
                }
            }
            return expression;

        }

        /// <summary>
        /// Delegates to the current dataset, so Dataset must be set first; no calculation type is
        /// passed.
        /// </summary>
        public string SubtituteCalcualatedFields(string expression)
        {
            return this._dataSetFact.SubtituteCalcualatedFields(expression, CalculationTypes.None);
        }

        /// <summary>
        /// Evaluates the prepared root against one row; the expression argument is used only for
        /// the two shortcuts below. Any non-null result comes back as a string with quotes and '#'
        /// trimmed from both ends, so 'abc' gives abc and #x# gives x. A null result becomes an
        /// empty string.
        /// </summary>
        public object EvaluateExpressionRow(string expression, DataRowView dr)
        {
            object val = null;
            if (expression.Trim() == "?")
                return string.Empty;

            
            // A lone quoted literal with no operators skips evaluation, so '5' returns 5 as text.
            if(!Parser.ContainsOperators(expression) && expression.Trim().StartsWith("'") && expression.Trim().EndsWith("'"))
                return expression.CustomTrimBothEnds('\'');

            root.dr = dr;
            root.functionName = "default";
            // Comparisons are case-sensitive by default when no dataset is set.
            if (Dataset != null)
                root.EnableCaseSensitivity = Dataset.EnableCaseSensitivity;
            else
                root.EnableCaseSensitivity = true;
            val = root.Evaluate();
            if (val == null)
                val = "";
            else
            {
                val = val.ToString().CustomTrimBothEnds('\'');
                val = val.ToString().CustomTrimBothEnds('#');
            }
            return val;
        }

        /// <summary>
        /// Builds a fresh parse tree over the shared context. root changes only when parsing
        /// succeeds, and a failure throws an exception with no message.
        /// </summary>
        public void ParseExpression(string expr)
        {
            NonTerminalExpression node = new NonTerminalExpression(context);
            node.expression = expr;
            node.functionName = "default";
            if (node.Parse())
            {
                root = node;
            }
            else
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Prepares a formula for evaluation in a fixed order: normalize, convert constants,
        /// substitute global variables, then rewrite. The rewrite either handles aggregates (which
        /// also rewrites cross-dataset references) or, when ischeck is set, only the cross-dataset
        /// references. Extra columns go into AllData before the final text is parsed, so the
        /// rewritten names and the data columns agree.
        /// </summary>
        public void SetExpression(string expression, IIMDBInterface imdbInstance)
        {
            this.IMDDB = imdbInstance;
            // The keys of the workbook's data sheet dataset collection serve as the list of all
            // datasets for aggregate and cross-dataset lookups.
            var allDataSets = imdbInstance.CurentWorkbook.DataSheet.DataSets.Keys;
            expression = Parser.AdjustExpresion(expression);
            expression = expression.ConvertIfConstant();
            expression =  GlobalVariableEvaluator.SubstituteVariables(expression, imdbInstance);
            if(!ischeck)
                expression = ParseAggregates(expression, allDataSets);
            else
                expression = ParseJoin(expression, allDataSets);
            if (ExpMode == ExpressionMode.Different)
            {
                foreach (var d in extraColumns)
                {
                    if (d != null)
                    {
                        DataColumn newDC = d.GetTypedDataColumn(true);
                        // The column is named <dataset friendly name>.<column friendly name>, the
                        // same dotted form ParseJoin writes inside brackets in the text.
                        newDC.ColumnName = imdbInstance.CurentWorkbook.DataSheet.getDatasetFriendlyNameByName(d.ParentFactName) + "." + d.FriendlyName;
                        if (AllData != null)
                        {
                            // A column that is already present keeps its data; only a newly added
                            // column gets the placeholder values below, chosen by type.
                            if (!AllData.Columns.Contains(newDC.ColumnName))
                            {
                                AllData.Columns.Add(newDC);

                                foreach (DataRow dr in this.AllData.Rows)
                                {
                                    

                                    if (newDC.DataType == typeof(Double))
                                    {
                                        /* adding default value 100 for all calculated measfure */
                                        dr[newDC] = 100;
                                    }
                                    else if (d.DataType == DataType.Date || d.DataType == DataType.Date)
                                    {
                                        /* adding default value 01/01/0001 12:00 for all calculated measfure */
                                        dr[newDC] = DateTime.MinValue;
                                    }
                                    else
                                    {
                                        /* adding default value SampleData for all calculated measfure */
                                        dr[newDC] = "SampleData";
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // A null entry means a referenced dataset or column was not found, and the
                        // message names the first bracketed name in the expression. If the text
                        // has no brackets, nothing is thrown.
                        int start = expression.IndexOf('[');
                        int end = expression.IndexOf(']');

                        if (start != -1 && end != -1)
                        {
                            string property = expression.Substring(start + 1, end - start - 1);
                            throw new Exception("Can't find property [" + property + "]");
                        }
                    }

                }
                // AcceptChanges marks the filled values as unchanged; when AllData is null this is
                // skipped.
                AllData?.AcceptChanges();

            }
            // Expression keeps the final rewritten text, which callers pass back into
            // EvaluateExpressionRow.
            this.ParseExpression(expression);
            this.Expression = expression;
        }

        /// <summary>
        /// Moves dt's rows into a new table typed by the dataset's fact columns, copying by
        /// position: column i of the new table reads column i of dt, so dt needs at least as many
        /// columns in the same order. Empty values become the column type's null value, and
        /// DateTime columns go through ValidateData. Rows are removed from dt as they are copied,
        /// so dt ends empty; with no rows the result is an empty typed table.
        /// </summary>
        public static DataTable GetCleanData(DataSetFact dsf, DataTable dt)
        {
            DataTable dtemp = dsf.FactColumns.GetDataTable();
            dtemp.Clear();

            // Taking row 0 and removing it after each copy walks the whole table without an index.
            while (dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                var newRow = dtemp.NewRow();
                
                
                int index = 0;
                    foreach (DataColumn col in dtemp.Columns)
                    {
                        
                        // Convert.ToString turns both null and DBNull into an empty string, so
                        // both count as empty here.
                        if (!String.IsNullOrEmpty(Convert.ToString(dr[index])))
                        {
                            object temp;
                            
                            if (col.DataType == typeof(DateTime))
                                temp = dr[index].ValidateData(DataType.Date, "");
                            else
                                temp = dr[index];

                            newRow.SetField(col, temp);
                        }
                        else
                            newRow.SetField(col,col.DataType.NullValue());
                        index += 1;
                    }
                dtemp.Rows.Add(newRow);
                dt.Rows.Remove(dr);
            }
            


            return dtemp;
        }

        /// <summary>
        /// Values are assigned by position into the columns of dr's table.
        /// </summary>
        public static void GetRowFromFastRow(DataRow dr, FastRow row)
        {
            dr.ItemArray = row.ItemArray;
        }

        /// <summary>
        /// Reader form of the cleaning. An int row column is added at ordinal 0 when the reader's
        /// first field is named row, then each record is read by position into the typed columns
        /// until the reader ends. Empty values become the type's null value, and DateTime text that
        /// fails to parse becomes DateTime.MinValue.
        /// </summary>
        public static DataTable GetCleanData(DataSetFact dsf, DbDataReader rdr)
        {

            DataTable dtemp = dsf.FactColumns.GetDataTable();
            if(rdr.GetName(0) == "row")
            {
                DataColumn dc = dtemp.Columns.Add("row", typeof(int));
                dc.SetOrdinal(0);
            }
            dtemp.Clear();
            // One buffer is reused for every record, because LoadDataRow copies its values into
            // the row each time.
            object[] obj = new object[rdr.FieldCount];
            // BeginLoadData suspends notifications, index maintenance and constraints until
            // EndLoadData.
            dtemp.BeginLoadData();
            
            while (rdr.Read())
            {
                int countCol = 0;
                foreach(DataColumn dc in dtemp.Columns)
                {
                    var currentItem = rdr[countCol];
                    if(!String.IsNullOrEmpty(Convert.ToString(currentItem)))
                    {
                        object temp;
                        if(dc.DataType == typeof(DateTime))
                        {
                            DateTime dt = DateTime.MinValue;
                            DateTime.TryParse(rdr.GetValue(countCol).ToString(), out dt);
                            temp = dt;
                        }
                        else
                            temp = currentItem;
                        obj[countCol] = temp;
                    }
                    else
                    {
                        obj[countCol] = dc.DataType.NullValue();
                    }
                    countCol++;
                }
                // create new row with obj[] - original data
                dtemp.LoadDataRow(obj, false);
            }
            dtemp.EndLoadData();
            return dtemp;
        }

        /// <summary>
        /// Object-array form that loads into a FastTable. Each array is read by position for as
        /// many items as the table has columns, so each array must be at least that long. Empty
        /// values become the type's null value, except in int columns when expmode is Different,
        /// which get 0. DateTime text that fails to parse becomes DateTime.MinValue.
        /// </summary>
        public static FastTable GetCleanDataFast(DataSetFact dsf, IEnumerable<object[]> rdr, ExpressionMode expmode)
        {
            FastTable dtemp = dsf.FactColumns.GetDataTableFast(true);
            dtemp.Clear();
            dtemp.BeginLoadData();
            int countRow = 1;
            foreach (object[] row in rdr)
            {
                object[] objectrow = new object[row.Length];
                for (int countCol = 0; countCol < dtemp.Columns.Count; countCol++)
                {
                    var currentItem = row[countCol];
                    if (!String.IsNullOrEmpty(Convert.ToString(currentItem)))
                    {
                        object temp;
                        if (dtemp.Columns[countCol].DataType == typeof(DateTime))
                        {
                            DateTime dt = DateTime.MinValue;
                            DateTime.TryParse(row[countCol].ToString(), out dt);
                            temp = dt;
                        }
                        else
                            temp = currentItem;
                        objectrow[countCol] = temp;
                    }
                    else if(dtemp.Columns[countCol].DataType == typeof(int) && expmode == ExpressionMode.Different)
                    {
                        objectrow[countCol] = 0;
                    }
                    else
                    {
                        objectrow[countCol] = dtemp.Columns[countCol].DataType.NullValue();
                    }
                }
                // create new row with obj[] - original data

                dtemp.AddRow(objectrow);
                countRow++;
            }
            dtemp.EndLoadData();
            return dtemp;
        }

        /// <summary>
        /// Copies each array's leading items, one per table column, with no type conversion or null
        /// handling.
        /// </summary>
        public static FastTable GetCleanDataFast(MirandaList<FactColumn> factList, IEnumerable<object[]> rdr)
        {
            FastTable dtemp = factList.GetDataTableFast(false);
            dtemp.Clear();
            dtemp.BeginLoadData();
            foreach (object[] row in rdr)
            {
                object[] objectrow = new object[row.Length];
                for (int countCol = 0; countCol < dtemp.Columns.Count; countCol++)
                {
                    objectrow[countCol] = row[countCol];
                }
                // create new row with obj[] - original data
                dtemp.AddRow(objectrow);
            }
            dtemp.EndLoadData();
            return dtemp;
        }


        /// <summary>
        /// Checks whether Expression gives a single value. When it refers to fact columns, their
        /// data is fetched (from the filter's view fact table when fc is an aggregated calculated
        /// field and that table exists) and evaluated row by row. resultantValue is the common
        /// value; it is empty, with false returned, as soon as two results differ. Leading empty
        /// results are skipped: "", "5", "5" gives "5" and true, while "5", "" gives false.
        /// </summary>
        public bool ValidateExression(string Expression, Filter filter, FactColumn fc, out string resultantValue)
        {
            MirandaList<FactColumn> factList = new MirandaList<FactColumn>();
            DataSetFact DataSet = Dataset;
            // Collects each bracketed name that maps to a column of the current dataset; an empty
            // list means the formula uses no column data.
            factList = this.ListFCUsedInExpression(Expression, DataSet,this.IMDDB,fc);
            bool containNoGapValues = true;
            if (factList.Count > 0)
            {
                FactColumn fcTemp = (FactColumn)fc.Clone();
                fcTemp.Expression = Expression;
                IEnumerable<object[]> rdr = null;
                if (fc.IsAggregatedCalcualtedField() && this.IMDDB.IsViewFactTablePresent(filter.ViewFilterFact))
                    rdr = this.IMDDB.GetIMDBData(factList, ResultType.IMDB, filter.ViewFilterFact, true);
                else
                    rdr = this.IMDDB.GetIMDBData(factList, ResultType.IMDB, string.Empty, true);
               

                PrepareforCalculatedData(factList, fcTemp, rdr, this.IMDDB);

                var imdbResult = GetCalculatedData(true, true);
                string result = string.Empty;
                foreach (var r in imdbResult)
                {
                    if (string.IsNullOrEmpty(result))
                    {
                        result = Convert.ToString(r.Value);
                    }
                    else if (!result.Equals(Convert.ToString(r.Value)))
                    {
                        result = string.Empty;
                        containNoGapValues = false;
                        break;
                    }
                }
                resultantValue = result;
            }
            else
            {
                // Without column references, the formula is evaluated against the dataset's table.
                // More than one result, or a single result containing a comma, counts as several
                // values.
                DataTable dt = DataSet.GetDataTable();
                object[] imdbResult = this.GetCalculatedData(DataSet, Expression, dt, this.IMDDB);
                if (imdbResult.Count() > 1 || imdbResult.Count() == 1 && Convert.ToString(imdbResult[0]).Contains(","))
                    containNoGapValues = false;
                if (imdbResult.Count() > 0)
                    resultantValue = Convert.ToString(imdbResult[0]);
                else
                    resultantValue = string.Empty;
            }
            return containNoGapValues;
        }


        /// <summary>
        /// Evaluates exp against a table built from the configured fact columns and returns the
        /// first result, trimmed. Any exception during that evaluation gives an empty string.
        /// </summary>
        public string ValidateExpression(string exp)
        {
            object[] res = null;
            try
            {
                DataTable dt = Dataset.FactColumnsConfigured.GetDataTable(true);
                res = this.GetCalculatedData(Dataset, exp, dt, this.IMDDB);

            }
            catch 
            {
            }
            if (res != null)
                return res[0].ToString().Trim();
            return string.Empty;

        }

        /// <summary>
        /// Same fetch and evaluation as ValidateExression, but returns only the common value: empty
        /// when two results differ, and the formula text unchanged when it refers to no columns.
        /// </summary>
        public string ParseExpression(string Expression, Filter filter, FactColumn fc)
        {
            MirandaList<FactColumn> factList = new MirandaList<FactColumn>();
            DataSetFact DataSet = Dataset;
            factList = this.ListFCUsedInExpression(Expression, DataSet, this.IMDDB, fc);
            string result = string.Empty;
            if (factList.Count > 0)
            {
                FactColumn fcTemp = (FactColumn)fc.Clone();
                fcTemp.Expression = Expression;
                IEnumerable<object[]> rdr = null;
                if (fc.IsAggregatedCalcualtedField() && this.IMDDB.IsViewFactTablePresent(filter.ViewFilterFact))
                    rdr = this.IMDDB.GetIMDBData(factList, ResultType.IMDB, filter.ViewFilterFact, true);
                else
                    rdr = this.IMDDB.GetIMDBData(factList, ResultType.IMDB, string.Empty, true);
                

                PrepareforCalculatedData(factList, fcTemp, rdr, this.IMDDB);

                var imdbResult = GetCalculatedData(true, true);
                
                foreach (var r in imdbResult)
                {    
                    if (string.IsNullOrEmpty(result))
                    {
                        result = Convert.ToString(r.Value);
                    }
                    else if (!result.Equals(Convert.ToString(r.Value)))
                    {
                        result = string.Empty;
                        break;
                    }
                }  
            }
            else
                result = Expression;
            return result;
        }

        /// <summary>
        /// Returns the dataset's columns named in brackets in Exp, each once by InternalName, in
        /// first-mention order. A name is looked up by friendly name first and then by domain name,
        /// and a name matching neither is skipped. When a lookup throws, for example when
        /// SingleOrDefault finds two columns with the same friendly name, a matching global
        /// variable adds the dataset's first column; any other name rethrows.
        /// </summary>
        private MirandaList<FactColumn> ListFCUsedInExpression(string Exp, DataSetFact DataSetFact, IIMDBInterface imddb,FactColumn fc)
        {
            var globalVariables = imddb.CurentWorkbook.GlobalVariables;
            var factlist = new MirandaList<FactColumn>();
            // The pattern captures from a '[' to the next ']' with no '[' in between. Regex.Split
            // keeps captured tokens, so [Sales]*2 splits into an empty string, [Sales] and *2.
            string regExPattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + "]*" + Regex.Escape("]") + ")";
            string[] matches = Regex.Split(Exp, regExPattern);

            // Only captured tokens start with '[', so this keeps the bracketed names and drops the
            // text between them.
            matches = matches
        .Where(s => s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase) || s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase))
        .ToArray();

            foreach (string m in matches)
            {
                // Dropping the first and last characters removes the brackets, so [Sales] gives
                // Sales.
                string strippedMatch = m.Remove(0, 1);
                strippedMatch = strippedMatch.Remove(strippedMatch.Length - 1, 1);
                try
                {
                    FactColumn fctoappend = DataSetFact.FactColumns
            .SingleOrDefault(f => f.FriendlyName == strippedMatch);
                    //It should be either Friendly name or  domain name .Now it will throw error if single exexute Expn(Friendly name) is used
                    if (fctoappend != null)
                    {
                        if (factlist.findColumnByName(fctoappend.InternalName) == null)
                            factlist.Add(fctoappend);
                    }

                    else
                    {
                        if (DataSetFact.FactColumns.FindByDomainName(strippedMatch) != null)
                        {
                            fctoappend = DataSetFact.FactColumns.FindByDomainName(strippedMatch);
                            if (factlist.findColumnByName(fctoappend.InternalName) == null)
                                factlist.Add(fctoappend);
                        }
                    }
                }
                catch
                {
                    //It should be either Friendly name or the domain name. Now it will throw error if single exexute Expn(Friendly name)
                    //or Domain Name of the column is used
                    // Or Error will be thrown in the above code while parsing expression which would be caught here 
                    var matchedGlobalvariable = globalVariables.SingleOrDefault(v => v.m_varName == strippedMatch);
                    if (matchedGlobalvariable != null)
                    {
                        // A global variable has no column of its own, so the dataset's first
                        // column is added so the formula still counts as using column data; the
                        // dataset must have at least one column.
                        var fctoappend = DataSetFact.FactColumns[0];
                        if (factlist.findColumnByName(fctoappend.InternalName) == null)
                            factlist.Add(fctoappend);
                    }
                    else throw;
                } 
            }
            return factlist;
        }

        /// <summary>
        /// Releases AllData and FastTable when they are set.
        /// </summary>
        public void Dispose()
        {
            if (AllData != null)
            {
                AllData.Dispose();
            }

            if (FastTable != null)
            {
                FastTable.Dispose();
            }
        }

    }
}
