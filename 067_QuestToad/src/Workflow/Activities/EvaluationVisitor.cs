/*
 * Evaluates a parsed calculator expression tree to a .NET value by walking it as a visitor, and
 * every Visit overload leaves its answer in the inherited Result slot. Binary and unary nodes
 * visit their children first and then combine the values those children left behind. Literals are
 * parsed from their text. Parameters are looked up in the inherited Parameters collection or,
 * failing that, resolved through the EvaluateParameter handler. Function calls go first to the
 * EvaluateFunction handler and otherwise fall back to a built-in library of numeric, string and
 * date functions in SQL style. Because Result is one shared slot, each value must be read before
 * the next node is visited.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using Quest.Toad.Automation;
using Quest.Toad.Util;
using Evaluant.Calculator;
using Evaluant.Calculator.Domain;
using CalcValueType = Evaluant.Calculator.Domain.ValueType;
using BinaryExpression = Evaluant.Calculator.Domain.BinaryExpresssion;

namespace Quest.Toad.Workflow.Activities
{
    using Comparer = System.Collections.Comparer;
    /// <summary>
    /// A single instance carries the running Result from one visit to the next, so running two
    /// evaluations interleaved on one instance would mix their values.
    /// </summary>
    public class EvaluationVisitor : LogicalExpressionVisitor
    {
        /// <summary>
        /// Used only when parsing Float literals, so their decimal point is '.' whatever the
        /// current culture is.
        /// </summary>
        NumberFormatInfo numberFormatInfo;
        public EvaluationVisitor()
        {
            numberFormatInfo = new NumberFormatInfo();
            // With '.' as the separator, a literal such as 1.5 parses as one and a half even on a
            // machine whose culture writes it as 1,5.
            numberFormatInfo.NumberDecimalSeparator = ".";
        }
        /// <summary>
        /// Visits one subtree and returns what that visit left in Result. Visit(Function) uses it
        /// for every argument. Result has to be read straight after Accept because the next visit
        /// overwrites it.
        /// </summary>
        object Evaluate(LogicalExpression expression)
        {
            // Visit the children of the binary expression element.
            expression.Accept(this);

            return this.Result;
        }

        // Visit methods.
        public override void Visit(LogicalExpression expression)
        {
            // Fallback for node types that have no overload of their own below; reaching it stops
            // the evaluation with an exception.
            throw new Exception(Toad.Util.Global.GetString("The method or operation is not implemented."));
        }

        /// <summary>
        /// Both operands are evaluated before the operator is applied, so And and Or never
        /// short-circuit: a right side that throws still throws even when the left side already
        /// decides the answer.
        /// </summary>
        public override void Visit(BinaryExpression expression)
        {
            // Visit the child elements of the expression element.
            expression.LeftExpression.Accept(this);
            // The left value is copied to a local before the right child is visited, because
            // visiting the right side overwrites Result.
            object left = Result;
            expression.RightExpression.Accept(this);
            object right = Result;

            // Evaluate and assign the result to the node.
            switch (expression.Type)
            {

                case BinaryExpressionType.And:
                    // Convert.ToBoolean accepts booleans, numbers (any non-zero value is true) and
                    // the strings "True" or "False" in any case; any other string throws
                    // FormatException.
                    Result = Convert.ToBoolean(left) && Convert.ToBoolean(right);
                    return;

                case BinaryExpressionType.Or:
                    Result = Convert.ToBoolean(left) || Convert.ToBoolean(right);
                    return;

                case BinaryExpressionType.Div:
                    // Arithmetic runs in decimal, so two Integer literals divide exactly: 7 / 2
                    // gives 3.5, not 3. A zero divisor throws DivideByZeroException.
                    Result = Convert.ToDecimal(left) / Convert.ToDecimal(right);
                    return;

                case BinaryExpressionType.Equal:
                    // The right operand is first converted to the runtime type of the left one, so
                    // both sides compare as the same type. With a left int 1 and a right string
                    // "1", ChangeType gives int 1 and the result is true. A null left operand
                    // makes GetType throw, and a right value that cannot be converted throws from
                    // ChangeType.
                    Result = (Comparer.Default.Compare(left, Convert.ChangeType(right,left.GetType())) == 0) ;
                    return;

                case BinaryExpressionType.Greater:
                    // Uses the same conversion as Equal. The order comes from Comparer.Default, so
                    // strings compare by current-culture rules and dates compare chronologically.
                    Result = (Comparer.Default.Compare(left, Convert.ChangeType(right,left.GetType())) > 0);
                    return;

                case BinaryExpressionType.GreaterOrEqual:
                    Result = (Comparer.Default.Compare(left, Convert.ChangeType(right,left.GetType())) >= 0);
                    return;

                case BinaryExpressionType.Lesser:
                    Result = (Comparer.Default.Compare(left, Convert.ChangeType(right, left.GetType())) < 0);
                    return;

                case BinaryExpressionType.LesserOrEqual:
                    Result = (Comparer.Default.Compare(left, Convert.ChangeType(right, left.GetType())) <= 0);
                    return;

                case BinaryExpressionType.Minus:
                    // The result is a decimal even when both operands are ints.
                    Result = Convert.ToDecimal(left) - Convert.ToDecimal(right);
                    return;

                case BinaryExpressionType.Modulo:
                    // The decimal remainder keeps the sign of the dividend: -7 % 3 gives -1.
                    Result = Convert.ToDecimal(left) % Convert.ToDecimal(right);
                    return;

                case BinaryExpressionType.NotEqual:
                    Result = (Comparer.Default.Compare(left, Convert.ChangeType(right, left.GetType())) != 0);
                    return;

                case BinaryExpressionType.Plus:
                    // Plus is numeric only. Strings go through Convert.ToDecimal, so "2" and "3"
                    // add to 5, and non-numeric text throws FormatException.
                    Result = Convert.ToDecimal(left) + Convert.ToDecimal(right);
                    return;

                case BinaryExpressionType.Times:
                    Result = Convert.ToDecimal(left) * Convert.ToDecimal(right);
                    return;

                case BinaryExpressionType.Pow:
                    // Only Pow switches to double, so its result type differs from the other
                    // arithmetic operators: raising 2 to 3 yields the double 8.
                    Result = Math.Pow(Convert.ToDouble(left), Convert.ToDouble(right));
                    return;
            }
        }

        /// <summary>
        /// The child's value is read back from Result and then replaced by the transformed value.
        /// </summary>
        public override void Visit(UnaryExpression expression)
        {
            // Visit the child element of the unary expression element.
            expression.Expression.Accept(this);

            // Evaluate and assign the result to the node.
            switch (expression.Type)
            {

                case UnaryExpressionType.Not:
                    Result = !Convert.ToBoolean(Result);
                    break;

                case UnaryExpressionType.Negate:
                    // Negation converts to decimal, so negating the int 5 yields the decimal -5.
                    Result = -Convert.ToDecimal(Result);
                    break;
            }
        }

        /// <summary>
        /// Turns literal text into a typed value according to the type the parser assigned. A type
        /// not listed here leaves Result as it was.
        /// </summary>
        public override void Visit(Value expression)
        {
            switch (expression.Type)
            {

                case CalcValueType.Boolean:
                    // Boolean.Parse ignores case, so "TRUE" and "true" both work; any other text
                    // throws FormatException.
                    Result = Boolean.Parse(expression.Text);
                    break;

                case CalcValueType.DateTime:
                    // The first and last characters are the delimiters around the literal and are
                    // dropped before parsing. Parsing follows the current culture's date formats.
                    // Text shorter than two characters makes Substring throw.
                    Result = DateTime.Parse(expression.Text.Substring(1, expression.Text.Length - 2));
                    break;

                case CalcValueType.Float:
                    // Float literals therefore evaluate to decimal, not double, and use the '.'
                    // separator set in the constructor.
                    Result = decimal.Parse(expression.Text, numberFormatInfo);
                    break;

                case CalcValueType.Integer:
                    // Integer literals beyond the Int32 range (above 2147483647) make int.Parse
                    // throw OverflowException.
                    Result = int.Parse(expression.Text);
                    break;

                case CalcValueType.String:
                    Result = expression.Text;
                    break;
            }
        }

        /// <summary>
        /// All arguments are evaluated into an array for the EvaluateFunction handler. A handler
        /// that sets args.Result takes precedence over the built-ins, so the host can add new names
        /// or override built-in ones. Otherwise the lower-cased identifier is matched, so ABS, Abs
        /// and abs are the same. Each built-in checks its argument count and then evaluates its
        /// arguments from function.Expressions.
        /// </summary>
        public override void Visit(Function function)
        {
            object[] parameters = new object[function.Expressions.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                // Arguments are evaluated left to right before the handler runs, so an argument
                // that throws stops the call even for a name the handler would have answered.
                parameters[i] = Evaluate(function.Expressions[i]);
            }

            FunctionArgs args = new FunctionArgs();
            args.Parameters = parameters;

            if (EvaluateFunction != null)
            {
                EvaluateFunction(function.Identifier, args);
            }
            // A null Result means no handler is attached or the handler declined, and control
            // falls through to the built-ins. A handler therefore cannot return null as a value.
            if (args.Result != null)
            {
                Result = args.Result;

            }
            else
            {
                switch (function.Identifier.ToLower())
                {
                    case "abs":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Abs(<Double>) takes exactly 1 parameter"));
                        Result = Math.Abs(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "acos":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Acos(<Double>) takes exactly 1 parameter"));
                        Result = Math.Acos(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "asin":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Asin(<Double>) takes exactly 1 parameter"));
                        Result = Math.Asin(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "atan":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Atan(<Double>) takes exactly 1 parameter"));
                        Result = Math.Atan(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "bitand":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Bitand(<Integer>, <Integer>) takes exactly 2 parameters"));
                        // Both operands become Int32 (decimals are rounded to the nearest value,
                        // halves to even) before the bitwise AND: Bitand(6, 3) gives 2.
                        Result = Convert.ToInt32(Evaluate(function.Expressions[0])) & Convert.ToInt32(Evaluate(function.Expressions[1]));
                        break;
                    case "ceil":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Ceil(<Double>) takes exactly 1 parameter"));
                        // Ceil returns a double: Ceil(2.1) gives 3 and Ceil(-2.1) gives -2.
                        Result = Math.Ceiling(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "cos":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Cos(<Double>) takes exactly 1 parameter"));
                        Result = Math.Cos(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "cosh":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Cosh(<Double>) takes exactly 1 parameter"));
                        Result = Math.Cosh(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "exp":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Exp(<Double>) takes exactly 1 parameter"));
                        Result = Math.Exp(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "floor":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Floor(<Double>) takes exactly 1 parameter"));
                        // Floor rounds toward negative infinity: Floor(-2.1) gives -3.
                        Result = Math.Floor(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    // Both branches are evaluated whatever the condition is, so an error in the
                    // branch not chosen still throws. The chosen value keeps its own type.
                    case "if":
                        if (function.Expressions.Length != 3)
                            throw new ArgumentException(Global.GetString("if(<Boolean>, <Numeric>, <Numeric>) takes exactly 3 parameters"));
                        bool condition = Convert.ToBoolean(Evaluate(function.Expressions[0]));
                        object value1 = Evaluate(function.Expressions[1]);
                        object value2 = Evaluate(function.Expressions[2]);
                        Result = condition ? value1 : value2;
                        break;
                    case "ln":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Ln(<Double>) takes exactly 1 parameter"));
                        // Natural logarithm: Ln(0) gives negative infinity and a negative argument
                        // gives NaN, with no exception.
                        Result = Math.Log(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "log":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Log(<Double>, <Double>) takes exactly 2 parameters"));
                        // The first argument is the base and the second is the value, the reverse
                        // of Math.Log's order: Log(2, 8) calls Math.Log(8, 2) and gives 3.
                        Result = Math.Log(Convert.ToDouble(Evaluate(function.Expressions[1])), Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "max":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Max(<Double>, <Double>) takes exactly 2 parameters"));
                        // Max and Min compare as decimal and return a decimal: Max(1, 2.5) gives
                        // 2.5.
                        Result = Math.Max(Convert.ToDecimal(Evaluate(function.Expressions[0])), Convert.ToDecimal(Evaluate(function.Expressions[1])));
                        break;
                    case "min":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Min(<Double>, <Double>) takes exactly 2 parameters"));
                        Result = Math.Min(Convert.ToDecimal(Evaluate(function.Expressions[0])), Convert.ToDecimal(Evaluate(function.Expressions[1])));
                        break;
                    case "mod":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Mod(<Numeric>, <Numeric>) takes exactly 2 parameters"));
                        // A zero divisor is rethrown as an ArgumentException whose message names
                        // Mod, so Mod(5, 0) reports a Mod error rather than a bare
                        // DivideByZeroException.
                        try
                        {
                            // Decimal remainder: Mod(7, 3) gives 1 and Mod(-7, 3) gives -1.
                            Result = Convert.ToDecimal(Evaluate(function.Expressions[0])) % Convert.ToDecimal(Evaluate(function.Expressions[1]));
                        }
                        catch (DivideByZeroException e)
                        {
                            throw new ArgumentException(Global.GetString("Mod(): {0}", e.Message));
                        }
                        break;
                    case "nanvl":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Nanvl(<AnyType>, <Numeric>) takes exactly 2 parameters"));
                        // The first argument is used when its string form passes
                        // BindVariableCheck.IsNumeric, otherwise the second. Either way the result
                        // is a double.
                        if (BindVariableCheck.IsNumeric(Evaluate(function.Expressions[0]).ToString()))
                            Result = Convert.ToDouble(Evaluate(function.Expressions[0]));
                        else
                            Result = Convert.ToDouble(Evaluate(function.Expressions[1]));
                        break;
                    case "pi":
                        if (function.Expressions.Length != 0)
                            throw new ArgumentException(Global.GetString("Pi() takes no parameters"));
                        Result = Math.PI;
                        break;
                    case "power":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Power(<Double>, <Double>) takes exactly 2 parameters"));
                        Result = Math.Pow(Convert.ToDouble(Evaluate(function.Expressions[0])), Convert.ToDouble(Evaluate(function.Expressions[1])));
                        break;
                    case "remainder":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("IEEERemainder(<Double>, <Double>) takes exactly 2 parameters"));
                        // IEEERemainder rounds the quotient to the nearest integer: Remainder(11,
                        // 3) divides to 3.67, rounds to 4 and gives 11 - 12 = -1, whereas Mod(11,
                        // 3) gives 2.
                        Result = Math.IEEERemainder(Convert.ToDouble(Evaluate(function.Expressions[0])), Convert.ToDouble(Evaluate(function.Expressions[1])));
                        break;
                    // Rounds the first argument, when its string form passes
                    // BindVariableCheck.IsDateTime, to the nearest unit named by the optional
                    // second argument. With one argument it rounds to the nearest day.
                    case "rounddate":
                        if (function.Expressions.Length < 1)
                            throw new ArgumentException(Global.GetString("RoundDate() takes at least 1 parameter"));
                        var par1ValueRoundDate = Convert.ToString(Evaluate(function.Expressions[0]));
                        if (BindVariableCheck.IsDateTime(par1ValueRoundDate))
                        {
                            DateTime baseDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            if (function.Expressions.Length == 1) // nearest day
                            {
                                // Adding 12 hours and then dropping the time rounds to the nearest
                                // day, with noon going up: 11:59 stays on the same day and 12:00
                                // moves to the next day.
                                baseDate = baseDate.Add(new TimeSpan(12, 0, 0));
                                Result = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day);
                            }
                            else
                            {
                                string format = Convert.ToString(Evaluate(function.Expressions[1]));
                                // The unit name is matched without regard to case. Names not
                                // listed fall to the default case and throw.
                                switch (format.ToLower())
                                {
                                    case "ddd":
                                    case "dd":
                                        // Uses the same half-day rounding as the one-argument
                                        // form.
                                        Result = (baseDate + TimeSpan.FromDays(0.5)).Date;
                                        break;
                                    case "day":
                                    case "dy":
                                    case "d":
                                        {
                                            // Rounds to the nearest Sunday by shifting 3.5 days
                                            // forward, taking the date and stepping back to a
                                            // Sunday. Wednesday 11:00 becomes Saturday 23:00 and
                                            // steps back to the previous Sunday. Wednesday 12:00
                                            // lands on Sunday 00:00 and stays on that following
                                            // Sunday.
                                            baseDate = baseDate + TimeSpan.FromDays(3.5);
                                            DateTime tmp = baseDate.Date;
                                            // DayOfWeek value 0 is Sunday, so this loop steps back
                                            // at most six days.
                                            while (tmp.DayOfWeek != 0)
                                                tmp = tmp - TimeSpan.FromDays(1);
                                            Result = tmp;
                                            break;
                                        }
                                    case "hh":
                                    case "hh12":
                                    case "hh24":
                                        // Truncating hour + 0.5 + the fraction of the hour rounds
                                        // to the nearest hour. 10:29:59 sums to about 10.9997 and
                                        // gives 10:00, while 10:30:00 sums to 11.0 and gives
                                        // 11:00. 23:30 gives 24 hours, which is the next day's
                                        // midnight. hh, hh12 and hh24 all behave alike.
                                        Result = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day) + TimeSpan.FromHours(Math.Truncate(baseDate.Hour + 0.5 + baseDate.Minute / 60.0 + baseDate.Second / 3600.0));
                                        break;
                                    case "mi":
                                        // Uses the same rule at minute level: 10:15:30 sums to 15
                                        // + 0.5 + 0.5 = 16.0 and gives 10:16.
                                        Result = new DateTime(baseDate.Year, baseDate.Month, baseDate.Day, baseDate.Hour, 0, 0) + TimeSpan.FromMinutes(Math.Truncate(baseDate.Minute + 0.5 + baseDate.Second / 60.0));
                                        break;
                                    case "cc":
                                        // Rounds to a century by integer division: year 1949 gives
                                        // 1999 / 100 * 100 = 1900, and year 1950 gives 2000.
                                        Result = new DateTime((baseDate.Year + 50) / 100 * 100, 1, 1);
                                        break;
                                    case "year":
                                    case "yyyy":
                                    case "yyy":
                                    case "yy":
                                    case "y":
                                        // Dates on or after the first day of month 7 round up to
                                        // the first day of the next year; earlier dates round down
                                        // to the first day of their own year.
                                        if (baseDate >= new DateTime(baseDate.Year, 7, 1))
                                            Result = new DateTime(baseDate.Year + 1, 1, 1);
                                        else
                                            Result = new DateTime(baseDate.Year, 1, 1);
                                        break;
                                    case "q":
                                        {
                                            int year = baseDate.Year;
                                            int month = baseDate.Month;
                                            // (month - 1) / 3 * 3 + 1 is the first month of the
                                            // quarter, and adding one more gives its middle month,
                                            // whose day 16 is the cut-off. For month 5 the quarter
                                            // starts at month 4 and the cut-off is day 16 of month
                                            // 5. Before it the result is day 1 of month 4; on or
                                            // after it the result is ((4 / 3) + 1) * 3 + 1 = month
                                            // 7.
                                            if (baseDate >= new DateTime(year, (month - 1) / 3 * 3 + 2, 16))
                                            {
                                                month = ((month - 1) / 3 + 1) * 3 + 1;
                                                // Rounding up in the last quarter gives month 13,
                                                // which carries into month 1 of the next year.
                                                if (month > 12)
                                                {
                                                    ++year;
                                                    month -= 12;
                                                }
                                            }
                                            else
                                                month = (month - 1) / 3 * 3 + 1;
                                            Result = new DateTime(year, month, 1);
                                            break;
                                        }
                                    case "month":
                                    case "mon":
                                    case "mm":
                                        {
                                            int year = baseDate.Year;
                                            int month = baseDate.Month;
                                            // From day 16 onward the date rounds up to the first
                                            // of the next month; earlier days round down to the
                                            // first of the same month. Month 12 carries into the
                                            // next year.
                                            if (baseDate >= new DateTime(baseDate.Year, month, 16))
                                            {
                                                month = month + 1;
                                                if (month > 12)
                                                {
                                                    ++year;
                                                    month -= 12;
                                                }
                                            }
                                            Result = new DateTime(year, month, 1);
                                            break;
                                        }
                                    case "ww":
                                    case "w":
                                        {
                                            DateTime tmp;
                                            int startDayOfWeek;
                                            if (format.Equals("ww", StringComparison.CurrentCultureIgnoreCase))
                                            {
                                                // ww counts weeks from the first day of the year,
                                                // and each week starts on that day's weekday. w does
                                                // the same counting from the first day of the month.
                                                startDayOfWeek = (int)new DateTime(baseDate.Year, 1, 1).DayOfWeek;
                                                // The ToOADate difference gives the elapsed days.
                                                // Adding 3.5 and truncating the division by 7 picks
                                                // the nearest multiple of seven days. Ten days after
                                                // the start gives 13.5 / 7 = 1.93, which truncates
                                                // to 1, so the result is start + 7 days. Eleven days
                                                // gives 14.5 / 7 = 2.07, so the result is start + 14
                                                // days.
                                                tmp = new DateTime(baseDate.Year, 1, 1) + TimeSpan.FromDays(Math.Truncate((baseDate.ToOADate() - new DateTime(baseDate.Year, 1, 1).ToOADate() + 3.5) / 7) * 7);
                                            }
                                            else
                                            {
                                                startDayOfWeek = (int)new DateTime(baseDate.Year, baseDate.Month, 1).DayOfWeek;
                                                tmp = new DateTime(baseDate.Year, baseDate.Month, 1) + TimeSpan.FromDays(Math.Truncate((baseDate.ToOADate() - new DateTime(baseDate.Year, baseDate.Month, 1).ToOADate() + 3.5) / 7) * 7);
                                            }
                                            while ((int)tmp.DayOfWeek != startDayOfWeek)
                                                tmp -= TimeSpan.FromDays(1);
                                            Result = tmp;
                                            break;
                                        }
                                    default:
                                        throw new ArgumentException(Global.GetString("Unsupported format specifier: '{0}'", format));
                                }
                            }
                        }
                        break;
                    case "round":
                        // Only the minimum count is checked here. The exact count is checked after
                        // the numeric test, so a non-numeric first argument is reported before any
                        // surplus arguments are.
                        if (function.Expressions.Length < 2)
                            throw new ArgumentException(Global.GetString("Round() takes exactly 2 parameters"));
                        var par1Value = Convert.ToString(Evaluate(function.Expressions[0]));
                        if (BindVariableCheck.IsNumeric(par1Value))
                        {
                            if (function.Expressions.Length != 2)
                                throw new ArgumentException(Global.GetString("Round(<Double>, <Integer>) takes exactly 2 parameters"));
                            // Math.Round without a MidpointRounding argument rounds halves to
                            // even: Round(2.5, 0) gives 2 and Round(3.5, 0) gives 4. The digits
                            // value, converted to Int16, must be between 0 and 15 or Math.Round
                            // throws.
                            Result = Math.Round(Convert.ToDouble(Evaluate(function.Expressions[0])), Convert.ToInt16(Evaluate(function.Expressions[1])));
                        }
                        else
                        {
                            throw new ArgumentException(Global.GetString("First parameter must be numeric or decimal."));
                        }
                        break;
                    case "sign":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Sign(<Double>) takes exactly 1 parameter"));
                        // Returns the int -1, 0 or 1. Math.Sign throws ArithmeticException for
                        // NaN.
                        Result = Math.Sign(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "sin":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Sin(<Double>) takes exactly 1 parameter"));
                        Result = Math.Sin(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "sinh":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Sinh(<Double>) takes exactly 1 parameter"));
                        Result = Math.Sinh(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "sqrt":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Sqrt(<Double>) takes exactly 1 parameter"));
                        // A negative argument gives NaN rather than an exception.
                        Result = Math.Sqrt(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "tan":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Tan(<Double>) takes exactly 1 parameter"));
                        Result = Math.Tan(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "tanh":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Tanh(<Double>) takes exactly 1 parameter"));
                        Result = Math.Tanh(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        break;
                    case "trunc":
                        if ((function.Expressions.Length < 1) || (function.Expressions.Length > 2))
                            throw new ArgumentException(Global.GetString("Trunc(<Double>[, <Integer>]) takes either 1 or 2 parameters"));
                        // One argument truncates toward zero: Trunc(-2.7) gives -2.
                        if (function.Expressions.Length == 1)
                            Result = Math.Truncate(Convert.ToDouble(Evaluate(function.Expressions[0])));
                        else if (function.Expressions.Length == 2)
                        {
                            // The value is scaled by 10 to the power n, truncated and scaled back.
                            // Trunc(3.14159, 2) goes 314.159, then 314, then 3.14. Trunc(1234.5,
                            // -1) goes 123.45, then 123, then 1230. The arithmetic is in double,
                            // so the result can carry binary rounding.
                            var decp = Convert.ToDouble(Math.Pow(10, Convert.ToInt32(Evaluate(function.Expressions[1]))));
                            Result = (Math.Truncate(Convert.ToDouble(Evaluate(function.Expressions[0])) * decp)) / decp;
                        }
                        break;
                    case "concat":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Concat(<String>, <String>) takes exactly 2 parameters"));
                        // Convert.ToString turns null into an empty string, so a null argument
                        // adds nothing. Numbers become current-culture text.
                        Result = Convert.ToString(Evaluate(function.Expressions[0])) + Convert.ToString(Evaluate(function.Expressions[1]));
                        break;
                    case "initcap":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Initcap(<String>) takes exactly 1 parameter"));
                        // The text is lower-cased first because ToTitleCase leaves words that are
                        // all capitals unchanged: "hELLO WORLD" becomes "Hello World".
                        Result = new CultureInfo("en").TextInfo.ToTitleCase(Convert.ToString(Evaluate(function.Expressions[0])).ToLower());
                        break;
                    case "instr":
                        {
                            // Returns the 1-based position of the second string inside the first,
                            // or 0 when it is absent, because IndexOf returns -1 and 1 is added.
                            if ((function.Expressions.Length < 2) || (function.Expressions.Length > 4))
                                throw new ArgumentException(Global.GetString("Instr(<String>, <String>[, <Numeric>[, <Numeric>]]) takes either 2, 3 or 4 parameters"));
                            string par1 = Convert.ToString(Evaluate(function.Expressions[0]));
                            string par2 = Convert.ToString(Evaluate(function.Expressions[1]));
                            if (function.Expressions.Length == 2)
                                Result = par1.IndexOf(par2) + 1;
                            else
                            {
                                // The third argument is a 1-based start. A positive start searches
                                // forward from that position. A negative start counts from the end
                                // and searches backward via LastIndexOf from par1.Length + pos. A
                                // start of 0 becomes pos -1 and so searches backward from the last
                                // character.
                                int pos = Convert.ToInt32(Evaluate(function.Expressions[2])) - 1;
                                bool forwards = pos >= 0;
                                switch (function.Expressions.Length)
                                {
                                    case 3:
                                        if (forwards)
                                            Result = par1.IndexOf(par2, pos) + 1;
                                        else
                                            Result = par1.LastIndexOf(par2, par1.Length + pos) + 1;
                                        break;
                                    case 4:
                                        // The fourth argument is the occurrence wanted. Each
                                        // forward hit increments the count, and the search resumes
                                        // one character past the hit until the count reaches that
                                        // number. Instr("abcabc", "bc", 1, 2) hits at index 1
                                        // (count 1) and then at index 4 (count 2), giving 5. Too
                                        // few hits give 0.
                                        int occurences = Convert.ToInt32(Evaluate(function.Expressions[3]));
                                        int occurencesCount = 0;
                                        if (forwards)
                                        {
                                            int startIndex = pos;
                                            while ((startIndex = par1.IndexOf(par2, startIndex)) != -1 && ++occurencesCount < occurences)
                                                startIndex++;
                                            if (occurencesCount == occurences)
                                                Result = startIndex + 1;
                                            else
                                                Result = 0;
                                        }
                                        else
                                        {
                                            // Searching backward resumes one character before each
                                            // hit and stops once the start of the string is
                                            // passed. Too few hits give 0.
                                            int startIndex = par1.Length + pos;
                                            while ((startIndex = par1.LastIndexOf(par2, startIndex)) != -1 && ++occurencesCount < occurences)
                                                if (--startIndex < 0) break;
                                            if (occurencesCount == occurences)
                                                Result = startIndex + 1;
                                            else
                                                Result = 0;
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case "length":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Length(<String>) takes exactly 1 parameter"));
                        Result = Convert.ToString(Evaluate(function.Expressions[0])).Length;
                        break;
                    case "lower":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Lower(<String>) takes exactly 1 parameter"));
                        Result = Convert.ToString(Evaluate(function.Expressions[0])).ToLower();
                        break;
                    case "lpad":
                        if ((function.Expressions.Length < 2) || (function.Expressions.Length > 3))
                            throw new ArgumentException(Global.GetString("Lpad(<String>, <Numeric>[, <String>]) takes either 2 or 3 parameters"));
                        {
                            string par1 = Convert.ToString(Evaluate(function.Expressions[0]));
                            int par2 = Convert.ToInt32(Evaluate(function.Expressions[1]));
                            // A target length no longer than the input truncates it from the
                            // right: Lpad("hello", 3) gives "hel". With two arguments the padding
                            // is spaces.
                            if (par2 <= par1.Length)
                                Result = par1.Substring(0, par2);
                            else if (function.Expressions.Length == 2)
                                Result = par1.PadLeft(Convert.ToInt32(Evaluate(function.Expressions[1])));
                            else if (function.Expressions.Length == 3)
                            {
                                string par3 = Convert.ToString(Evaluate(function.Expressions[2]));
                                // tmpIndex copies of the pad string always cover the gap, and the
                                // result is then cut to the exact gap. Lpad("ab", 7, "xy") has a
                                // gap of 5, takes 5 / 2 + 1 = 3 copies ("xyxyxy"), cuts them to
                                // "xyxyx" and prepends them, giving "xyxyxab". An empty pad string
                                // makes this division throw DivideByZeroException.
                                int tmpIndex = (par2 - par1.Length) / par3.Length + 1;
                                string par3Modified = new StringBuilder().Insert(0, par3, tmpIndex).ToString();
                                Result = (par3Modified.Substring(0, par2 - par1.Length)) + par1;
                            }
                        }
                        break;
                    case "ltrim":
                        if ((function.Expressions.Length < 1) || (function.Expressions.Length > 2))
                            throw new ArgumentException(Global.GetString("Ltrim(<String>[, <String>]) takes either 1 or 2 parameters"));
                        // TrimStart(null) strips whitespace. With a second argument, every leading
                        // character found in that set is removed in any order: Ltrim("xyxab",
                        // "yx") gives "ab".
                        Result = Convert.ToString(Evaluate(function.Expressions[0])).TrimStart(function.Expressions.Length == 2 ? Convert.ToString(Evaluate(function.Expressions[1])).ToCharArray() : null);
                        break;
                    case "replace":
                        if ((function.Expressions.Length < 2) || (function.Expressions.Length > 3))
                            throw new ArgumentException(Global.GetString("Replace(<String>, <String>[, <String>]) takes either 2 or 3 parameters"));
                        // With two arguments each match is replaced by an empty string, which
                        // removes it: Replace("a-b-c", "-") gives "abc".
                        Result = Convert.ToString(Evaluate(function.Expressions[0])).Replace(Convert.ToString(Evaluate(function.Expressions[1])),
                            function.Expressions.Length == 3 ? Convert.ToString(Evaluate(function.Expressions[2])) : string.Empty);
                        break;
                    case "rpad":
                        if ((function.Expressions.Length < 2) || (function.Expressions.Length > 3))
                            throw new ArgumentException(Global.GetString("Rpad(<String>, <Numeric>[, <String>]) takes either 2 or 3 parameters"));
                        {
                            string par1 = Convert.ToString(Evaluate(function.Expressions[0]));
                            int par2 = Convert.ToInt32(Evaluate(function.Expressions[1]));
                            if (par2 <= par1.Length)
                                Result = par1.Substring(0, par2);
                            else if (function.Expressions.Length == 2)
                                Result = par1.PadRight(Convert.ToInt32(Evaluate(function.Expressions[1])));
                            else if (function.Expressions.Length == 3)
                            {
                                string par3 = Convert.ToString(Evaluate(function.Expressions[2]));
                                int tmpIndex = (par2 - par1.Length) / par3.Length + 1;
                                string par3Modified = new StringBuilder().Insert(0, par3, tmpIndex).ToString();
                                // Mirrors Lpad on the right: Rpad("ab", 7, "xy") gives "abxyxyx".
                                Result = par1 + (par3Modified.Substring(0, par2 - par1.Length));
                            }
                        }
                        break;
                    case "rtrim":
                        if ((function.Expressions.Length < 1) || (function.Expressions.Length > 2))
                            throw new ArgumentException(Global.GetString("Rtrim(<String>[, <String>]) takes either 1 or 2 parameters"));
                        // Like Ltrim, but removes characters from the end: without a second
                        // argument it strips whitespace, and with one it strips any trailing
                        // character in that set.
                        Result = Convert.ToString(Evaluate(function.Expressions[0])).TrimEnd(function.Expressions.Length == 2 ? Convert.ToString(Evaluate(function.Expressions[1])).ToCharArray() : null);
                        break;
                    case "soundex":
                        /*
                        1. Retain the first letter of the name, and drop all other occurrences of a, e, i, o, u, y, h, w.
                        2. Replace consonants with digits as follows (after the first letter): b, f, p, v = 1 c, g, j, k, q, s, x, z = 2 d, t = 3 l = 4 m, n = 5 r = 6 
                        3. Two adjacent letters (in the original name) with the same number are coded as a single number, while two letters with the same number separated by 'h' or 'w' are coded as a single number.
                        4. Continue until you have one letter and three numbers. If you run out of letters, fill in with zeros until there are three numbers. If you have too many letters, drop the rest.
                        */
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Soundex(<String>) takes exactly 1 parameter"));
                        // Characters outside the six groups (vowels, h, w, y, digits, punctuation)
                        // map to an empty code. Appending an empty code adds nothing, and such
                        // characters do not update the previous code, so one code on both sides of
                        // a vowel is written once. "Robert" gives R, then b=1, r=6, t=3, producing
                        // R163.
                        string baseValue = Convert.ToString(Evaluate(function.Expressions[0]));
                        // Step 1
                        StringBuilder result = new StringBuilder();
                        // Empty input skips the loop, and the padding below turns it into "0000".
                        if (baseValue.Length > 0)
                        {
                            // Step 2
                            string previousNumberForCharacter = string.Empty;
                            string nextNumberForCharacter = string.Empty;
                            string nextCharacter = string.Empty;
                            // The first character is kept as it is, not coded; only the ToUpper at
                            // the end changes its case.
                            result.Append(baseValue.Substring(0, 1));
                            for (int i = 1; i < baseValue.Length; i++)
                            {
                                nextCharacter = baseValue.Substring(i, 1).ToLower();
                                nextNumberForCharacter = string.Empty;
                                if ("bfpv".IndexOf(nextCharacter) > -1) nextNumberForCharacter = "1";
                                else if ("cgjkqsxz".IndexOf(nextCharacter) > -1) nextNumberForCharacter = "2";
                                else if ("dt".IndexOf(nextCharacter) > -1) nextNumberForCharacter = "3";
                                else if (nextCharacter == "l") nextNumberForCharacter = "4";
                                else if ("mn".IndexOf(nextCharacter) > -1) nextNumberForCharacter = "5";
                                else if (nextCharacter == "r") nextNumberForCharacter = "6";
                                //Step 3
                                if (nextNumberForCharacter != previousNumberForCharacter) result.Append(nextNumberForCharacter);
                                //Step 4
                                if (result.Length == 4) break; // Only 4 characters - stop evaluating.
                                // Only non-empty codes become the previous code, which is why a
                                // vowel between two equal codes does not separate them.
                                if (!string.IsNullOrEmpty(nextNumberForCharacter)) previousNumberForCharacter = nextNumberForCharacter;
                            }
                        }
                        // Short codes are padded with zeros and the whole result is upper-cased:
                        // "Lee" gives "L", which becomes "L000", and "robert" gives "R163".
                        Result = result.ToString().PadRight(4, '0').ToUpper();
                        break;
                    case "substr":
                        if ((function.Expressions.Length < 2) || (function.Expressions.Length > 3))
                            throw new ArgumentException(Global.GetString("Substr(<String>, <Numeric>[, <Numeric>]) takes either 2 or 3 parameters"));
                        {
                            string par1 = Convert.ToString(Evaluate(function.Expressions[0]));
                            int par2 = Convert.ToInt32(Evaluate(function.Expressions[1]));
                            // The start is 1-based as in Instr, and 0 is treated as 1. A positive
                            // start is decremented to a 0-based index. A negative start counts
                            // from the end: Substr("hello", -3) gives index 5 - 3 = 2 and so
                            // "llo". Substr("hello", 2, 3) gives index 1 and so "ell". A start or
                            // length past the end makes Substring throw
                            // ArgumentOutOfRangeException.
                            if (par2 == 0) par2 = 1;
                            if (par2 > 0)
                                par2--;
                            else if (par2 < 0)
                                par2 = par1.Length + par2;
                            if (function.Expressions.Length == 2)
                                Result = par1.Substring(par2);
                            else if (function.Expressions.Length == 3)
                            {
                                int par3 = Convert.ToInt32(Evaluate(function.Expressions[2]));
                                if (par3 < 0)
                                    throw new ArgumentException(Global.GetString("Substr('{0}', {1}, {2}): Length is less than 0", par1, par2, par3));
                                Result = par1.Substring(par2, par3);
                            }
                        }
                        break;
                    case "upper":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Upper(<String>) takes exactly 1 parameter"));
                        Result = Convert.ToString(Evaluate(function.Expressions[0])).ToUpper();
                        break;
                    case "date":
                    case "datetime":
                        {
                            if (function.Expressions.Length != 1)
                                throw new ArgumentException(Global.GetString("{0}(<String>) takes exactly 1 parameter", function.Identifier));
                            // The argument is a format string mapped by
                            // BindVariableCheck.MapFormatSpecifiers. A mapped value starting with
                            // "ERROR:" carries a message, which is rethrown without that prefix.
                            // The result is the current time formatted as a string, not a
                            // DateTime, and date uses today's midnight.
                            string format1 = BindVariableCheck.MapFormatSpecifiers(Convert.ToString(Evaluate(function.Expressions[0])));
                            if (format1.StartsWith("ERROR:"))
                                throw new ArgumentException(Global.GetString("1st parameter: {0}", format1.Replace("ERROR:", string.Empty)));
                            var result1 = DateTime.Now;
                            if (function.Identifier.ToLower().Equals("date"))
                            {
                                result1 = result1.Date;
                            }
                            Result = result1.ToString(format1);
                        }
                        break;
                    /******************** Reporting functions ********************/
                    case "add_days":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Add_days(<DateTime>, <Numeric>) takes exactly 2 parameters"));
                        {
                            DateTime baseDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            // Fractional days are accepted: 1.5 adds 36 hours, and a negative
                            // amount subtracts.
                            Result = baseDate.AddDays(Convert.ToDouble(Evaluate(function.Expressions[1])));
                        }
                        break;
                    case "add_months":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Add_months(<DateTime>, <Integer>) takes exactly 2 parameters"));
                        {
                            DateTime baseDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            // AddMonths clamps the day to the length of the target month: day 31
                            // plus one month into a 30-day month gives day 30.
                            Result = baseDate.AddMonths(Convert.ToInt32(Evaluate(function.Expressions[1])));
                        }
                        break;
                    case "add_years":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Add_years(<DateTime>, <Integer>) takes exactly 2 parameters"));
                        {
                            DateTime baseDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            // AddYears clamps in the same way: a leap day plus one year lands on
                            // day 28 of February.
                            Result = baseDate.AddYears(Convert.ToInt32(Evaluate(function.Expressions[1])));
                        }
                        break;
                    case "current_date":
                        if (function.Expressions.Length != 0)
                            throw new ArgumentException(Global.GetString("Current_date() takes no parameters"));
                        {
                            DateTime currDate = DateTime.Now;
                            // Gives today at midnight, unlike Localtimestamp below, which keeps
                            // the time of day.
                            Result = currDate.Date;
                        }
                        break;
                    case "extract":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Extract(<String>, <DateTime>) takes exactly 2 parameters"));
                        // The field name is trimmed and compared without regard to case. It is
                        // validated before the date is evaluated, so a bad field name fails first.
                        // The result is an int.
                        string par1V = Convert.ToString(Evaluate(function.Expressions[0])).Trim();
                        string[] positions = "year,month,day,hour,minute,second".Split(',');
                        if (Array.IndexOf(positions, par1V.ToLower()) < 0)
                            throw new ArgumentException(Global.GetString("1st parameter: Unsupported datetime field: '{0}'", par1V));
                        DateTime date = Convert.ToDateTime(Evaluate(function.Expressions[1]));
                        switch (par1V.ToLower())
                        {
                            case "year":
                                Result = date.Year;
                                break;
                            case "month":
                                Result = date.Month;
                                break;
                            case "day":
                                Result = date.Day;
                                break;
                            case "hour":
                                Result = date.Hour;
                                break;
                            case "minute":
                                Result = date.Minute;
                                break;
                            case "second":
                                Result = date.Second;
                                break;
                        }
                        break;
                    case "last_day":
                        if (function.Expressions.Length != 1)
                            throw new ArgumentException(Global.GetString("Last_day(<DateTime>) takes exactly 1 parameter"));
                        {
                            DateTime baseDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            // DateTime.DaysInMonth accounts for leap years, so a date in February
                            // of a leap year gives day 29. The time of day is dropped.
                            Result = new DateTime(baseDate.Year, baseDate.Month, DateTime.DaysInMonth(baseDate.Year, baseDate.Month));
                        }
                        break;
                    case "localtimestamp":
                        if (function.Expressions.Length != 0)
                            throw new ArgumentException(Global.GetString("Localtimestamp() takes no parameters"));
                        Result = DateTime.Now;
                        break;
                    case "months_between":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Months_between(<DateTime>, <DateTime>) takes exactly 2 parameters"));
                        {
                            DateTime tm1 = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            DateTime tm2 = Convert.ToDateTime(Evaluate(function.Expressions[1]));
                            bool tm1LastDay = tm1.Day == DateTime.DaysInMonth(tm1.Year, tm1.Month);
                            bool tm2LastDay = tm2.Day == DateTime.DaysInMonth(tm2.Year, tm2.Month);
                            // When both dates fall on the same day of the month, or both on the
                            // last day of their months, the result is a whole number of months as
                            // an int. Day 15 of month 3 against day 15 of month 1 in the same year
                            // gives 2. The result is positive when the first date is later.
                            if ((tm1LastDay && tm2LastDay) || (tm1.Day == tm2.Day))
                                Result = (tm1.Year - tm2.Year) * 12 + tm1.Month - tm2.Month;
                            else
                            {
                                TimeSpan tsp = tm1 - tm2;
                                // Otherwise the result is the total days between the dates, time
                                // included, divided by 31 as a decimal: 31 days gives 1 and 45
                                // days gives about 1.4516.
                                Result = Convert.ToDecimal(tsp.TotalDays) / 31m; // Highest general value for month-days over range 1-n.
                            }
                        }
                        break;
                    case "next_day":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("Next_day(<DateTime>, <String>) takes exactly 2 parameters"));
                        {
                            DateTime begDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                            string par2V = Convert.ToString(Evaluate(function.Expressions[1])).Trim();
                            // Full day names and three-letter abbreviations are accepted, without
                            // regard to case and after trimming. The name is validated before it
                            // is mapped to a DayOfWeek.
                            string[] dweek = "sunday,sun,monday,mon,tuesday,tue,wednesday,wed,thursday,thu,friday,fri,saturday,sat".Split(',');
                            if (Array.IndexOf(dweek, par2V.ToLower()) < 0)
                                throw new ArgumentException(Global.GetString("2nd parameter: Unrecognized day of week: '{0}'", par2V));
                            DayOfWeek dayweek = DayOfWeek.Sunday;
                            switch (par2V.ToLower())
                            {
                                case "sunday":
                                case "sun":
                                    dayweek = DayOfWeek.Sunday;
                                    break;
                                case "monday":
                                case "mon":
                                    dayweek = DayOfWeek.Monday;
                                    break;
                                case "tuesday":
                                case "tue":
                                    dayweek = DayOfWeek.Tuesday;
                                    break;
                                case "wednesday":
                                case "wed":
                                    dayweek = DayOfWeek.Wednesday;
                                    break;
                                case "thursday":
                                case "thu":
                                    dayweek = DayOfWeek.Thursday;
                                    break;
                                case "friday":
                                case "fri":
                                    dayweek = DayOfWeek.Friday;
                                    break;
                                case "saturday":
                                case "sat":
                                    dayweek = DayOfWeek.Saturday;
                                    break;
                            }
                            // The search starts on the following day, so the result is always 1 to
                            // 7 days later. Asking for the weekday the date already has gives a
                            // week later. The time of day is kept.
                            begDate = begDate.AddDays(1);
                            while (begDate.DayOfWeek != dayweek)
                                begDate = begDate.AddDays(1);
                            Result = begDate;
                        }
                        break;
                    case "to_char":
                        if ((function.Expressions.Length < 1) || (function.Expressions.Length > 2))
                            throw new ArgumentException(Global.GetString("To_char() takes either 1 or 2 parameters"));
                        {
                            string format1 = string.Empty;
                            var par1Value1 = Convert.ToString(Evaluate(function.Expressions[0]));
                            // The numeric test comes first, so a string of digits is formatted as
                            // a number. A number's optional format string is passed straight to
                            // double.ToString: To_char(3.14159, "0.00") gives "3.14".
                            if (BindVariableCheck.IsNumeric(par1Value1))
                            {
                                if (function.Expressions.Length == 2)
                                    format1 = Convert.ToString(Evaluate(function.Expressions[1]));
                                double value = Convert.ToDouble(Evaluate(function.Expressions[0]));
                                Result = !string.IsNullOrEmpty(format1) ? value.ToString(format1) : value.ToString();
                            }
                            else
                            {
                                if (BindVariableCheck.IsDateTime(par1Value1))
                                {
                                    if (function.Expressions.Length == 2)
                                    {
                                        format1 = BindVariableCheck.MapFormatSpecifiers(Convert.ToString(Evaluate(function.Expressions[1])));
                                        if (format1.StartsWith("ERROR:"))
                                            throw new ArgumentException(Global.GetString("2nd parameter: {0}", format1.Replace("ERROR:", string.Empty)));
                                    }
                                    // With no format, the date uses DateTime.ToString's default
                                    // current-culture form. A format goes through
                                    // MapFormatSpecifiers as in Date().
                                    Result = string.IsNullOrEmpty(format1) ? Convert.ToDateTime(Evaluate(function.Expressions[0])).ToString() : Convert.ToDateTime(Evaluate(function.Expressions[0])).ToString(format1);                                    
                                }
                            }
                        }
                        break;
                    case "to_date":
                        if (function.Expressions.Length != 2)
                            throw new ArgumentException(Global.GetString("To_date(<String>, <String>) takes exactly 2 parameters"));
                        {
                            string par1Date = Convert.ToString(Evaluate(function.Expressions[0]));
                            // The input text must match the mapped format exactly under the
                            // current culture; otherwise ParseExact throws FormatException.
                            string format1 = BindVariableCheck.MapFormatSpecifiers(Convert.ToString(Evaluate(function.Expressions[1])));
                            if (format1.StartsWith("ERROR:"))
                                throw new ArgumentException(Global.GetString("2nd parameter: {0}", format1.Replace("ERROR:", string.Empty)));
                            Result = DateTime.ParseExact(par1Date, format1, CultureInfo.CurrentCulture);
                        }
                        break;                        
                        /******************** Reporting functions ********************/
                        
                    default:
                        // Unknown names reach this point only after the handler has left
                        // args.Result null.
                        throw new ArgumentException(Global.GetString("Function not supported: {0}", function.Identifier));
                }
            }
        }

        /// <summary>
        /// Names are looked up in Parameters first and only then passed to the EvaluateParameter
        /// handler.
        /// </summary>
        public override void Visit(Parameter parameter)
        {
            if (Parameters.Contains(parameter.Name))
            {
                // A parameter may hold another Expression. It is given this visitor's Parameters
                // and handlers, so names and functions inside it resolve the same way as in the
                // outer expression.
                if (Parameters[parameter.Name] is Expression)
                {
                    Expression par = (Expression)Parameters[parameter.Name];
                    par.Parameters = Parameters;
                    // Removing each handler before adding it keeps it attached only once, even
                    // when the parameter is evaluated many times. Without the removal, every
                    // evaluation would add another subscription, and the handler would run
                    // repeatedly on each call.
                    par.EvaluateFunction -= EvaluateFunction;
                    par.EvaluateFunction += EvaluateFunction;
                    par.EvaluateParameter -= EvaluateParameter;
                    par.EvaluateParameter += EvaluateParameter;
                    Result = ((Expression)Parameters[parameter.Name]).Evaluate(this);
                }
                else
                {
                    // Plain values are used as stored, with no conversion, so a string parameter
                    // "5" stays a string until an operator converts it.
                    Result = Parameters[parameter.Name];
                }
            }
            else
            {
                ParameterArgs args = new ParameterArgs();
                if (EvaluateParameter != null)
                {
                    EvaluateParameter(parameter.Name, args);
                }
                // The handler must set a non-null Result. A null result, or no handler at all,
                // throws ArgumentException, so the handler cannot supply a null value.
                if (args.Result == null)
                    throw new ArgumentException(Global.GetString("Parameter was not defined", parameter.Name));
                Result = args.Result;
            }
        }
    }
}
