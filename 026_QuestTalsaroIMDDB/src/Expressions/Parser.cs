/*
 * Parses and validates calculated-column expression strings built from [Dataset].[Column]
 * references, function calls in parentheses, and an optional Join(...) clause whose arguments are
 * a dataset and ';'-separated key columns. ParseSyntax checks bracket nesting.
 * ValidateSubexpression runs it on the text before each Join, collects the datasets that text
 * references and test-evaluates it, and ValidateExpression then checks each Join's columns against
 * the columns those datasets share. UpdateFactColumnsExpressionsWithJoinClause and
 * AreAllComponetsPresent repeat the same Join parsing to rewrite or check stored expressions, and
 * they first strip whitespace and normalize the casing of "Join(" so the later exact matches work.
 * ParseExpression splits an expression into its top-level calls and uses GetFunctionsCount to pick
 * terminal or non-terminal nodes, while SetAggType infers a column's data type and aggregate from
 * its outer function.
 */
using Quest.Analytics.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public static class Parser
    {
        private static Dictionary<string, int> FunctionArgs = new Dictionary<string, int>();

        /// <summary>
        /// Each character here counts as an operator in ContainsOperators. The field is public and
        /// writable, so a change affects every later call.
        /// </summary>
        public static string strOperator = "+-/=%?><!*&^|";

        /// <summary>
        /// Method to check whether the Starting and Closing Simple Brackets ()
        /// are correctly matched or not. 
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool ParseSyntax(string expression)
        {
            bool iscorrect = false;
            // simpleBracket counts open '(' and squareBracket counts open '['. Neither can go
            // negative: a ')' needs isFucntion, which is only true while simpleBracket is above
            // zero, and a ']' needs an open '['.
            int simpleBracket = 0, squareBracket = 0;
            bool isFucntion = false;
            // isOperand is true between a '[' and its ']'. A '(' in that span fails at once, and a
            // second '[' before the ']' makes the later extra ']' fail, so square brackets cannot
            // nest.
            bool isOperand = false;
            
            foreach (char t in expression)
            {
                if (t == '(')
                {
                    isFucntion = true;
                    if (isOperand)
                        return false;
                    simpleBracket++;
                }
                else if (t == ')')
                {
                    if (!isFucntion)
                        return false;
                    simpleBracket--;
                }
                else if (t == '[')
                {
                    isOperand = true;
                    squareBracket++;
                }
                else if (t == ']')
                {
                    if (!isOperand)
                        return false;
                    isOperand = false;
                    squareBracket--;
                }

                // A '[' still open when a call's parentheses close fails here. In "Min([A)", the
                // ')' brings simpleBracket to 0 while squareBracket is still 1.
                if ((simpleBracket == 0 && squareBracket != 0) && isFucntion)
                    return false;

                // Leaving the outermost parentheses resets isFucntion, so a ')' with no open '('
                // fails the check above; for example, "A)" returns false at its ')'.
                if (simpleBracket == 0)
                    isFucntion = false;

                if (squareBracket == 0 && isFucntion && isOperand && simpleBracket == 0)
                    return false;

               
            }

            // Only balanced counts pass. "Min([A])" ends with both at zero and returns true,
            // "Min([A]" ends with simpleBracket at 1 and returns false, and text with no brackets
            // returns true.
            if (simpleBracket == 0 && squareBracket == 0)
                iscorrect = true;

            return iscorrect;
        }

        /// <summary>
        /// Method to parse the expression and divide it in the number of subexpression based on the 
        /// number of functions eg: If the Expression contains - "Min([Column1])+2+Max([Column2])-Sum(Column1)".
        /// So, total three subexpression are found as "Min([Column1])", "Max([Column2])" and "Sum(Column1)".
        /// <returns></returns>
        public static List<ExpressionBase> ParseExpression(string expression, Context context)
        {
            List<ExpressionBase> subExpressions = new List<ExpressionBase>();

            // bracketCounter is the parenthesis depth. A call is captured only when its ')' closes
            // depth 1, so nested calls stay inside their outer call's text.
            int bracketCounter = 0;
            StringBuilder sb = new StringBuilder();
            // funcName gathers every character from a letter seen outside calls, brackets and
            // quotes up to the next '('. So "Sum (" yields "Sum ", trimmed at the end, and
            // "x+Max(" yields "x+Max".
            StringBuilder funcName = new StringBuilder();

            List<ExpressionPart> subExpParts = new List<ExpressionPart>();
            ExpressionPart expPart = new ExpressionPart();
            int i = 0;

            bool readingSubExpression = false;

            // insideSquareBrackets is set by '[' and toggled by a single quote, so letters in
            // field names and quoted text never start a function name. insideSquareBracketsLength
            // counts characters from the one after '[' and is checked at ']'.
            bool insideSquareBrackets = false;
            bool functionStrated = false;
            int insideSquareBracketsLength = 0;

            foreach (char c in expression)
            {
                if (insideSquareBrackets)
                    insideSquareBracketsLength++;

                // Check for function
                if (functionStrated)
                {
                    // While a name is being read, every character is appended until a '(' ends it.
                    if (c == '(')
                        functionStrated = false;
                    else
                        funcName.Append(c);
                }
                else if (c == '\'')
                {
                    if (insideSquareBrackets)
                        insideSquareBrackets = false;
                    else
                        insideSquareBrackets = true;
                } 
                else if (char.IsLetter(c) && !insideSquareBrackets && !readingSubExpression)
                {
                    funcName.Append(c);
                    functionStrated = true;
                }

                // For Data Validation
                if (c == '[')
                {
                    insideSquareBrackets = true;
                }
                else if (c == ']')
                {
                    // The count includes the ']' itself, so "[]" gives 1 and throws, while "[A]"
                    // gives 2 and passes.
                    if (insideSquareBracketsLength <= 1)
                        throw new Exception("Invalid Field name");
                    insideSquareBracketsLength = 0;
                    insideSquareBrackets = false;
                }                

                // The outermost ')' closes a part. end is this ')' index and the captured text
                // lies between the outer parentheses: the '(' was read before reading began, and
                // this ')' is not appended because reading is switched off first. The buffers are
                // then reset for the next call.
                if (c == ')' && bracketCounter == 1)
                {
                    expPart.end = i;
                    expPart.function = funcName.ToString();
                    expPart.subexpression = sb.ToString();
                    subExpParts.Add(expPart);

                    readingSubExpression = false;
                    expPart = new ExpressionPart();
                    sb.Remove(0, sb.Length);

                    funcName.Remove(0, funcName.Length);
                    functionStrated = false;
                }

                if (c == ')')
                {
                    // The depth drops before the append below, and the append comes after the
                    // capture above, so inner ')' characters stay in the text and the outer one
                    // does not.
                    bracketCounter--;
                }

                if (readingSubExpression)
                {
                    sb.Append(c);
                }

                // The outermost '(' marks start and turns reading on. It is not appended because
                // the append above ran first, while inner '(' characters are appended since
                // reading is already on.
                if (c == '(')
                {
                    bracketCounter++;
                    if (!readingSubExpression)
                    {
                        readingSubExpression = true;
                        expPart.start = i;
                    }

                    functionStrated = false;
                }
                i++;
            }

            StringBuilder newExpression = new StringBuilder(expression);

            foreach (ExpressionPart subExpPart in subExpParts)
            {
                ExpressionBase exp = null;
                // A part whose text has no parenthesized group, such as "[A]", becomes a
                // TerminalExpression. Any nested call, as in "Round([A],2)", makes it a
                // NonTerminalExpression.
                if (GetFunctionsCount(subExpPart.subexpression) == 0)
                {
                    exp = new TerminalExpression(context);
                }
                else
                {
                    exp = new NonTerminalExpression(context);
                }

                exp.expression = subExpPart.subexpression;
                exp.startposition = subExpPart.start;
                // For "Min([Column1])" the '(' is at 3 and the ')' at 13, so startposition is 3,
                // endposition is 12 (the ']'), and expression is "[Column1]".
                exp.endposition = subExpPart.end - 1;
                // Null or empty names pass through as they are; others lose spaces picked up
                // before the '('.
                exp.functionName = string.IsNullOrEmpty(subExpPart.function) ? subExpPart.function : subExpPart.function.Trim();

                subExpressions.Add(exp);
            }

            return subExpressions;
        }

        public static object GetSampleValue(string expression, IIMDBInterface imdbInstance)
        {
            var DataSetFacts = imdbInstance.CurentWorkbook.DataSheet.DataSets.Keys;
            var GlobalVariables = imdbInstance.CurentWorkbook.GlobalVariables;
            var QDSEvaluateMethod = imdbInstance.QDSEvaluateMethod;
            // The evaluator runs in column context with its IMDDB cleared, and the instance is
            // passed to GetCalculatedData instead.
            var expressionEvaluator = new ExpressionEvaluator(Quest.Analytics.Model.Enums.ExpressionContext.Column);
            expressionEvaluator.IMDDB = null;

            // A one-row table with no columns gives the evaluator a single record, and only the
            // first value of the result is read.
            var dt = new DataTable();
            var row = dt.NewRow();
            dt.Rows.Add(row);
            // The expression is wrapped in a throwaway fact column, which is the only entry in the
            // list handed to the evaluator.
            var newfact = new FactColumn { InternalName = "dummy", Expression = expression, ParentFactName = "GlobalVariable" };
            MirandaList<FactColumn> facts = new MirandaList<FactColumn> { newfact };
            var result = expressionEvaluator.GetCalculatedData(facts, newfact, dt, imdbInstance);
            // An empty result gives null; otherwise the value for the single row is returned.
            if (result.Count() != 0)
            {

                return result[0];
            }

            return null;
        }

        public static string ConvertToCustomMessage(string s) {

            // Group 1 is the text between the two phrases, and group 2 is everything after "type"
            // to the end. Groups.Count is 3 whenever the match succeeds, because it counts the
            // whole match plus the pattern's two groups.
            var pattern = @"FunctionOperator(.*?)not supported for type(.*?)$";
            var m = Regex.Match(s, pattern);
            if(m.Success && m.Groups.Count == 3) {
                var msg = m.Groups[1].Value;
                var dataType = m.Groups[2].Value; 
                string dt ="";
                // A non-empty tail is passed to ValueTypeInfo, and every occurrence of that tail
                // text in s is replaced with a space plus the mapped value's name. For "... not
                // supported for type X", the tail " X" is replaced.
                if (!string.IsNullOrEmpty(dataType) ) {
                    dt =  Quest.Analytics.Model.ValueType.ValueTypeInfo(dataType).ToString();
                    s =  s.Replace(dataType, " "+dt); 
                } else { 
                    // With nothing after "type", every "type" in the message becomes "the type".
                    s =  s.Replace("type" + dataType , "the type"); 
                }
            }
            return s;
        }

        /// <summary>
        /// Update the Expressions of Import Columns which have Join Clause based some columns
        /// in case of missing dsShared properties of those columns
        /// </summary>
        /// <param name="wb">WorkBook</param>
        /// <param name="l">Import Columns</param>
        /// <param name="searchList">Columns to search their dsShared in</param>
        public static void UpdateFactColumnsExpressionsWithJoinClause(Workbook wb, MirandaList<FactColumn> l, MirandaList<FactColumn> searchList)
        {
            foreach (var fc in l)
            {
                // Only join-calculated columns are touched; the others keep their expression.
                if (fc.IsJoinCalcualtedColumn)
                {
                    string newExpression = fc.Expression;
                    // Whitespace is stripped and any casing of "join(" is rewritten to "Join(", so
                    // the case-sensitive IndexOf below finds it. This normalized text is what gets
                    // stored back when columns are kept.
                    newExpression = newExpression.CustomRemoveWhiteSpaces();
                    newExpression = Regex.Replace(newExpression, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

                    var joinStart = newExpression.IndexOf("Join(");
                    if (joinStart != -1)
                    {
                        List<string> datasets = new List<string>();
                        string firstPart = newExpression.Substring(0, joinStart).Trim();
                        // Find all datasets
                        var pattern = @"(\[[^\(]*?\]\.\[.*?\])";
                        // Each match is a [dataset].[column] pair whose dataset part has no '('.
                        var matches = Regex.Matches(newExpression, pattern);
                        foreach (System.Text.RegularExpressions.Match m in matches)
                        {
                            var cm = m.Groups[1].Value;

                            var firstPartCols = cm.CustomSplit('.');
                            if (firstPartCols.Length == 2)
                            {
                                var ds = firstPartCols[0];
                                ds = ds.CustomTrimBothEnds('[', ']');
                                ds = wb.GetDatasetNameByFriendlyName(ds);
                                    // For each pair naming a dataset other than the column's
                                    // parent, datasets is replaced with the friendly names of the
                                    // columns that dataset shares with the parent, so the last
                                    // such pair decides the list. If every pair names the parent,
                                    // the list stays empty.
                                    if(ds != fc.ParentFactName)                                
                                datasets = wb.DataSheet.GetSharedColumns(ds, fc.ParentFactName).Select(v => v.FriendlyName).ToList();
                            }
                        }

                        // joinStart + 4 lands on the '(' of "Join(", so this takes everything from
                        // there to the end with its enclosing parentheses trimmed. For
                        // "Sum([S].[Amt])Join([O],[Id];[Code])" it gives "[O],[Id];[Code]".
                        var secondPart = newExpression.Substring(joinStart + 4).Trim().CustomTrimBothEnds('(', ')');
                        var args = secondPart.Split(',');
                        string[] cols = null;
                        // With two arguments, the first names the dataset and the second holds the
                        // ';'-separated key columns. A single argument is the column list alone.
                        if (args.Count() == 2)
                        {
                            cols = args[1].CustomSplit(';');
                        }
                        else if (args.Count() == 1)
                        {
                            cols = args[0].CustomSplit(';');
                        }

                        List<string> colsNew = new List<string>();
                        // If the Join call has more than two comma-separated arguments, cols stays
                        // null, no column is kept and the column is flagged as invalid below.
                        foreach (var cNameWithBraces in cols ?? new string[0])
                        {
                            var cName = cNameWithBraces.CustomTrimBothEnds('[', ']');
                            // A key column is kept as written if it is a shared column. Otherwise,
                            // a searchList column of that friendly name is tried, and its mapped
                            // domain column's name is kept instead when that name is shared.
                            // Columns matching neither are dropped.
                            if (datasets.Contains(cName))
                            {
                                colsNew.Add("[" + cName + "]");
                            }
                            else
                            {                                
                                var existing = searchList.FindByFriendlyName(cName);
                                var fcExiting = l.FindByFriendlyName(cName);
                                if (existing != null)
                                {
                                    if (existing.MappedDomainColumn != null)
                                    {
                                        if (datasets.Contains(existing.MappedDomainColumn.Properties.ColumnName))
                                        {
                                            colsNew.Add("[" + existing.MappedDomainColumn.Properties.ColumnName + "]");
                                        }
                                    }
                                }
                            }
                        }

                        // If at least one key column survived, the clause is rewritten with only
                        // those columns. Otherwise the column is marked invalid and its expression
                        // is left unchanged.
                        if (colsNew.Count != 0)
                        {

                            // The rebuilt clause puts the dataset first and the columns second.
                            // This is the same order in which args were read.
                            var second = string.Join(";", colsNew.ToArray());
                            if (args.Length == 2)
                                second = args[0] + ',' + second;

                            // Replace swaps every occurrence of the old argument text in the
                            // normalized expression. With only Id shared, "[O],[Id];[Code]"
                            // becomes "[O],[Id]".
                            fc.Expression = newExpression.Replace(secondPart, second);
                        }
                        else
                        {
                            // This method only ever clears hasValidExpression; it never sets it
                            // back to true.
                            fc.hasValidExpression = false;
                        }
                    }
                }
            }
        }


        public static bool AreAllComponetsPresent(FactColumn fc, List<string> datasets, List<string> sharedCols, IEnumerable<DataSetFact> allDataSetFacts)
        {
            // Expression is used when set, else the source expression. Both are normalized as
            // above so "Join(" is matched exactly.
            string newExpression =(fc.Expression == null ? fc.Properties.SourceExpression : fc.Expression).CustomRemoveWhiteSpaces();
            newExpression = Regex.Replace(newExpression, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

            // The pattern finds each parenthesized part directly followed by a Join(...) call. The
            // first group runs from the first '(' that allows a match up to the ')' just before
            // "Join(", and the Join group ends at its first ')'.
            var m = "\\(.*?\\)Join\\(.*?\\)";
            var mMatches = Regex.Matches(newExpression, m);
            string secondPart = string.Empty;
            foreach (Match mt in mMatches)
            {
                if (mt.Success)
                {
                    var cStr = mt.Groups[0].Value;
                    var joinStart = cStr.IndexOf("Join(");
                    if (joinStart != -1)
                    {
                        string firstPart = cStr.Substring(0, joinStart).Trim();
                        // secondPart holds the Join arguments without their parentheses, as in the
                        // method above.
                        secondPart = cStr.Substring(joinStart + 4).Trim().CustomTrimBothEnds('(', ')');
                        var args = secondPart.Split(',');
                        string[] cols = null;
                        // With two arguments only the dataset is checked: its name must be a known
                        // data set fact's friendly name and also appear in datasets. The column
                        // list is split but not checked, and three or more arguments fail.
                        if (args.Count() == 2)
                        {
                            var dsName = allDataSetFacts.Where(v => v.FriendlyName == (args[0].CustomTrimBothEnds('[', ']'))).Select(v => v.FriendlyName).FirstOrDefault();
                            if (string.IsNullOrEmpty(dsName) || !datasets.Contains(dsName))
                                return false;
                            cols = args[1].Split(';');
                        }
                        else if (args.Count() == 1)
                        {
                            // With one argument, every key column with brackets stripped must
                            // appear in sharedCols, so "[Id];[Code]" needs both "Id" and "Code".
                            cols = args[0].Split(';');
                            foreach (var cName in cols)
                            {
                                if (!sharedCols.Contains(cName.CustomTrimBothEnds('[', ']')))
                                    return false;
                            }
                        }
                        else
                            return false;
                    }
                }
            }
            // An expression with no Join clause matches nothing and counts as complete.
            return true;
        }

        // Validates the join clauses of an expression
        public static bool ValidateExpression( string p, Workbook CurrentWorkBook, FactColumn sourceFactColumn)
        {
            // joinDS is filled by ValidateSubexpression with the dataset names used in the part
            // before the current Join. It is cleared and refilled for each Join.
            var joinDS = new List<string>();

            p = p.CustomRemoveWhiteSpaces();
            p = Regex.Replace(p, "Join" + Regex.Escape("("), "Join(", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

            var m = "\\(.*?\\)Join\\(.*?\\)";
            var mMatches = Regex.Matches(p, m);
            string errMsg;
            string joinDataSet = string.Empty;
            string secondPart = string.Empty;
            foreach (Match mt in mMatches)
            {
                var cStr = mt.Groups[0].Value;
                var joinStart = cStr.IndexOf("Join(");
                if (joinStart != -1)
                {
                    string firstPart = cStr.Substring(0, joinStart).Trim();
                    // The part before Join is checked first. Any exception it raises, such as an
                    // unknown dataset or an expression the evaluator rejects, turns into false.
                    try
                    {
                        var result = ValidateSubexpression(firstPart, joinDS, CurrentWorkBook, sourceFactColumn);
                    }
                    catch (Exception ex)
                    {
                        errMsg = ex.Message;
                        return false;
                    }
                    secondPart = cStr.Substring(joinStart + 4).Trim().CustomTrimBothEnds('(', ')');
                    var args = secondPart.Split(',');
                    string[] cols = null;
                    // With two arguments, the first must name a workbook dataset. Every Join in
                    // the expression must name that same dataset, and when a source column with a
                    // parent is given, it must be that parent's dataset.
                    if (args.Count() == 2)
                    {
                        var f = CurrentWorkBook.DataSheet.DataSets.Keys.Where(x => x.FriendlyName == (args[0].CustomTrimBothEnds('[', ']'))).FirstOrDefault();
                        string dsName = string.Empty;
                        if (f != null)
                        {
                            dsName = f.FriendlyName;
                        }
                        if (string.IsNullOrEmpty(dsName))
                        {
                            return false;
                        }
                        else
                        {
                            if (joinDataSet == string.Empty)
                            {
                                joinDataSet = dsName;
                            }
                            else if (dsName != joinDataSet)
                            {
                                return false;
                            }
                            if (sourceFactColumn != null && sourceFactColumn.ParentFactName != null && dsName != CurrentWorkBook.DataSheet.getDatasetFriendlyNameByName(sourceFactColumn.ParentFactName))
                            {
                                return false;
                            }
                        }
                        cols = args[1].Split(';');
                    }
                    else if (args.Count() == 1)
                    {
                        cols = args[0].Split(';');
                    }
                    else
                    {
                        return false;
                    }
                    // Each key column must be shared between the datasets of the preceding part.
                    // The shared list is built only when exactly two references were collected,
                    // repeats included, and otherwise the clause fails. The list does not depend
                    // on the dataset loop, so it is the same on every pass.
                    foreach (string col in cols)
                    {
                        bool found = false;
                        foreach (var dt in CurrentWorkBook.DataSheet.DataSets)
                        {
                            List<FactColumn> fc = new List<FactColumn>();
                            if (joinDS.Count == 2)
                            {
                                fc = CurrentWorkBook.DataSheet.GetSharedColumns(CurrentWorkBook.GetDatasetNameByFriendlyName(joinDS[0]), CurrentWorkBook.GetDatasetNameByFriendlyName(joinDS[1]));
                            }
                            if (fc.Count != 0)
                            {
                                if (fc.Find(f => f.FriendlyName == (col.CustomTrimBothEnds('[', ']'))) == null)
                                {
                                    found = false;
                                    break;
                                }
                                else
                                {
                                    var foundInList = dt.Key.FactColumns.FindByFriendlyName(col.CustomTrimBothEnds('[', ']'));
                                    if (foundInList != null)
                                    {
                                        found = true;
                                        break;
                                    }
                                    else if (dt.Key.FactColumns.FindByDomainName(col.CustomTrimBothEnds('[', ']')) != null)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                errMsg = "Invalid join clause";
                                return false;
                            }
                        }
                        // A column that is not shared, or is shared but found in no dataset by
                        // friendly or domain name, fails the whole expression.
                        if (!found)
                        {
                            errMsg = "Column " + col + " not found";
                            return false;
                        }
                    }
                }
            }
            // Reaching here means every Join passed; an expression without Join returns true.
            return true;
        }

        public static bool ValidateSubexpression(string subexpression, List<string> requiredds, Workbook CurrentWorkBook, FactColumn sourceFactColumn)
        {
            // Bracket nesting is checked first. Failures throw rather than return false, so the
            // method only ever returns true and callers must catch.
            bool rst = ParseSyntax(subexpression);
            if (rst)
            {
                // The outer parentheses that ValidateExpression leaves on the part are trimmed
                // before splitting.
                subexpression = subexpression.CustomTrimBothEnds('(', ')');
                int coutOfRows = 0;
                string pattern = @"(\[.*?\]\.\[.*?\])";
                // Splitting on a captured pattern keeps each [dataset].[column] token as its own
                // element among the surrounding text, and the filter keeps the elements that start
                // with '['.
                var items = Regex.Split(subexpression, pattern);
                items = items.Where(s => s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase) || s.StartsWith("[", StringComparison.CurrentCultureIgnoreCase)).ToArray();
                var fielElements = new MirandaList<FactColumn>();
                // requiredds belongs to the caller. It is cleared here and then gets one dataset
                // name per reference, duplicates included.
                requiredds.Clear();
                foreach (string item in items)
                {
                    var itemsarr = item.Split('.');
                    var dsName = itemsarr[0].CustomTrimBothEnds('[', ']');
                    // When no dataset matches, FirstOrDefault returns the default pair, whose Key
                    // is null, which leads to the exception below.
                    var f = CurrentWorkBook.DataSheet.DataSets.Cast<KeyValuePair<Quest.Analytics.Model.DataSetFact, MirandaItemProperties>>().Where(x => x.Key.FriendlyName == dsName).FirstOrDefault().Key;
                    if (f == null)
                    {
                        throw new Exception(string.Format("Dataset {0} not found", dsName));
                    }
                    requiredds.Add(dsName);
                    string cName = itemsarr[1].CustomTrimBothEnds('[', ']');
                    // The exact, case-sensitive text "Count of rows" is counted here. More than
                    // one such reference throws after evaluation.
                    if (cName == "Count of rows")
                        coutOfRows++;
                    // The column is looked up by friendly name across all datasets, and the first
                    // hit is cloned into fielElements once per name. Each dataset checked before
                    // that hit adds its CountOfRows column while fielElements has no column named
                    // "Count of rows".
                    foreach (var dt in CurrentWorkBook.DataSheet.DataSets)
                    {
                        FactColumn fc = dt.Key.FactColumns.FindByFriendlyName(cName);
                        if (fc != null)
                        {
                            if (fielElements.FindByFriendlyName(cName) == null)
                                fielElements.Add(fc.Clone() as FactColumn);
                            break;
                        }
                        else
                        {
                            if (fielElements.FindByFriendlyName("Count of rows") == null)
                                fielElements.Add(dt.Key.CountOfRows as FactColumn);
                        }
                    }

                    // The dataset qualifier is dropped because the test fact holds the columns
                    // directly; for example, "Sum([Sales].[Amt])" becomes "Sum([Amt])".
                    subexpression = subexpression.Replace(item, "[" + cName + "]");
                }
                // The rewritten text is evaluated against a test fact holding the collected
                // columns. The result is discarded and only exceptions matter. sourceFactColumn is
                // dereferenced here, so it must not be null.
                ExpressionEvaluator evaluator = new ExpressionEvaluator(ExpressionContext.DataSetFactRecord);
                var testfact = new DataSetFact();
                testfact.Name = sourceFactColumn.ParentFactName;
                testfact.FactColumns.AddRange(fielElements);
                evaluator.GetCalculatedData(testfact, subexpression, fielElements.GetDataTable(), CurrentWorkBook.IMDDB);
                if (coutOfRows > 1)
                {
                    throw new Exception("Invalid columns in expression");
                }
            }
            else
            {
                throw new Exception("Invalid expression");
            }
            return true;
        }



        public static string AdjustExpresion(string newExpression)
        {
            // Each case-insensitive replacement rewrites a function name directly followed by '('
            // into its canonical casing; for example, "max([A])+strtodate([B])" becomes
            // "Max([A])+StrToDate([B])". There is no word boundary, so the tail of a longer name
            // is matched too, as with "Exist(" inside "CountExist(".
            newExpression = Regex.Replace(Regex.Replace(Regex.Replace(newExpression, "PhoneticValue" + Regex.Escape("("), "PhoneticValue(", RegexOptions.IgnoreCase), "PhoneticValueDiff" + Regex.Escape("("), "PhoneticValueDiff(", RegexOptions.IgnoreCase), "By" + Regex.Escape("("), "By(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "PhoneticValueGroup" + Regex.Escape("("), "PhoneticValueGroup(", RegexOptions.IgnoreCase), "PhoneticValueDiffGroup" + Regex.Escape("("), "PhoneticValueDiffGroup(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "CountExist" + Regex.Escape("("), "CountExist(", RegexOptions.IgnoreCase), "Exist" + Regex.Escape("("), "Exist(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "StripAlpha" + Regex.Escape("("), "StripAlpha(", RegexOptions.IgnoreCase), "StripNumeric" + Regex.Escape("("), "StripNumeric(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "StripRNumeric" + Regex.Escape("("), "StripRNumeric(", RegexOptions.IgnoreCase), "StripLNumeric" + Regex.Escape("("), "StripLNumeric(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "StripRAlpha" + Regex.Escape("("), "StripRAlpha(", RegexOptions.IgnoreCase), " StripLAlpha" + Regex.Escape("("), "StripLAlpha(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "StrToDate" + Regex.Escape("("), "StrToDate(", RegexOptions.IgnoreCase), "ChiSqr" + Regex.Escape("("), "ChiSqr(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "Round" + Regex.Escape("("), "Round(", RegexOptions.IgnoreCase), "Initcap" + Regex.Escape("("), "Initcap(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(Regex.Replace(newExpression, "TruncateDate" + Regex.Escape("("), "TruncateDate(", RegexOptions.IgnoreCase), "Substring" + Regex.Escape("("), "Substring(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "ToStr" + Regex.Escape("("), "ToStr(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "Values" + Regex.Escape("("), "Values(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "Max" + Regex.Escape("("), "Max(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "Min" + Regex.Escape("("), "Min(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "GetWeekOfYear" + Regex.Escape("("), "GetWeekOfYear(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "GetWeekOfMonth" + Regex.Escape("("), "GetWeekOfMonth(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "IsWeekDay" + Regex.Escape("("), "IsWeekDay(", RegexOptions.IgnoreCase);
            newExpression = Regex.Replace(newExpression, "ToNumber" + Regex.Escape("("), "ToNumber(", RegexOptions.IgnoreCase);

            return newExpression;
        }

        public static void SetAggType(FactColumn CalculatedColumn)
        {
            // The previous aggregate and data type are saved so the aggregate can be restored
            // below when the type does not change.
            var tAggType = CalculatedColumn.Aggregate;
            var tDataType = CalculatedColumn.DataType;
            var expression = CalculatedColumn.Expression;
            // Each pattern is a name, a '(', a greedy group up to the last ')' and an empty lazy
            // tail. A case applies only when the match equals the whole expression, so the call
            // must start the expression and its ')' must end it: "Substring([A],1,2)" qualifies
            // and "Substring([A],1,2)+1" does not. By alone also accepts any text before "By(".
            var by = ".*?By" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternStrLAlpha = "StripLAlpha" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternSub = "Substring" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternStrRAlpha = "StripRAlpha" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternCountExist = "CountExist" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternExist = "Exist" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";

            var strToStr = "ToStr" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var toNumber = "ToNumber" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var chr = "Char" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var replace = "Replace" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternValues = "Values" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";
            var patternPad = "PadLeft" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?|PadRight" + Regex.Escape("(") + "(.*)" + Regex.Escape(")") + ".*?";

            // The alternatives are grouped, so every name carries the "(.*)\)" tail and the
            // equality test below can hold for each of them.
            var patternForNumberDataType = "^(?:Sum" + Regex.Escape("(") + "|Count" + Regex.Escape("(") + "|Avg" + Regex.Escape("(") + "|CountDistinct" + Regex.Escape("(") + "|Mean" + Regex.Escape("(") + "|Standard Deviation" + Regex.Escape("(") +"|Median" + Regex.Escape("(") + ")(.*)" + Regex.Escape(")") + ".*?";
            // Min and Max are anchored the same way, so "Max([A])" qualifies and "Max([A])*2"
            // falls through to the last branch.
            var patternForValueDataType = "^(?:Min" + Regex.Escape("(") + "|Max" + Regex.Escape("(") + ")(.*)" + Regex.Escape(")") + ".*?";

            var matchNumberDataType = Regex.Match(expression, patternForNumberDataType, RegexOptions.IgnoreCase);
            var matchForBy = Regex.Match(expression, by, RegexOptions.IgnoreCase);
            var matchSubstring = Regex.Match(expression, patternSub, RegexOptions.IgnoreCase);
            var matchStrLAlpha = Regex.Match(expression, patternStrLAlpha, RegexOptions.IgnoreCase);
            var matchStrRAlpha = Regex.Match(expression, patternStrRAlpha, RegexOptions.IgnoreCase);
            var matchStrToStr = Regex.Match(expression, strToStr, RegexOptions.IgnoreCase);
            var matchToNumber = Regex.Match(expression, toNumber, RegexOptions.IgnoreCase);
            var matchChar = Regex.Match(expression, chr, RegexOptions.IgnoreCase);
            var matchReplace = Regex.Match(expression, replace, RegexOptions.IgnoreCase);
            var matchValues = Regex.Match(expression, patternValues, RegexOptions.IgnoreCase);
            var matchPad = Regex.Match(expression, patternPad, RegexOptions.IgnoreCase);
            var matchCountExist = Regex.Match(expression, patternCountExist, RegexOptions.IgnoreCase);
            var matchExist = Regex.Match(expression, patternExist, RegexOptions.IgnoreCase);
            var matchValueDataType = Regex.Match(expression, patternForValueDataType, RegexOptions.IgnoreCase);

            // Functions that return text are tested first and set String, leaving the aggregate to
            // the restore step below.
            if ((matchStrLAlpha.Success && expression == matchStrLAlpha.Value) ||
                (matchStrRAlpha.Success && expression == matchStrRAlpha.Value) ||
                (matchStrToStr.Success && expression == matchStrToStr.Value) ||
                (matchValues.Success && expression == matchValues.Value) ||
                (matchPad.Success && expression == matchPad.Value) ||
                (matchReplace.Success && expression == matchReplace.Value) ||
                (matchChar.Success && expression == matchChar.Value) ||
                (matchSubstring.Success && expression == matchSubstring.Value))
            {
                CalculatedColumn.DataType = DataType.String;
            }
            else if ((matchForBy.Success && expression == matchForBy.Value) ||
                (matchCountExist.Success && expression == matchCountExist.Value) ||
                (matchExist.Success && expression == matchExist.Value) ||
                (matchNumberDataType.Success && expression == matchNumberDataType.Value))
            {
                // By, CountExist, Exist and the counting and statistical functions give Numeric
                // with no aggregate. For example, "Count([A])" on a String column becomes Numeric
                // with aggregate None.
                CalculatedColumn.DataType = DataType.Numeric;
                CalculatedColumn.Aggregate = AggregateType.None;
            }
            else if ((matchToNumber.Success && expression == matchToNumber.Value) ||
                (CalculatedColumn.IsJoinCalcualtedColumn && string.IsNullOrEmpty(CalculatedColumn.SampleData)))
            {
                // ToNumber, or a join column without sample data, is taken as Numeric without
                // touching the aggregate.
                CalculatedColumn.DataType = DataType.Numeric;
            }
            else if(matchValueDataType.Success && expression == matchValueDataType.Value)
            {
                // Min and Max take the type of their sample value and drop the aggregate.
                CalculatedColumn.DataType = Quest.Analytics.Model.ValueType.ValueTypeInfo(CalculatedColumn.SampleData); //this should be return value type
                CalculatedColumn.Aggregate = AggregateType.None;
            }
            else
            {

                // Anything else gets its type from the sample data alone.
                CalculatedColumn.DataType = Quest.Analytics.Model.ValueType.ValueTypeInfo(CalculatedColumn.SampleData);

            }



            // When the type ends up as before, the saved aggregate is restored, so the None set
            // above lasts only when the type changed. A Numeric column with Sum and the expression
            // "Count([A])" keeps Sum.
            if (tDataType == CalculatedColumn.DataType)
            {
                CalculatedColumn.Aggregate = tAggType;
            }

            // Date sets the DateTime view, and every other type sets NonDate.
            if (CalculatedColumn.DataType == DataType.Date)
            {
                CalculatedColumn.DateViewOption = DateOptionView.DateTime;
            }
            else if (CalculatedColumn.DataType == DataType.Date)
            {
                CalculatedColumn.DateViewOption = DateOptionView.Date;
            }
            else
            {
                CalculatedColumn.DateViewOption = DateOptionView.NonDate;
            }
        }

        /// <summary>
        /// Check weather a string contains any expression operator or not
        /// </summary>
        /// <param name="s"> string to check</param>
        /// <returns>true or false</returns>
        public static bool ContainsOperators(string s)
        {

            // Text inside #...#, '...' and [...] is stepped over, so operators in global variable
            // names, quoted literals and field names do not count: "[A-B]" is false, "[A]-1" true
            // and "#X#*2" true. After a skip, i rests on the closing delimiter, which is not in
            // strOperator.
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '#') // skipping system global variables
                {
                    i++; //skipping #
                    // Delimiters must be closed: an unclosed '#', quote or '[' walks i past the
                    // end and throws IndexOutOfRangeException.
                    while (s[i] != '#')
                        i++;
                }
                if (s[i] == '\'') // skipping '
                {
                    i++;
                    while (s[i] != '\'')
                        i++;
                }
                if (s[i] == '[') // skipping [
                {
                    i++;
                    while (s[i] != ']')
                        i++;
                }
                // Any single character found in strOperator returns true at once.
                for (int j = 0; j < strOperator.Length; j++)
                {
                    if (s[i] == strOperator[j])
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the number of function in the expression
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static int GetFunctionsCount(string expression)
        {
            // Each match is lazy text, a '(', lazy text and the first ')' after it, and matches do
            // not overlap. "[A]" gives 0, "Max([A])" gives 1 and "Max([A])+Min([B])" gives 2,
            // while "A(B(C))" gives 1 because the leftover ')' has no '(' before it.
            var pattern = ".*?" + Regex.Escape("(") + ".*?" + Regex.Escape(")") + ".*?";
            var matches = Regex.Matches(expression, pattern);
            return matches.Count;
        }

        public static string SubtituteCalcualatedFields(string expression, DataSetFact _dataSetFact, CalculationTypes calcType)
        {
            // Forwards the expression and calculation type to the data set fact's method of the
            // same name and returns its result unchanged; a null fact throws
            // NullReferenceException.
            return _dataSetFact.SubtituteCalcualatedFields(expression, calcType);
        }
    }
}
