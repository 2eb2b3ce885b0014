/*
 * Turns function names found in expression text into objects that compute one row's value from
 * string arguments. GetFunction first checks a fixed list of built-in names, then the Accumulators
 * registered in aggValues, and otherwise returns a DefaultFunction, which passes the call to the
 * DevExpress criteria evaluator. GetAggFunction maps aggregate names in the same way without
 * instance state. Each Function reads its public fields (row, context, expression type, case flag)
 * inside Evaluate, so these must be assigned before Evaluate is called. DefaultFunction also keeps
 * the parsed criteria, descriptors and classification from earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Data.Filtering;
using System.Text.RegularExpressions;
using System.ComponentModel;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class FunctionGenerator
    {
        /// <summary>
        /// Accumulators keyed by function name. GetFunction wraps a matching one in
        /// AggFunctionLookup, but only for names that the built-in switch does not already claim.
        /// </summary>
        public Dictionary<string, Accumulator> aggValues;
        public FunctionGenerator()
        {
            aggValues = new Dictionary<string, Accumulator>();
        }
        /// <summary>
        /// Matching is exact and case-sensitive, so "round" is not the built-in Round and falls
        /// through to aggValues or DefaultFunction. Every path returns a new instance.
        /// </summary>
        public Function GetFunction(string FunctionName)
        {
            switch(FunctionName)
            {
                case "PhoneticValue":
                    return new PhoneticValue();
                case "PhoneticValueDiff":
                    return new PhoneticValueDiff();
                case "StripAlpha":
                    return new StripAlpha();
                case "StripLAlpha":
                    return new StripLAlpha();
                case "StripRAlpha":
                    return new StripRAlpha();
                case "StripNumeric":
                    return new StripNumeric();
                case "StripRNumeric":
                    return new StripRNumeric();
                case "StripLNumeric":
                    return new StripLNumeric();
                case "TruncateDate":
                    return new TruncateDate();
                case "GetWeekOfYear":
                    return new GetWeekOfYear();
                case "IsWeekDay":
                    return new IsWeekDay();
                case "GetWeekOfMonth":
                    return new GetWeekOfMonth();
                case "GetDayOfWeek":
                    return new GetDayOfWeek();
                case "StrToDate":
                    return new StrToDate();
                case "Round":
                    return new Round();
                case "Initcap":
                    return new Initcap();
                case "ToNumber":
                    return new ToNumber();
                case "ToStr":
                    return new ToStr();
                // The expression name "Char" maps to the Chars class.
                case "Char":
                    return new Chars();
                case "Join":
                    return new Join();
                case "Substring":
                    return new Substring();
                case "Contains":
                    return new Contains();
                    case "StartsWith":
                    return new StartsWith();
                    case "EndsWith":
                    return new EndsWith();
                // An empty name yields Of, which evaluates its first argument as a criteria
                // expression.
                case "":
                    return new Of();
            }

            if(aggValues.ContainsKey(FunctionName))
            {
                AggFunctionLookup func = new AggFunctionLookup();
                func.FunctionName = FunctionName;
                func.accum = aggValues[FunctionName];
                return func;
            }
            return new DefaultFunction();
        }

        /// <summary>
        /// Static because it needs no registered accumulators. Unknown names get DefaultAggregate
        /// rather than failing.
        /// </summary>
        public static AggregateFunction GetAggFunction(string FunctionName)
        {
            switch(FunctionName)
            {
                case "PhoneticValueGroup":
                    return new PhoneticGroup();
                case "PhoneticValueDiffGroup":
                    return new PhoneticDiffGroup();
                case "CountExist":
                    return new CountExist();
                // "Exist" builds the same CountExist as "CountExist".
                case "Exist":
                    return new CountExist();
                case "By":
                    return new By();
                case "Values":
                    return new Values();
                default:
                    return new DefaultAggregate();
            }
           
        }
    }

    /// <summary>
    /// Arguments always arrive as strings, so each subclass converts them itself to dates, decimals
    /// or integers.
    /// </summary>
    public abstract class Function
    {
        public string FunctionName;
        /// <summary>
        /// The row being evaluated. Of and DefaultFunction build property descriptors from it and
        /// read field values from it.
        /// </summary>
        public DataRowView dr;
        /// <summary>
        /// Round passes this through to AnalyticalFunctions.Round.
        /// </summary>
        public ExpressionContext context;
        public ExpressionType ExpType;
        /// <summary>
        /// Contains, StartsWith, EndsWith and DefaultFunction read this to choose case-sensitive
        /// comparison.
        /// </summary>
        public bool EnableCaseSensitivity;
        /// <summary>
        /// Contains overwrites this with the pattern of each case-sensitive call.
        /// </summary>
        public Regex regex;
        public abstract object Evaluate(params string[] args);
    }

    public class PhoneticValueDiff : Function
    {
        public override object Evaluate(params string[] args)
        {
            // Needs two arguments in order; with fewer, the indexing throws
            // IndexOutOfRangeException.
            return AnalyticalFunctions.Difference(args[0].ToString(), args[1].ToString());
        }
    }

    public class PhoneticValue : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.Soundex(args[0].ToString());
        }
    }

    public class StripAlpha : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StripAlpha(args[0].ToString());
        }
    }

    public class StripNumeric : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StripNumbers(args[0].ToString());
        }
    }

    public class StripRAlpha : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StripRAlpha(args[0].ToString());
        }
    }

    public class StripLAlpha : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StripLAlpha(args[0].ToString());
        }
    }

    public class StripRNumeric : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StripRNumbers(args[0].ToString());
        }
    }

    public class StripLNumeric : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StripLNumbers(args[0].ToString());
        }
    }

    public class TruncateDate :Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.TruncateDate(args[0].ToString(), args[1].ToString());
        }
    }

    public class GetWeekOfYear : Function
    {
        public override object Evaluate(params string[] args)
        {
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it cannot read, while a null argument gives DateTime.MinValue. The two week
            // functions and IsWeekDay below convert the same way.
            return AnalyticalFunctions.GetWeekOfYear(Convert.ToDateTime(args[0]));
        }
    }

    public class GetDayOfWeek : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.GetDayOfWeek(Convert.ToDateTime(args[0]));
        }
    }

    public class GetWeekOfMonth : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.GetWeekOfMonth(Convert.ToDateTime(args[0]));
        }
    }

    public class IsWeekDay : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.IsWeekDay(Convert.ToDateTime(args[0]));
        }

    }

    public class StrToDate : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.StrToDate(args[0].ToString(), args[1].ToString());
        }
    }

    public class Round : Function
    {
        public override object Evaluate(params string[] args)
        {
            // With one argument the value is rounded to 0 decimals; otherwise the second argument
            // gives the decimals, e.g. ("3.14159","2") passes 3.14159 and 2. Any third argument is
            // ignored.
            if (args.Count() == 1)
            {
                return AnalyticalFunctions.Round(Convert.ToDecimal(args[0]), 0, this.context);
            }
            return AnalyticalFunctions.Round(Convert.ToDecimal(args[0]), Convert.ToInt32(args[1]), this.context);
            }
    }

    public class Chars : Function
    {
        public override object Evaluate(params string[] args)
        {
            // The argument must be integer text, e.g. "65" becomes the integer 65, which is then
            // passed to Char.
            int asciiId = Convert.ToInt32(args[0]);
            return AnalyticalFunctions.Char(asciiId);
        }
    }

    public class Substring : Function
    {
        public override object Evaluate(params string[] args)
        {
            var array = args;
            // The whole argument array goes to AnalyticalFunctions.Substring, not just the first
            // value.
            return AnalyticalFunctions.Substring(array);
        }
    }

    public class Contains : Function
    {
        public override object Evaluate(params string[] args)
        {
            // Case-sensitive mode treats the second argument as a regular expression, so "a.c"
            // matches "abc" and a pattern such as "(" throws. Case-insensitive mode uppercases
            // both sides and runs a plain substring test.
            if (EnableCaseSensitivity)
            {
                regex = new Regex(Convert.ToString(args[1]));
                return regex.IsMatch(Convert.ToString(args[0]));
            }
            else
            {
                return Convert.ToString(args[0]).ToUpper().Contains(Convert.ToString(args[1]).ToUpper());
            }

        }
    }

    public class StartsWith : Function
    {
        public override object Evaluate(params string[] args)
        {
            // A null or empty prefix returns false here, where String.StartsWith("") would return
            // true.
            if (string.IsNullOrEmpty(Convert.ToString(args[1])))
                return false;
            if (EnableCaseSensitivity)
            {
                return Convert.ToString(args[0]).StartsWith(Convert.ToString(args[1]));
            }
            else
            {
                // Ignoring case uses the invariant culture rather than the current one.
                return Convert.ToString(args[0]).StartsWith(Convert.ToString(args[1]), StringComparison.InvariantCultureIgnoreCase);
            }

        }
    }

    public class EndsWith : Function
    {
        public override object Evaluate(params string[] args)
        {
            // There is no empty-suffix check here, so an empty second argument returns true.
            if (EnableCaseSensitivity)
            {
                return Convert.ToString(args[0]).EndsWith(Convert.ToString(args[1]));
            }
            else
            {
                return Convert.ToString(args[0]).EndsWith(Convert.ToString(args[1]), StringComparison.InvariantCultureIgnoreCase);
            }

        }
    }

    public class Of : Function
    {
        public override object Evaluate(params string[] args)
        {
            // No arguments give an empty string. Otherwise only the first argument is parsed as
            // DevExpress criteria and evaluated against dr, with a new evaluator on each call.
            if (args.Count() == 0) return string.Empty;

            var propDesc = TypeDescriptor.GetProperties(dr);
            return new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(propDesc,
                DevExpress.Data.Filtering.CriteriaOperator.Parse(args[0])).Evaluate(dr);
        }
    }


    /// <summary>
    /// This is the default function handler if no function are present in the expression.
    /// It determines whether an expression is a field, a constant
    /// or a set of mathematical calculations 
    /// </summary>
    public class DefaultFunction : Function
    {
        /// <summary>
        /// The non-terminal and multi-argument branches replace this on every call, while the
        /// terminal branch parses it once and keeps it.
        /// </summary>
        public DevExpress.Data.Filtering.CriteriaOperator opr;
        /// <summary>
        /// Built from opr on the second terminal call and reused for every later row.
        /// </summary>
        public DevExpress.Data.Filtering.Helpers.ExpressionEvaluator evaluator;
        /// <summary>
        /// Set on the first call that classifies the argument, and never re-examined once it leaves
        /// Unassigned.
        /// </summary>
        public DefaultExpressionType type;
        /// <summary>
        /// The column name without brackets, set when the single argument is a field reference.
        /// </summary>
        public string fieldName;
        /// <summary>
        /// Descriptors come from the first row seen, so later rows must have the same columns.
        /// </summary>
        public PropertyDescriptorCollection desc;
        public override object Evaluate(params string[] args)
        {

            // The descriptors are built only once, from the first row.
            if (desc == null)
            {
                desc = TypeDescriptor.GetProperties(dr);
                
            }

            if (FunctionName != "default")
            {
                // IN, NOT IN and BETWEEN, in any casing, are not evaluated but returned as text;
                // e.g. name "In" with args "1","2" returns "In(1,2)".
                if(FunctionName.ToUpper() == "IN" || FunctionName.ToUpper() == "NOT IN" || FunctionName.ToUpper() == "BETWEEN")
                {
                    return FunctionName + "(" + string.Join(",", args) + ")";
                }
                else if(ExpType == ExpressionType.IsNonTerminal)
                {
                    // Non-terminal calls rebuild and reparse the criteria text on every call and
                    // evaluate it with a new evaluator.
                    opr = CriteriaOperator.Parse(FunctionName + "(" + string.Join(",", args) + ")");

                    return new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(desc, opr , EnableCaseSensitivity).Evaluate(dr);
                }
                else
                {
                    // Terminal calls parse only once: the first call's arguments become the cached
                    // criteria, and later calls ignore their own arguments.
                    if (opr == null)
                    {
                        for(int i = 0; i < args.Length ; i++)
                        {
                            // The "{null}" placeholder becomes the criteria keyword null, e.g.
                            // name "Max" with args "[A]","{null}" parses "Max([A],null)". The
                            // replacement writes into the args array itself.
                            args[i] = args[i].Replace("{null}", "null");
                        }
                        
                        opr = CriteriaOperator.Parse(FunctionName + "(" + string.Join(",", args ) + ")");
                        // The first call evaluates through a temporary evaluator, and the cached
                        // one is only created on the next call.
                        return new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(desc, opr , EnableCaseSensitivity).Evaluate(dr);
                    }
                    else
                    {
                        if (evaluator == null)
                        {
                            evaluator = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(desc, opr, EnableCaseSensitivity);
                        }

                        return evaluator.Evaluate(dr);
                    }
                }              

            }
            else
            {
 
                // Classification runs only while type is Unassigned. A single argument that is
                // neither a field nor a constant stays Unassigned, is rechecked on each call, and
                // is handled by the default case below.
                if (type == DefaultExpressionType.Unassigned)
                {
                    if (args.Length == 1)
                    {
                        // A single argument counts as a field when it starts with '[', ends with
                        // ']' and has no other bracket inside. "[Price]" gives fieldName "Price",
                        // while "[A]+[B]" keeps inner brackets and is not treated as a field.
                        if (args[0][0] == '[' && args[0][args[0].Length - 1] == ']')
                        {
                            string column = args[0].CustomTrimBothEnds('[', ']');

                            if (!column.Contains("[") && !column.Contains("]"))
                            {
                                type = DefaultExpressionType.IsAField;
                                fieldName = column;
                            }
                        }
                        else if(args[0].ToString().CustomTrimBothEnds('\'', '\'').IsConstant())
                        {
                            // The surrounding single quotes are trimmed only for the IsConstant
                            // test.
                            type = DefaultExpressionType.IsAConstant;
                        }
                    }
                    else
                    {
                        // Several arguments are always evaluated one by one in the default case.
                        type = DefaultExpressionType.Other;
                    }
                }

                switch (type)
                {
                    case DefaultExpressionType.IsAField:
                        {
                            // Column names are compared exactly, including case.
                            foreach (DataColumn d in dr.Row.Table.Columns)
                            {
                                if (d.ColumnName == fieldName)
                                {
                                    return dr[fieldName];
                                }
                            }
                            // HasValidExpression's catch matches this message text for "[Count of
                            // rows]".
                            throw new Exception("Can't find property '" + fieldName + "'");
                        }
                    case DefaultExpressionType.IsAConstant:
                        {
                            // The constant is returned as given, quotes included.
                            return args[0];
                        }
                    default:
                        {
                            // Each argument is parsed and evaluated separately, and the results
                            // are joined with commas; e.g. "[A]" and "[B]*2" with A=1 and B=3 give
                            // "1,6".
                            var parsedArgs = new string[args.Length];
                            for (int i = 0; i < args.Length; i++)
                            {
                                // Infinity or -Infinity becomes "0", whether it is given as input
                                // or produced by evaluation.
                                if (args[i] == "Infinity" || args[i] == "-Infinity")
                                {
                                    parsedArgs[i] = "0";
                                    continue;
                                }
                                opr = CriteriaOperator.Parse(args[i]);
                                parsedArgs[i] = new DevExpress.Data.Filtering.Helpers.ExpressionEvaluator(desc, opr, EnableCaseSensitivity).Evaluate(dr).ToString();

                                if (parsedArgs[i] == "Infinity" || parsedArgs[i] == "-Infinity") parsedArgs[i] = "0";
                            }
                            return string.Join(",", parsedArgs);
                        }
                }
            }
        }
    }




    public class ToNumber : Function
    {
        public override object Evaluate(params string[] args)
        {
            double result = 0.0d;
            // Parsing uses the current culture. If the first argument is not a number the second
            // is tried, e.g. ("abc","0") returns 0.0, and an empty string is returned when neither
            // parses. A second argument must exist whenever the first fails to parse.
            if (double.TryParse(args[0].ToString(), out result)) return result;
            if (double.TryParse(args[1].ToString(), out result)) return result;
            return "";
        }
    }

    public class ToStr : Function
    {
        public override object Evaluate(params string[] args)
        {
            // The argument is already a string, so it comes back unchanged.
            return args[0].ToString();
        }
    }

    public class Initcap : Function
    {
        public override object Evaluate(params string[] args)
        {
            return AnalyticalFunctions.Initcap(args[0].ToString());
        }
    }

    public class Join : Function
    {
        /// <summary>
        /// The first argument is the value; the others name the join columns and are not part of
        /// it.
        /// </summary>
        public override object Evaluate(params string[] args)
        {
            return args[0];
        }
    }

    public class AggFunctionLookup : Function
    {
        /// <summary>
        /// GetFunction sets this from aggValues under the same name, and Evaluate passes all
        /// arguments to it.
        /// </summary>
        public Accumulator accum;
        public override object Evaluate(params string[] args)
        {
            return accum.GetRelevantValue(args);
        }
    }
}
