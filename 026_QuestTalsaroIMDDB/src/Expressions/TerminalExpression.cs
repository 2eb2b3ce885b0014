/*
 * Evaluates, for the row in dr, a function call whose arguments hold no nested calls. Parse only
 * checks syntax through Parser.ParseSyntax; the function is resolved on the first Evaluate and
 * reused afterwards with the row updated. DefaultFunction and Of receive the raw comma-split text,
 * and COUNTEXIST and EXIST lookups receive a key built from row values. All other functions
 * receive each argument evaluated by the DevExpress criteria evaluator.
 */
using System.Linq;
using System.ComponentModel;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class TerminalExpression : ExpressionBase
    {
        public Function func;
        public TerminalExpression(Context context)
        {
            this.context = context;
        }
        public override object Evaluate()
        {
            // The function is created once per node; later calls only point it at the new row.
            if (func == null)
            {
                func = context.GetFunction(functionName, dr);
                func.ExpType = ExpressionType.IsTerminal;
            }
            else
            {
                func.dr = dr;
            }
            func.EnableCaseSensitivity = EnableCaseSensitivity;

            if (func.GetType() != typeof(DefaultFunction) && func.GetType() != typeof(Of))
            {
                var properties = TypeDescriptor.GetProperties(dr);
                var args = expression.CustomSplit(',');
                var argsEvaluated = new string[args.Length];
                //Remove brackets if this is an Aggregate function and flatten the out to be scalar Terminating Str
                var function = 0;
                if (func.GetType() == typeof(AggFunctionLookup))
                {
                    var filterfunc = (AggFunctionLookup)func;
                    // For COUNTEXIST and EXIST, the column list is the second argument when there
                    // are two arguments and the third otherwise, with names separated by
                    // semicolons.
                    if (filterfunc.accum.Function.ToUpper() == "COUNTEXIST" || filterfunc.accum.Function.ToUpper() == "EXIST")
                    {
                        var argument = default(string[]);
                        if (args.Count() == 2)
                        {
                            argument = args[1].ToString().CustomSplit(';');
                        }
                        else
                        {
                            argument = args[2].ToString().CustomSplit(';');
                        }
                        var strval = string.Empty;
                        foreach (var arg in argument)
                        {
                            // Brackets around each name are removed and that column's value is
                            // read from the current row; DateTime columns are written in the fixed
                            // yyyy-MM-dd HH:mm:ss pattern.
                            var datavalue = arg.TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' });
                            var datastr = string.Empty;
                            //Handling for Nonstring Column Types
                            if (dr.Row.Table.Columns[datavalue].DataType == typeof(System.DateTime))
                            {
                                var dtVal = default(System.DateTime);
                                if (System.DateTime.TryParse(dr[datavalue].ToString(), out dtVal))
                                {
                                    datastr = dtVal.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                            }
                            else
                            {
                                datastr = dr[datavalue].ToString();
                            }
                            // Values are joined with no separator: columns [A];[B] holding x and 7
                            // give the key x7, which becomes the first evaluated argument while
                            // the other entries stay null.
                            strval = strval + datastr;
                        }
                        args[0] = strval;
                        argsEvaluated[0] = strval;
                    }
                    else
                        function = 1;
                }
                else
                    function = 1;
                //Evaluate brackets with standard evaluation
                if (function == 1)
                {
                    var cnt = 0;
                    cnt = FunctionDescriptions.GetArgumentCount(functionName);

                    // The argument count must match FunctionDescriptions, except for lookups and
                    // for Substring, Round, Join and Char.
                    if (func.GetType() != typeof(AggFunctionLookup)
                        && func.FunctionName != "Substring"
                        && func.FunctionName != "Round"
                        && func.FunctionName != "Join"
                        && func.FunctionName != "Char"
                        && cnt != args.Length)
                    {
                        throw new System.Exception("Arguement missing");
                    }
                    for (var i = 0; i < args.Length; i++)
                    {
                        try
                        {
                            argsEvaluated[i] = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(properties, DevExpress.Data.Filtering.CriteriaOperator.Parse(args[i])).Evaluate(dr).ToString();
                        }
                        catch
                        {
                            // An argument that fails to parse or evaluate becomes an empty string,
                            // except in the CDC context, where the error is rethrown.
                            if (func.context == ExpressionContext.CDC)
                            {
                                throw;
                            }
                            argsEvaluated[i] = string.Empty;
                        }
                    }
                }
                return func.Evaluate(argsEvaluated);
            }
            else
                return func.Evaluate(expression.CustomSplit(','));
        }
        /// <summary>
        /// Only the syntax is checked here; no function is resolved until Evaluate.
        /// </summary>
        public override bool Parse()
        {
            return Parser.ParseSyntax(this.expression);
        }
    }
}
