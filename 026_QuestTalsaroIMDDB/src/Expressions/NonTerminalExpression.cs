/*
 * Evaluates a function call whose arguments contain nested calls. Parse must run first: it gets
 * the sub-expressions from Parser.ParseExpression, resolves the function from the context and
 * parses each child. Evaluate then evaluates each child for the current row and writes its result
 * into a copy of the expression text. The rewritten arguments are then either passed directly or
 * evaluated through the DevExpress criteria evaluator before the function is called.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class NonTerminalExpression : ExpressionBase
    {
        protected List<ExpressionBase> subexpresions = new List<ExpressionBase>();
        public NonTerminalExpression(Context context)
        {
            this.context = context;
        }

        public override object Evaluate()
        {
            // Working on a copy keeps expression intact, so the same node can be evaluated again
            // for the next row.
            var strExpression = this.expression;//Local variable to manipulate

            function.dr = dr;
            function.EnableCaseSensitivity = EnableCaseSensitivity;
            foreach (var item in subexpresions)
            {
                item.EnableCaseSensitivity = EnableCaseSensitivity;
                item.dr = dr;
                string result = item.Evaluate().ToString();
                // Results of PadLeft, PadRight and Substring are quoted with formatNumeric set to
                // false; results of IsNullOrEmpty, In, Not In and Between are substituted without
                // quoting.
                var parsableit = item.functionName.ToLower() == "padleft" || item.functionName.ToLower() == "padright" || item.functionName.ToLower() == "substring";
                if ((item.functionName.ToLower() != "isnullorempty") && (item.functionName.ToLower() != "in") && (item.functionName.ToLower() != "not in") && (item.functionName.ToLower() != "between"))
                {
                    result = AddQuotes(result, !parsableit, ref item.calValueDatatype).ToString();
                }
                // The child's call text, its name plus its bracketed arguments, is replaced by the
                // result; Replace changes every identical occurrence at once.
                strExpression = strExpression.Replace(item.functionName + "(" + item.expression + ")", result);
            }
            if (function.GetType() == typeof(DefaultFunction) || function.GetType() == typeof(Of))
            {
                //Why coustom as we need to parse comma values as strings and not relational ops & deflated before evaluation
                return function.Evaluate(strExpression.CustomSplit(','));
            }
            else
            {
                var properties = TypeDescriptor.GetProperties(dr);
                var args = strExpression.CustomSplit(',');
                var argsEvaluated = new string[args.Length];

                var cnt = 0;
                cnt = FunctionDescriptions.GetArgumentCount(functionName);

                // The argument count must equal the count from FunctionDescriptions, except for
                // lookups and for Substring, Round and Char.
                if (function.GetType() != typeof(AggFunctionLookup)
                    && function.FunctionName != "Substring"
                    && function.FunctionName != "Round"
                    && function.FunctionName != "Char"
                    && cnt != args.Length)
                {
                    throw new System.Exception("Arguement missing");
                }
                // For Join only the first argument is evaluated, and the remaining entries of
                // argsEvaluated stay null.
                if (function.GetType() != typeof(Join))
                {
                    for (var i = 0; i < args.Length; i++)
                    {
                        argsEvaluated[i] = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(properties, DevExpress.Data.Filtering.CriteriaOperator.Parse(args[i])).Evaluate(dr).ToString();
                    }
                }
                else
                {
                    argsEvaluated[0] = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(properties, DevExpress.Data.Filtering.CriteriaOperator.Parse(args[0])).Evaluate(dr).ToString();
                }
                return function.Evaluate(argsEvaluated);
            }
        }
        public override bool Parse()
        {
            subexpresions = Parser.ParseExpression(this.expression, context);
            function = context.GetFunction(functionName, dr);
            function.ExpType = ExpressionType.IsNonTerminal;
            foreach (ExpressionBase exp in subexpresions)
            {
                exp.context = context;
                // Parsing stops at the first child that fails and reports failure.
                if (!exp.Parse())
                    return false;
            }
            return true;
        }
    }
}
