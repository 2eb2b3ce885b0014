/*
 * Evaluates a parsed expression tree by double dispatch. Each Visit overload computes the value of
 * one kind of node and leaves it in the shared result field, and a parent reads that field right
 * after calling Accept on a child, before the next child overwrites it. Binary and unary operators
 * work on decimals and on comparisons, Value nodes parse literal text, and Parameter nodes read
 * the Parameters table or ask the EvaluateParameter event. Function nodes are first offered to the
 * EvaluateFunction event and otherwise run a large built-in switch, whose aggregate and
 * moving-window cases also update entries in the static AccumulatorDictionary, keyed by column and
 * break value, one row per evaluation. After any built-in function, NaN and infinite doubles in
 * result are replaced with finite values.
 */
#region Using directives

using System;
using ToadCommon.Utilities;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;
#endregion

namespace Evaluant.Calculator.Domain
{
  /// <summary>
  /// The only per-evaluation state is the single result slot, so every parent must copy result into
  /// a local before it visits its next child, or that child's value replaces it.
  /// </summary>
  public class EvaluationVisitor:LogicalExpressionVisitor
  {
    #region attributes protected

    /// <summary>
    /// Value of the node visited most recently. The Visit methods return nothing, so this field is
    /// how a child's value reaches its parent and how the whole tree's value reaches Result.
    /// </summary>
    protected object result;
    #endregion

    #region private attributes

    /// <summary>
    /// Number format used only when Value parses Float literals, so the text 2.75 reads the same
    /// whatever the thread's culture is.
    /// </summary>
    private NumberFormatInfo numberFormatInfo;
    /// <summary>
    /// Named values for Parameter nodes. An entry may be a plain value, used as it is, or an
    /// Expression, which is evaluated each time it is looked up. The Parameters property shares
    /// this table by reference.
    /// </summary>
    private Hashtable    parameters = new Hashtable();

    /// <summary>
    /// A new NumberFormatInfo is culture-independent, and the decimal separator is then pinned to
    /// '.', so Float literals never depend on the thread's culture.
    /// </summary>
    public EvaluationVisitor()
    {
      this.numberFormatInfo                      = new NumberFormatInfo();
      this.numberFormatInfo.NumberDecimalSeparator = ".";
    }
    #endregion

    #region public properties

    /// <summary>
    /// Value of the tree after Accept has been called on its root. It is whatever object the last
    /// Visit stored, which is null for operations that give null, such as division by zero.
    /// </summary>
    public object Result
    {
      get
      {
        return result;
      }
    }
    #endregion

    #region private methods
    /// <summary>
    /// Visits one sub-expression and returns its value. Function calls this for each argument.
    /// Because it reads the shared result field, the caller must use or store the returned value
    /// before the next call.
    /// </summary>
    private object Evaluate(LogicalExpression expression)
    {
      expression.Accept(this);
      return result;
    }
    #endregion

    #region protected methods

    #region EvaluationVisitor
    /// <summary>
    /// The base node type has no operation of its own, so reaching this overload means a node kind
    /// has no specific Visit. It always throws.
    /// </summary>
    public override void Visit(LogicalExpression expression)
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion

    #region BinaryExpresssion
    /// <summary>
    /// Evaluates the left operand, then the right, and combines them according to the operator type
    /// into result.
    /// </summary>
    public override void Visit(BinaryExpresssion expression)
    {

      // en-US number rules for converting operands. Text such as 1,234.5 converts to the decimal
      // 1234.5, with '.' as the decimal point and ',' as the group separator, whatever the current
      // culture is.
      var decimalAsNFormat = new CultureInfo("en-US").NumberFormat;

      // Aggregates such as Sum only work as the whole expression of a column. Sum(x) + 1 is
      // rejected here, before that operand is evaluated, so the aggregate never updates an
      // accumulator for this row.
      if (isAggregateFunc(expression.LeftExpression))
      {
        throw new System.ArgumentException("Aggregate (ex. Avg, Percentile, StdDev) Functions can not be used in an operation. Try placing them into their own column, then using that as a parameter");
      }
      expression.LeftExpression.Accept(this);
      // Copied now because visiting the right operand overwrites result.
      object left = result;

      // The same rule for the right side. For 1 + Sum(x) the left side has already been evaluated
      // when this check throws.
      if (isAggregateFunc(expression.RightExpression))
      {
        throw new System.ArgumentException("Aggregate (ex. Avg, Percentile, StdDev) Functions can not be used in an operation. Try placing them into their own column, then using that as a parameter");
      }
      expression.RightExpression.Accept(this);
      object right = result;

      // A NaN double, or text that is exactly NaN, on either side makes the whole operation null.
      // This also keeps NaN away from the decimal conversions below, because decimal has no NaN
      // value.
      if (Convert.ToString(left) == "NaN" || Convert.ToString(right) == "NaN")
      {
        result = null;
        return;
      }

      switch (expression.Type)
      {
        // Convert.ToBoolean accepts bools, numbers (non-zero is true) and the texts true and
        // false. Null converts to false, so null And true is false. Both sides are already
        // evaluated, so there is no short-circuit here.
        case BinaryExpressionType.And:
          result = Convert.ToBoolean(left) && Convert.ToBoolean(right);
          break;
        case BinaryExpressionType.Or:
          result = Convert.ToBoolean(left) || Convert.ToBoolean(right);
          break;
        // Both operands become decimal, so integer literals divide exactly: 7 / 2 gives 3.5, not
        // 3. A zero divisor, including a null one that converts to 0, gives null instead of
        // throwing.
        case BinaryExpressionType.Div:
          if (Convert.ToDecimal(right, decimalAsNFormat) != decimal.Zero)
          {
            result = Convert.ToDecimal(left, decimalAsNFormat) / Convert.ToDecimal(right, decimalAsNFormat);
          }
          else
          {
            result = null;
          }
          break;
        case BinaryExpressionType.Equal:
          // The right operand is converted to the left operand's type, so the left side decides
          // how the two compare. 10 > "9" converts "9" to 9 and is true. "10" > 9 converts 9 to
          // "9" and compares text, where "10" sorts before "9". A right value that cannot convert,
          // such as "abc" against a number, throws. A null left is compared unconverted and sorts
          // below any value.
          result = Comparer.Default.Compare(left, left == null ? right : Convert.ChangeType(right, left.GetType())) == 0;
          break;
        // Uses the same conversion of the right side as Equal. Comparer.Default orders strings by
        // the current culture, so text comparisons follow that culture's sort rules.
        case BinaryExpressionType.Greater:
          result = Comparer.Default.Compare(left, left == null ? right : Convert.ChangeType(right, left.GetType())) > 0;
          break;
        case BinaryExpressionType.GreaterOrEqual:
          result = Comparer.Default.Compare(left, left == null ? right : Convert.ChangeType(right, left.GetType())) >= 0;
          break;
        case BinaryExpressionType.Lesser:
          result = Comparer.Default.Compare(left, left == null ? right : Convert.ChangeType(right, left.GetType())) < 0;
          break;
        case BinaryExpressionType.LesserOrEqual:
          result = Comparer.Default.Compare(left, left == null ? right : Convert.ChangeType(right, left.GetType())) <= 0;
          break;
        // Decimal subtraction. A null operand converts to 0, so 5 - null gives 5, a bool converts
        // to 1 or 0, and text that is not a number throws FormatException.
        case BinaryExpressionType.Minus:
          result = Convert.ToDecimal(left, decimalAsNFormat) - Convert.ToDecimal(right, decimalAsNFormat);
          break;
        // The decimal remainder takes the sign of the dividend: -7 % 3 is -1 and 7.5 % 2 is 1.5. A
        // zero divisor gives null, as in Div.
        case BinaryExpressionType.Modulo:
          if (Convert.ToDecimal(right, decimalAsNFormat) != decimal.Zero)
          {
            result = Convert.ToDecimal(left, decimalAsNFormat) % Convert.ToDecimal(right, decimalAsNFormat);
          }
          else
          {
            result = null;
          }
          break;
        // Not-equal follows the same rule: it is true whenever Compare does not return 0 after the
        // right side is converted to the left side's type.
        case BinaryExpressionType.NotEqual:
          result = Comparer.Default.Compare(left, left == null ? right : Convert.ChangeType(right, left.GetType())) != 0;
          break;
        // Always numeric. Two texts are converted to decimals and added, so '2' + '3' gives 5,
        // never '23'; Concat is the function that joins text. Text that is not a number throws
        // FormatException.
        case BinaryExpressionType.Plus:
          result = Convert.ToDecimal(left, decimalAsNFormat) + Convert.ToDecimal(right, decimalAsNFormat);
          break;
        // Decimal product. An overflowing decimal throws OverflowException rather than giving
        // infinity.
        case BinaryExpressionType.Times:
          result = Convert.ToDecimal(left, decimalAsNFormat) * Convert.ToDecimal(right, decimalAsNFormat);
          break;
        // The only binary operator done in double: 2 ^ 10 gives 1024 as a double. A fractional
        // power of a negative base gives NaN, which is stored unchanged here, because only
        // Function results get the NaN clean-up.
        case BinaryExpressionType.Pow:
          result = System.Math.Pow(Convert.ToDouble(left, decimalAsNFormat), Convert.ToDouble(right, decimalAsNFormat));
          break;
      }
    }
    #endregion

    #region UnaryExpression
    /// <summary>
    /// Evaluates its single operand, then applies Not or Negate to the value left in result.
    /// </summary>
    public override void Visit(UnaryExpression expression)
    {
      // The same rule as for binary operands: -Sum(x) or !Count(x) is rejected before the operand
      // is evaluated.
      if (isAggregateFunc(expression.Expression))
      {
        throw new System.ArgumentException("Aggregate (ex. Avg, Percentile, StdDev) Functions can not be used in an operation. Try placing them into their own column, then using that as a parameter");
      }
      expression.Expression.Accept(this);
      var decimalAsNFormat = new CultureInfo("en-US").NumberFormat;



      switch (expression.Type)
      {
        // Not goes through Convert.ToBoolean, so !0 is true, !null is true, and any text other
        // than true or false throws FormatException.
        case UnaryExpressionType.Not:
          result = !Convert.ToBoolean(result);
          break;
        // Negate converts to decimal first, so negating a double from Pow gives a decimal, and
        // negating null gives 0.
        case UnaryExpressionType.Negate:
          result = -Convert.ToDecimal(result, decimalAsNFormat);
          break;
      }
    }
    #endregion

    #region Value
    /// <summary>
    /// Turns literal text into a typed value by its recorded type: Boolean to bool, Float to
    /// decimal, Integer to long, String unchanged, and DateTime parsed from the text between its
    /// first and last characters.
    /// </summary>
    public override void Visit(Value expression)
    {
      switch (expression.Type)
      {
        case ValueType.Boolean:
          // bool.Parse ignores case and surrounding spaces, so True and false both parse. Any
          // other text throws FormatException.
          result = bool.Parse(expression.Text);
          break;
        case ValueType.DateTime:
          // The literal keeps one delimiter at each end, so one character is cut from each side
          // before parsing. Parsing uses the current culture.
          result = DateTime.Parse(expression.Text.Substring(1, expression.Text.Length - 2));
          break;
        case ValueType.Float:
          // Float literals become decimal with the visitor's '.' format, so 0.1 is exactly one
          // tenth, with no binary rounding.
          result = decimal.Parse(expression.Text, numberFormatInfo);
          break;
        case ValueType.Integer:
          // Integer literals become long, parsed with the current culture. Text beyond the range
          // of long throws OverflowException.
          result = long.Parse(expression.Text);
          break;
        case ValueType.String:
          result = expression.Text;
          break;
      }
    }
    #endregion

    // Used for validation
    private Boolean isAggregateFunc(LogicalExpression exp)
    {
      // Looks only at the node itself, not at its children. It is true when the node is a function
      // call whose name is one of the accumulator-backed aggregates listed below, and false for
      // every other node. Names match case-sensitively, as C# string switches do.
      if (exp is Evaluant.Calculator.Domain.Function)
      {
        switch (((Evaluant.Calculator.Domain.Function)exp).Identifier)
        {
          case "Count":
          case "CountDistinct":
          case "CountNonNull":
          case "CountNull":
          case "Cume":
          case "Sum":
          case "Avg":
          case "AvgNonNull":
          case "ColMax":
          case "ColMin":
          case "Median":
          case "Mode":
          case "Percentile":
          case "Rank":
          case "RankAsc":
          case "GeometericMean":
          case "StdDev":
          case "StdDevp":
          case "Var":
          case "Varp":
            return true;
          default:
            return false;
        }
      }
      return false;
    }

    #region Function
    /// <summary>
    /// Evaluates a function call. Outside if, every argument is evaluated first and offered with
    /// the name to the EvaluateFunction event, and a handler that sets a non-null Result decides
    /// the value. Otherwise the built-in switch below evaluates the arguments again itself,
    /// computes result, and ends with the NaN and infinity clean-up. A handler's value returns
    /// before that clean-up, so it is never adjusted.
    /// </summary>
    public override void Visit(Evaluant.Calculator.Domain.Function function)
    {      
      // A flag reused by several cases: whether the value parsed for aggregates, the condition for
      // if, the match for IN, and which path succeeded for Between.
      bool bIsGood = false;
      // en-US number rules for every argument conversion below: '.' for the decimal point and ','
      // for thousands.
      var decimalAsNFormat = new CultureInfo("en-US").NumberFormat;

      // if is left out so that its arguments are not all evaluated up front; the if case below
      // evaluates the condition and only the chosen branch.
      if (function.Identifier != "if")
      {
        object[] args = new object[function.Expressions.Length];
        for (int i = 0; i < args.Length; i++)
          args[i] = Evaluate(function.Expressions[i]);

        FunctionArgs fArgs = new FunctionArgs();
        fArgs.Parameters = args;

        // Handlers see the evaluated arguments. They can override any built-in name, or add names
        // that the switch below would reject as not found.
        OnEvaluateFunction(function.Identifier, fArgs);

        // A null Result means no handler answered, so a handler cannot make a function return
        // null. Falling through reaches the built-in implementation.
        if (fArgs.Result != null)
        {
          result = fArgs.Result;
          return;
        }
      }

      // Scratch values shared by the cases below; each case sets the ones it reads before using
      // them. CountNonNull and CountNull return decimalArg without setting it, so they rely on its
      // starting value of 0.
      double decimalArg = 0;
      double decimalArg2 = 0;
      int intArg = 0;
      string strArg = String.Empty;
      string strBreakValue = String.Empty;
      bool valueIsFloat = false;
      double percVal = 0;

      // No function call may take an aggregate as an argument, and that includes if: Abs(Sum(x))
      // and if(c, Avg(x), 0) both throw here, after the event has already had its chance at the
      // call.
      foreach (LogicalExpression le in function.Expressions) // Used for validation
      {
        if (isAggregateFunc(le))
        {
          throw new System.ArgumentException("Aggregate (ex. Avg, Percentile, StdDev) Functions can not be used as a parameter. Try placing them into their own column, then using that as a parameter");
        }
      }

      // Dispatch is by exact, case-sensitive name. Nvl and NVL are therefore different functions:
      // Nvl returns a value, while NVL returns a null test.
      switch (function.Identifier)
      {
        // Date functions convert with Convert.ToDateTime and give null when that throws, as for
        // text that is not a date. A null argument does not throw; it converts to
        // DateTime.MinValue. A wrong argument count always throws.
        case "AddMonths":
          DateTime addMonthsParam = new DateTime();
          if (function.Expressions.Length != 2) throw new ArgumentException("AddMonths() takes exactly 2 arguments");
          try
          {
            addMonthsParam = Convert.ToDateTime(Evaluate(function.Expressions[0]));
          }
          catch
          {
            result = null;
            break;
          }

          // DateTime.AddMonths clamps to the last day of the target month, so a day 31 moved into
          // a 30-day month becomes day 30. The month count is converted outside the try, so a
          // non-numeric count throws.
          result = addMonthsParam.AddMonths(Convert.ToInt32(Evaluate(function.Expressions[1])));
          break;
        case "DayOfWeek":
          DateTime weekdays = new DateTime();
          if (function.Expressions.Length != 1) throw new ArgumentException("DayOfWeek() takes exactly 1 argument");
          try
          {
            weekdays = Convert.ToDateTime(Evaluate(function.Expressions[0]));
          }
          catch
          {
            result = null;
            break;
          }

          // The format dddd gives the full weekday name in the current culture, so the result is
          // text such as Monday, not a number.
          result = weekdays.ToString("dddd");
          break;
        case "DayOfYear":
          DateTime dayOfYear = new DateTime();
          if (function.Expressions.Length != 1) throw new ArgumentException("dayOfYear() takes exactly 1 argument");
          try
          {
            dayOfYear = Convert.ToDateTime(Evaluate(function.Expressions[0]));
          }
          catch
          {
            result = null;
            break;
          }

          // The 1-based day within the year, from 1 to 366, returned as an int.
          int day = dayOfYear.DayOfYear;
          result = day;
          break;
        case "LastDay":
          DateTime lastDay = new DateTime();
          if (function.Expressions.Length != 1) throw new ArgumentException("LastDay() takes exactly 1 argument");
          try
          {
            lastDay = Convert.ToDateTime(Evaluate(function.Expressions[0]));
          }
          catch
          {
            result = null;
            break;
          }

          // Rebuilds the date on the month's last day; the time of day is dropped, leaving
          // midnight.
          DateTime lastDayOfMonth = new DateTime(lastDay.Year, lastDay.Month,
                                                  DateTime.DaysInMonth(lastDay.Year, lastDay.Month));
          result = lastDayOfMonth;
          break;
        case "MonthsBetween":
          DateTime earlier = new DateTime();
          DateTime later = new DateTime();
          // Both dates are converted inside one try, so if either fails the result is null.
          if (function.Expressions.Length != 2) throw new ArgumentException("MonthsBetween() takes exactly 2 argument");
          try
          {
            earlier = Convert.ToDateTime(Evaluate(function.Expressions[0]));
            later = Convert.ToDateTime(Evaluate(function.Expressions[1]));
          }
          catch
          {
            result = null;
            break;
          }

          // The earlier date is passed twice, as the first and the third argument. The count comes
          // from DateTimeExtensions.MonthsBetween and is stored as a double.
          double months = DateTimeExtensions.MonthsBetween(earlier, later, earlier);

          result = months;
          break;
        case "NextDay":
          // Starts from today, but every path below either replaces it or sets null. One argument
          // gives the next calendar day; two arguments ask DateTimeExtensions.NextDay for the
          // given weekday name.
          DateTime dtForNextDay = DateTime.Today;
          switch (function.Expressions.Length)
          {
            // Here an empty or null first argument gives null, unlike the other date functions,
            // because the text is checked before it is converted.
            case 1:
              strArg = Convert.ToString(Evaluate(function.Expressions[0]));
              if (!string.IsNullOrEmpty(strArg))
              {
                try
                {
                  dtForNextDay = Convert.ToDateTime(strArg);
                }
                catch
                {
                  result = null;
                  // This break leaves only the inner switch on argument count. The outer break
                  // after it then ends the case with result still null.
                  break;
                }

                // One day is added, and the time of day is kept.
                dtForNextDay = dtForNextDay.AddDays(1);
              }
              else
              {
                result = null;
                break;
              }
              result = dtForNextDay;
              break;
            case 2:
              strArg = Convert.ToString(Evaluate(function.Expressions[0]));
              // The weekday name is passed on as text; matching it to a day is left to
              // DateTimeExtensions.NextDay.
              string day_of_week = Convert.ToString(Evaluate(function.Expressions[1]));
              if (!string.IsNullOrEmpty(strArg))
              {
                try
                {
                  dtForNextDay = Convert.ToDateTime(strArg);
                }
                catch
                {
                  result = null;
                  break;
                }

                dtForNextDay = DateTimeExtensions.NextDay(dtForNextDay, day_of_week);
              }
              else
              {
                result = null;
                break;
              }
              result = dtForNextDay;
              break;
            default:
              throw new ArgumentException("NextDay() takes 1 or 2 arguments");
          }

          break;
        // Local date and time at the moment of evaluation, so two rows of the same column can
        // differ.
        case "Now":
          result = DateTime.Now;
          break;

        // Formats a number or a date, using the second argument as a .NET format string. The value
        // is tried as a number first, with the current culture, so ToChar(3.14159, '0.00') gives
        // 3.14. Text that is not a number is then tried as a date. Empty input gives null.
        case "ToChar":
          if (function.Expressions.Length != 2) throw new ArgumentException("ToChar() takes exactly 2 arguments");
          double asNum = double.MinValue;
          bool istNum = false;
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            istNum = double.TryParse(strArg, out asNum);
          }
          else
          {
            result = null;
            break;
          }

          if (istNum)
          {
            result = (asNum).ToString(Convert.ToString(Evaluate(function.Expressions[1])));

            // Some formats print nothing for zero, such as #, so ToChar(0, '#') would be empty;
            // that case is turned into 0.
            if (string.IsNullOrEmpty((string)result) && asNum == 0) { result = "0"; }

            // A NaN value whose formatted text is NaN becomes null.
            if ((string)result == "NaN") { result = null; }

            break;
          }

          // Reached only when the text did not parse as a number. A text that is not a date either
          // also gives null.
          DateTime dtToChar;
          try
          {
            dtToChar = Convert.ToDateTime(strArg);
          }
          catch
          {
            result = null;
            break;
          }

          result = dtToChar.ToString(Convert.ToString(Evaluate(function.Expressions[1])));
          break;
        // Returns the converted DateTime itself, so a date-looking text becomes a real date value
        // for later comparisons and date functions.
        case "ToDate":
          {
            if (function.Expressions.Length != 1) throw new ArgumentException("ToDate() takes exactly 1 argument");
            DateTime dtToDate = new DateTime();
            try
            {
              dtToDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
            }
            catch
            {
              result = null;
              break;
            }
            result = dtToDate;
            break;
          }
        // Empty input passes through as empty text rather than null. Otherwise the date goes to
        // DateTimeExtensions.ToMonth and its text is returned.
        case "ToMonth":
          if (function.Expressions.Length != 1) throw new ArgumentException("ToMonth() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            DateTime dtToMonth = new DateTime();
            try
            {
              dtToMonth = Convert.ToDateTime(strArg);
            }
            catch
            {
              result = null;
              break;
            }
            strArg = DateTimeExtensions.ToMonth(dtToMonth);
          }
          result = strArg;
          break;
        // The same pattern as ToMonth, using DateTimeExtensions.ToQtr; empty input stays empty
        // text.
        case "ToQtr":
          if (function.Expressions.Length != 1) throw new ArgumentException("ToQtr() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
          DateTime dtToQtr = new DateTime();
            try
            {
              dtToQtr = Convert.ToDateTime(strArg);
            }
            catch
            {
              result = null;
              break;
            }
            strArg = DateTimeExtensions.ToQtr(dtToQtr);
          }
          result = strArg;
          break;
        // The same pattern again, using DateTimeExtensions.ToYear.
        case "ToYear":
          if (function.Expressions.Length != 1) throw new ArgumentException("ToYear() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            DateTime dtToYear = new DateTime();
            try
            {
              dtToYear = Convert.ToDateTime(strArg);
            }
            catch
            {
              result = null;
              break;
            }
            strArg = DateTimeExtensions.ToYear(dtToYear);
          }
          result = strArg;
          break;



        // The one-argument math functions share a pattern: convert to double with en-US rules,
        // give null for NaN, otherwise apply the System.Math function. A null argument converts to
        // 0, so Abs(null) is 0, and text that is not a number throws FormatException.
        case "Abs":
          if (function.Expressions.Length != 1) throw new ArgumentException("Abs() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Abs(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Outside -1 to 1, Math.Acos returns NaN, which the clean-up at the end of this method
        // turns into 0. The NaN test here looks only at the input.
        case "Acos":
          if (function.Expressions.Length != 1) throw new ArgumentException("Acos() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Acos(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The same input range as Acos applies; Asin(2) ends up as 0 through the final NaN
        // clean-up.
        case "Asin":
          if (function.Expressions.Length != 1) throw new ArgumentException("Asin() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Asin(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The result is in radians, between about -1.5708 and 1.5708; Atan(1) is about 0.7854.
        case "Atan":
          if (function.Expressions.Length != 1) throw new ArgumentException("Atan() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Atan(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Rounds toward positive infinity: Ceiling(-1.5) is -1 and Ceiling(1.2) is 2, returned as
        // a double.
        case "Ceiling":
          if (function.Expressions.Length != 1) throw new ArgumentException("Ceiling() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Ceiling(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The argument is in radians, so Cos(0) is 1 and Cos(3.14159) is close to -1.
        case "Cos":
          if (function.Expressions.Length != 1) throw new ArgumentException("Cos() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Cos(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Large inputs overflow to positive infinity: Cosh(1000) is infinite and is replaced by
        // the positive finite constant at the end of this method.
        case "Cosh":
          if (function.Expressions.Length != 1) throw new ArgumentException("Cosh() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Cosh(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Exp(1) is e. Inputs above about 709 overflow to infinity and are capped by the final
        // clean-up.
        case "Exp":
          if (function.Expressions.Length != 1) throw new ArgumentException("Exp() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Exp(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Rounds toward negative infinity: Floor(-1.5) is -2 and Floor(1.8) is 1.
        case "Floor":
          if (function.Expressions.Length != 1) throw new ArgumentException("Floor() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Floor(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The NaN test uses the double, but the hex text comes from the argument converted again
        // to int: 255 gives FF, in upper case and with no prefix, and -1 gives FFFFFFFF. Values
        // outside the int range throw OverflowException.
        case "Hex":
          if (function.Expressions.Length != 1) throw new ArgumentException("Hex() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = String.Format("{0:X}", (Convert.ToInt32(Evaluate(function.Expressions[0]))));
          }
          else
          {
            result = null;
          }
          break;
        // Unlike %, the quotient is rounded to the nearest whole number, so IEEERemainder(10, 3)
        // is 1 but IEEERemainder(11, 3) is -1. A zero divisor gives NaN, which ends up as 0.
        case "IEEERemainder":
          if (function.Expressions.Length != 2) throw new ArgumentException("IEEERemainder() takes exactly 2 arguments");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          decimalArg2 = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = Math.IEEERemainder(decimalArg, decimalArg2);
          }
          else
          {
            result = null;
          }
          break;
        // The first argument is the value and the second is the base: Log(8, 2) is 3. A zero value
        // gives negative infinity and a negative one gives NaN; the clean-up at the end turns
        // these into the large negative constant or 0.
        case "Log":
          if (function.Expressions.Length != 2) throw new ArgumentException("Log() takes exactly 2 arguments");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          decimalArg2 = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = Math.Log(decimalArg, decimalArg2);
          }
          else
          {
            result = null;
          }
          break;
        // Log10(1000) is 3. Log10(0) is negative infinity and is replaced by the large negative
        // constant.
        case "Log10":
          if (function.Expressions.Length != 1) throw new ArgumentException("Log10() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Log10(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // A NaN on one side is ignored and the other value is returned, so Max(NaN, 4) is 4; only
        // two NaNs give null. A null argument is not NaN: it converts to 0, so Max(null, -3) is 0.
        case "Max":
          if (function.Expressions.Length != 2) throw new ArgumentException("Max() takes exactly 2 arguments");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          decimalArg2 = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = Math.Max(decimalArg, decimalArg2);
          }
          else if (!Double.IsNaN(decimalArg) && Double.IsNaN(decimalArg2))
          {
            result = decimalArg;
          }
          else if (Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = decimalArg2;
          }
          else
          {
            result = null;
          }
          break;
        // Mirror of Max: Min(2, NaN) is 2, two NaNs give null, and a null argument takes part as
        // 0.
        case "Min":
          if (function.Expressions.Length != 2) throw new ArgumentException("Min() takes exactly 2 arguments");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          decimalArg2 = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = Math.Min(decimalArg, decimalArg2);
          }
          else if (!Double.IsNaN(decimalArg) && Double.IsNaN(decimalArg2))
          {
            result = decimalArg;
          }
          else if (Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = decimalArg2;
          }
          else
          {
            result = null;
          }
          break;
        // A double remainder with the sign of the dividend: Mod(-7, 3) is -1 and Mod(7.5, 2) is
        // 1.5. A zero divisor or a NaN gives null.
        case "Mod":
          if (function.Expressions.Length != 2) throw new ArgumentException("Mod() takes exactly 2 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          decimalArg2 = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2) && decimalArg2 != 0)
          {
            result = decimalArg % decimalArg2;
          }
          else
          {
            result = null;
          }
          break;
        // Chooses by the first argument's text: empty text (which includes null) or exactly NaN
        // picks the second argument, anything else picks the first. The chosen argument is
        // evaluated again, so its typed value is returned rather than its text.
        case "Nvl":
          if (function.Expressions.Length != 2) throw new ArgumentException("Nvl() takes exactly 2 arguments");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (string.IsNullOrEmpty(strArg) || (StringComparer.Ordinal.Compare(strArg, "NaN") == 0))
          {
            result = Evaluate(function.Expressions[1]);
          }
          else
          {
            result = Evaluate(function.Expressions[0]);
          }
          break;
        // A double power like the ^ operator: Power(2, 0.5) is about 1.4142. A NaN result such as
        // Power(-8, 0.5) is cleaned to 0 at the end.
        case "Power":
          if (function.Expressions.Length != 2) throw new ArgumentException("Pow() takes exactly 2 arguments");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          decimalArg2 = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg) && !Double.IsNaN(decimalArg2))
          {
            result = Math.Pow(decimalArg, decimalArg2);
          }
          else
          {
            result = null;
          }
          break;
        // Digits come from the second argument and must lie between -15 and 15. Non-negative
        // digits use Math.Round, which rounds a midpoint to its even neighbour: Round(2.5, 0) is 2
        // and Round(3.5, 0) is 4.
        case "Round":
          if (function.Expressions.Length != 2) throw new ArgumentException("Round() takes exactly 2 arguments");
          // The digit count is read before the value and through Int16, so a count beyond the
          // short range throws OverflowException before the range check is reached.
          intArg = Convert.ToInt16(Evaluate(function.Expressions[1]), decimalAsNFormat);
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (intArg > -16 && intArg < 16)
          {
            if (!Double.IsNaN(decimalArg))
            {
              // Negative digits round to tens, hundreds and so on: Round(1234.5, -2) scales to
              // 12.345, rounds to 12 and scales back to 1200.
              if (intArg < 0)
              {
                var RoundRes = Math.Pow(10, intArg) * decimalArg;
                RoundRes = Math.Round(RoundRes, 0);
                result = Math.Pow(10, Math.Abs(intArg)) * RoundRes;
              }
              else
              {
                result = Math.Round(decimalArg, intArg);
              }
            }
            else
            {
              result = null;
            }
          }
          else
          {
            throw new ArgumentException("Digits value must be between -15 and 15, inclusive.");
          }
          break;
        // Returns an int, -1, 0 or 1, not a double, so the final clean-up never applies to it.
        case "Sign":
          if (function.Expressions.Length != 1) throw new ArgumentException("Sign() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Sign(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The argument is in radians; Sin(1.5708) is close to 1.
        case "Sin":
          if (function.Expressions.Length != 1) throw new ArgumentException("Sin() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Sin(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Like Cosh, large inputs overflow; positive overflow is capped by the final clean-up, and
        // negative overflow becomes the large negative constant.
        case "Sinh":
          if (function.Expressions.Length != 1) throw new ArgumentException("Sin() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Sinh(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // A negative input gives null here instead of the NaN Math.Sqrt would produce, so Sqrt(-4)
        // is null while Sqrt(16) is 4.
        case "Sqrt":
          if (function.Expressions.Length != 1) throw new ArgumentException("Sqrt() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if ((!Double.IsNaN(decimalArg)) && (decimalArg >= 0))
          {
            result = Math.Sqrt(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The argument is in radians; Tan(0.7854) is about 1.
        case "Tan":
          if (function.Expressions.Length != 1) throw new ArgumentException("Tan() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Tan(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // The result always lies between -1 and 1, so this one never overflows.
        case "Tanh":
          if (function.Expressions.Length != 1) throw new ArgumentException("Tan() takes exactly 1 argument");
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = Math.Tanh(decimalArg);
          }
          else
          {
            result = null;
          }
          break;
        // Cuts digits without rounding by scaling with 10 to the power of the digits: Trunc(3.789,
        // 2) is Truncate(378.9) / 100, which is 3.78. Negative digits cut to tens and above:
        // Trunc(1234, -2) is 1200. Unlike Round, the digit count has no range check.
        case "Trunc":
          if (function.Expressions.Length != 2) throw new ArgumentException("Trunc() takes exactly 2 arguments.");
          intArg = Convert.ToInt16(Evaluate(function.Expressions[1]), decimalAsNFormat);
          double precision = Math.Pow(10, intArg);
          decimalArg = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!Double.IsNaN(decimalArg))
          {
            result = System.Math.Truncate(decimalArg * precision) / precision;
          }
          else
          {
            result = null;
          }
          break;

        // One row of a column sum. The first argument is parsed as a double, added to the matching
        // accumulator's Total, and its Count is raised by one; the row's own result is the parsed
        // value. An optional second argument is the break value that picks a group's entry. Text
        // that does not parse throws after the loop, and a NaN value is skipped, giving a row
        // result of 0.
        case "Sum":
          {
            // With no arguments the row value is 0 and no accumulator changes.
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            // The styles allow surrounding spaces, a sign, a decimal point, thousands separators
            // and an exponent, so ' -1,234.5e2 ' parses to -123450. A null argument becomes empty
            // text and fails, while the text NaN parses as NaN.
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            // An empty break value matches entries whose BreakValue is empty text. With two
            // arguments, the second argument's text picks the group.
            strBreakValue = String.Empty;
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);
            
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              // Finds the accumulator for the current column. Entries with a BreakColumn also need
              // a matching BreakValue, so each break group keeps its own total, while an entry
              // without one takes every row of the column. Only the first matching entry is
              // changed.
              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    // Total and Count both grow, so rows 3, 4 and 5 leave Total 12 and Count 3.
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    // The entry is stored back under the key form column*breakvalue, and the loop
                    // exits at once, so the dictionary is never enumerated further after it has
                    // been written to. Every accumulator case below ends its match the same way.
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            // Checked after the loop, which is skipped for unparsable input, so a bad value
            // changes nothing and then fails the whole row.
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // Unlike Sum, the entry is updated before validity is known: a missing or unparsable value
        // is added as 0 and counted, and then the exception below still fires. A NaN value is also
        // added as 0 and counted, so NaN rows raise Count but not Total; AvgNonNull skips them
        // instead.
        case "Avg":
          {
            decimalArg = 0;
            bIsGood = false;
            if (function.Expressions.Length != 0)
            {
              bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                                System.Globalization.NumberStyles.AllowLeadingWhite |
                                System.Globalization.NumberStyles.AllowTrailingWhite |
                                System.Globalization.NumberStyles.AllowLeadingSign |
                                System.Globalization.NumberStyles.AllowDecimalPoint |
                                System.Globalization.NumberStyles.AllowThousands |
                                System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            }
            if (Double.IsNaN(decimalArg))
            {
              decimalArg = 0;
            }

            strBreakValue = String.Empty;
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);


            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              // Entries for other columns are skipped first, so only the break test decides among
              // the remaining entries.
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Function = "Avg";
                  temp.Total = temp.Total + decimalArg;
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Function = "Avg";
                  temp.Total = temp.Total + decimalArg;
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // Counts only real numbers: a NaN value leaves the accumulator untouched and still gives a
        // row result, which the clean-up turns into 0. Unparsable text changes nothing and throws.
        // Avg, by contrast, counts NaN as 0.
        case "AvgNonNull":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);
              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              temp.Function = "AvgNonNull";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Total = temp.Total + decimalArg;
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Total = temp.Total + decimalArg;
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // Turns a character code into a char: Chr(65) gives 'A', and the result is a char, not a
        // string. The argument must parse as a number or the call throws, and NaN gives empty
        // text. The code is converted again to a byte, so values above 255 or below 0 throw
        // OverflowException, and ASCII decoding turns codes above 127 into '?'.
        case "Chr":
          if (function.Expressions.Length != 1) throw new ArgumentException("Chr() takes exactly 1 argument");

          bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
          if (!bIsGood) throw new Exception("1 or more inputs are not valid");
          if (Double.IsNaN(decimalArg))
          {
            result = string.Empty;
            break;
          }
          var chars = Encoding.ASCII.GetChars(new[] { Convert.ToByte(Evaluate(function.Expressions[0])) });
          result = chars[0];

          break;
        // Keeps the largest value seen for the current column or group in Total. Values 3, 9, 5
        // leave Total 9 and Count 3. NaN values are skipped; unparsable text throws after the
        // loop.
        case "ColMax":
          if (function.Expressions.Length == 0)
          {
            result = 0d;
            break;
          }
          decimalArg = 0;
          if (function.Expressions.Length != 0)
          {
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
          }
          strBreakValue = String.Empty;
          if (function.Expressions.Length == 2)
            strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

          if (bIsGood && !double.IsNaN(decimalArg))
          {
            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              temp.Function = "ColMax";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  // Count 0 means the entry has no value yet, so the first value is taken whatever
                  // Total held before; later values replace it only when they are greater.
                  if (temp.Count == 0 || decimalArg > temp.Total)
                  {
                    temp.Total = decimalArg;
                  }
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (temp.Count == 0 || decimalArg > temp.Total)
                  {
                    temp.Total = decimalArg;
                  }
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }
          }
          if (!bIsGood)
          {
            throw new Exception("1 or more inputs are not valid");
          }

          result = decimalArg;
          break;
        // Mirror of ColMax, keeping the smaller value: 3, 9, 1 leaves Total 1 and Count 3.
        case "ColMin":
          if (function.Expressions.Length == 0)
          {
            result = 0d;
            break;
          }

          decimalArg = 0;
          if (function.Expressions.Length != 0)
          {
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
          }

          strBreakValue = String.Empty;
          if (function.Expressions.Length == 2)
            strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

          if (bIsGood && !double.IsNaN(decimalArg))
          {
            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              temp.Function = "ColMin";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  // The first value is taken while Count is 0, so a starting Total never competes:
                  // 4 then 6 leaves 4.
                  if (temp.Count == 0 || decimalArg < temp.Total)
                  {
                    temp.Total = decimalArg;
                  }
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (temp.Count == 0 || decimalArg < temp.Total)
                  {
                    temp.Total = decimalArg;
                  }
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }
          }
          if (!bIsGood)
          {
            throw new Exception("1 or more inputs are not valid");
          }

          result = decimalArg;
          break;
        // Counts every row for the current column or group, whatever its value, so after three
        // rows Count and Total are both 3. The row result is the parsed first argument, or 0 if it
        // is missing or does not parse; unlike Sum, bad text does not throw here.
        case "Count":
          {
            decimalArg = 0;
            strBreakValue = String.Empty;

            if (function.Expressions.Length != 0)
            {
              bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                                System.Globalization.NumberStyles.AllowLeadingWhite |
                                System.Globalization.NumberStyles.AllowTrailingWhite |
                                System.Globalization.NumberStyles.AllowLeadingSign |
                                System.Globalization.NumberStyles.AllowDecimalPoint |
                                System.Globalization.NumberStyles.AllowThousands |
                                System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            }
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Function = "Count";
                  temp.Count = temp.Count + 1;
                  // Total is kept equal to Count, so an entry holds the count in both fields.
                  temp.Total = temp.Count;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Function = "Count";
                  temp.Count = temp.Count + 1;
                  temp.Total = temp.Count;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }

            result = decimalArg;
            break;
          }
        // Tracks the distinct texts of the first argument per column-and-break key in
        // DistinctDictionary, a separate table with a List<string> per key. Count and Total become
        // that list's size. Values compare as text, ordinally, so 1 and 1.0 count as two values
        // and a and A as two. The row result is the parsed number or 0.
        case "CountDistinct":
          {
            decimalArg = 0;
            strBreakValue = String.Empty;
            if (function.Expressions.Length != 0)
            {
              bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                                System.Globalization.NumberStyles.AllowLeadingWhite |
                                System.Globalization.NumberStyles.AllowTrailingWhite |
                                System.Globalization.NumberStyles.AllowLeadingSign |
                                System.Globalization.NumberStyles.AllowDecimalPoint |
                                System.Globalization.NumberStyles.AllowThousands |
                                System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            }
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);
            var theList = new List<string>();
            strArg = Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat);
            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;              
              temp.Function = "CountDistinct";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  // The list is created for a key's first value and kept for later rows. A list
                  // already in the table is changed in place, so it needs no write-back.
                  if (Quest.Toad.DataCleansing.Accumulators.DistinctDictionary.Contains(temp.Column + "*" + temp.BreakValue))
                  {
                    theList = (List<string>)Quest.Toad.DataCleansing.Accumulators.DistinctDictionary[temp.Column + "*" + temp.BreakValue];
                    if (!theList.Contains(strArg))
                    {
                      theList.Add(strArg);
                    }
                  }
                  else
                  {
                    theList = new List<string>();
                    theList.Add(strArg);
                    Quest.Toad.DataCleansing.Accumulators.DistinctDictionary.Add(temp.Column + "*" + temp.BreakValue, theList);
                  }
                  temp.Count = theList.Count;                  
                  temp.Total = temp.Count;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                  
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    if (Quest.Toad.DataCleansing.Accumulators.DistinctDictionary.Contains(temp.Column + "*" + temp.BreakValue))
                    {
                      theList = (List<string>)Quest.Toad.DataCleansing.Accumulators.DistinctDictionary[temp.Column + "*" + temp.BreakValue];
                      if (!theList.Contains(strArg))
                      {
                        theList.Add(strArg);
                      }
                    }
                    else
                    {
                      theList = new List<string>();
                      theList.Add(strArg);
                      Quest.Toad.DataCleansing.Accumulators.DistinctDictionary.Add(temp.Column + "*" + temp.BreakValue, theList);
                    }
                    temp.Count = theList.Count;
                    temp.Total = temp.Count;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
            }
            result = decimalArg;
            break;
          }
        // Counts rows whose first-argument text is neither empty nor NaN; other rows still write
        // their entry back unchanged. The row result is always 0, because decimalArg keeps its
        // starting value in this case.
        case "CountNonNull":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            strArg = String.Empty;
            strBreakValue = String.Empty;
            if (function.Expressions.Length != 0)
            {
              
              strArg = Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat);
                
          
            }
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              temp.Function = "CountNonNull";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (!String.IsNullOrEmpty(strArg) && strArg != "NaN")
                  {
                    temp.Count = temp.Count + 1;
                    temp.Total = temp.Count;
                  }
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (!String.IsNullOrEmpty(strArg) && strArg != "NaN")
                  {
                    temp.Count = temp.Count + 1;
                    temp.Total = temp.Count;
                  }
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }

            result = decimalArg;
            break;
          }
        // The complement of CountNonNull: counts rows whose text is empty (including null) or NaN.
        // The row result is always 0.
        case "CountNull":
          {
            decimalArg = 0;
            strBreakValue = String.Empty;
            strArg = String.Empty;
            strBreakValue = String.Empty;
            if (function.Expressions.Length != 0)
            {

              strArg = Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat);


            }
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              temp.Function = "CountNull";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (String.IsNullOrEmpty(strArg) || strArg == "NaN")
                  {
                    temp.Count = temp.Count + 1;
                    temp.Total = temp.Count;
                  }
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (String.IsNullOrEmpty(strArg) || strArg == "NaN")
                  {
                    temp.Count = temp.Count + 1;
                    temp.Total = temp.Count;
                  }
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }

            result = decimalArg;
            break;
          }
        // A running total per column or group, returned row by row: values 2, 3, 5 give results 2,
        // 5 and 10. NaN adds 0; unparsable text throws before any update. With no arguments, 0 is
        // added and Count still rises.
        case "Cume":
          {
            bIsGood = true;
            decimalArg = 0;
            strBreakValue = String.Empty;
            if (function.Expressions.Length != 0)
            {
              bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                                System.Globalization.NumberStyles.AllowLeadingWhite |
                                System.Globalization.NumberStyles.AllowTrailingWhite |
                                System.Globalization.NumberStyles.AllowLeadingSign |
                                System.Globalization.NumberStyles.AllowDecimalPoint |
                                System.Globalization.NumberStyles.AllowThousands |
                                System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            }
            if (!bIsGood) throw new Exception("1 or more inputs are not valid");
            if (function.Expressions.Length == 2)
              strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);
            if (Double.IsNaN(decimalArg))
            {
              decimalArg = 0;
            }
            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              temp.Function = "Cume";
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Count = temp.Count + 1;
                  temp.Total = temp.Total + decimalArg;
                  // The row result is the entry's new Total, set inside the matching branch.
                  result = temp.Total;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  temp.Count = temp.Count + 1;
                  temp.Total = temp.Total + decimalArg;
                  result = temp.Total;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }

            break;
          }

        // Keeps a running product in Total: values 2 and 8 leave Total 16 and Count 2. NaN values
        // are skipped; unparsable text throws after the loop.
        case "GeometricMean":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

            foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
            {
              Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
              if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
              {
                continue;
              }
              if (!String.IsNullOrEmpty(temp.BreakColumn))
              {
                if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  // On an entry's first value Total is reset to 1, so the product does not start
                  // from whatever Total held before.
                  if (temp.Count == 0)
                  {
                    temp.Total = 1;
                  }
                  temp.Function = "GeometricMean";
                  temp.Total = temp.Total * decimalArg;
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
              else
              {
                if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                {
                  if (temp.Count == 0)
                  {
                    temp.Total = 1;
                  }
                  temp.Function = "GeometricMean";
                  temp.Total = temp.Total * decimalArg;
                  temp.Count = temp.Count + 1;
                  Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                  break;
                }
              }
            }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // Appends each real value to the entry's valueList, adds it to Total and counts it. NaN
        // values are skipped; unparsable text throws.
        case "Median":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Median";
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Median";
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // Appends each real value to valueList and counts it. Total is set once, to the first
        // value seen for the entry, and is not changed by later rows.
        case "Mode":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }

            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                               System.Globalization.NumberStyles.AllowLeadingWhite |
                               System.Globalization.NumberStyles.AllowTrailingWhite |
                               System.Globalization.NumberStyles.AllowLeadingSign |
                               System.Globalization.NumberStyles.AllowDecimalPoint |
                               System.Globalization.NumberStyles.AllowThousands |
                               System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Mode";
                    if (temp.Count == 0)
                    {
                      temp.Total = decimalArg;
                    }
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Mode";
                    if (temp.Count == 0)
                    {
                      temp.Total = decimalArg;
                    }
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }
            result = decimalArg;
            break;
          }
        // Updates a running mean and sum of squared deviations in one pass (Welford's method).
        // valueList[0] holds the mean and valueList[1] the sum, both added as zeros on the first
        // value. Values 2 then 4: first the mean is 2 and the sum 0, then the mean is 2 + (4 - 2)
        // / 2 = 3 and the sum 0 + (4 - 2) * (4 - 3) = 2. Total mirrors the sum.
        case "Var":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }

            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    // The two slots are created only on the first value, and later rows read them
                    // by index, so for these aggregates valueList must hold the mean at 0 and the
                    // sum at 1.
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    // The deviation from the old mean times the deviation from the new mean adds
                    // exactly this value's share of the squared spread, without summing squares of
                    // large raw values.
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }

          
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // The same running update as Var; only the name stored in Function differs, so the same
        // values leave the same Total.
        case "Varp":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }

            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }

            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // The same running update again: Total holds the sum of squared deviations, not a standard
        // deviation, and Function records StdDev.
        case "StdDev":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }

            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }

            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }
            result = decimalArg;
            break;
          }
        // The same running update as StdDev, with StdDevp recorded in Function.
        case "StdDevp":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }

            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = function.Identifier;
                    if (temp.Count == 0)
                    {
                      temp.valueList.Add(0);
                      temp.valueList.Add(0);
                    }
                    temp.Count = temp.Count + 1;
                    var mk_1 = (double)temp.valueList[0];
                    var Sk_1 = (double)temp.valueList[1];
                    var mk = mk_1 + (decimalArg - mk_1) / (temp.Count);
                    var Sk = Sk_1 + (decimalArg - mk_1) * (decimalArg - mk);
                    temp.Total = Sk;
                    temp.valueList[0] = mk;
                    temp.valueList[1] = Sk;
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }

            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }
            result = decimalArg;
            break;
          }
        // Collects values like Median and also stores the requested percentile from the second
        // argument in percentileVal; the break value moves to the third argument. The percentile
        // is read again on every matching row, and text that does not parse leaves the stored one
        // unchanged.
        case "Percentile":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            valueIsFloat = false;
            percVal = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood && !double.IsNaN(decimalArg))
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Percentile";
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    valueIsFloat = double.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                                  System.Globalization.NumberStyles.AllowLeadingWhite |
                                  System.Globalization.NumberStyles.AllowTrailingWhite |
                                  System.Globalization.NumberStyles.AllowLeadingSign |
                                  System.Globalization.NumberStyles.AllowDecimalPoint |
                                  System.Globalization.NumberStyles.AllowThousands |
                                  System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out percVal);
                    if (valueIsFloat)
                    {
                      temp.percentileVal = percVal;
                    }
                    temp.valueList.Add(decimalArg);
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Percentile";
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    valueIsFloat = double.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                                  System.Globalization.NumberStyles.AllowLeadingWhite |
                                  System.Globalization.NumberStyles.AllowTrailingWhite |
                                  System.Globalization.NumberStyles.AllowLeadingSign |
                                  System.Globalization.NumberStyles.AllowDecimalPoint |
                                  System.Globalization.NumberStyles.AllowThousands |
                                  System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out percVal);
                    if (valueIsFloat)
                    {
                      temp.percentileVal = percVal;
                    }
                   
                    temp.valueList.Add(decimalArg);
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }

            result = decimalArg;
            break;
          }
        // Keeps one list entry per row, NaN rows included, storing NaN as negative infinity. Total
        // sums the real values; if the first row is NaN, Total holds negative infinity as a
        // marker, and the next real value replaces it instead of being added. Values NaN, 4, 6
        // leave Total 10 and three list entries.
        case "Rank":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood)
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Rank";
                    if (!double.IsNaN(decimalArg)) //Total holds the value of the dataset, this is the NULLS check
                    {
                      temp.Total = !double.IsNegativeInfinity(temp.Total) ? temp.Total + decimalArg : decimalArg;
                    }
                    else if (temp.Count == 0)
                    {
                      temp.Total = double.NegativeInfinity;
                    }

                    temp.Count = temp.Count + 1; //Count holds the size of the dataset
                    if (!double.IsNaN(decimalArg))
                    {
                      temp.valueList.Add(decimalArg);
                    }
                    else
                    {
                      temp.valueList.Add(double.NegativeInfinity);
                    }

                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "Rank";
                    if (!double.IsNaN(decimalArg))
                    {
                      temp.Total = !double.IsNegativeInfinity(temp.Total) ? temp.Total + decimalArg : decimalArg;
                    }
                    else if (temp.Count == 0)
                    {
                      temp.Total = double.NegativeInfinity;
                    }
                    temp.Count = temp.Count + 1;
                    if (!double.IsNaN(decimalArg))
                    {
                      temp.valueList.Add(decimalArg);
                    }
                    else
                    {
                      temp.valueList.Add(double.NegativeInfinity);
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }
            // A NaN row still returns 0 as its own value.
            if (!double.IsNaN(decimalArg))
            {
              result = decimalArg;
            }
            else
            {
              result = 0d;
            }
            break;
          }
        // The same collection as Rank; only the name recorded in Function differs.
        case "RankAsc":
          {
            if (function.Expressions.Length == 0)
            {
              result = 0d;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg);
            if (bIsGood)
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 2)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "RankAsc";
                    if (!double.IsNaN(decimalArg)) //Total holds the value of the dataset, this is the NULLS check
                    {
                      temp.Total = !double.IsNegativeInfinity(temp.Total) ? temp.Total + decimalArg : decimalArg;
                    }
                    else if (temp.Count == 0)
                    {
                      temp.Total = double.NegativeInfinity;
                    }

                    temp.Count = temp.Count + 1; //Count holds the size of the dataset
                    if (!double.IsNaN(decimalArg))
                    {
                      temp.valueList.Add(decimalArg);
                    }
                    else
                    {
                      temp.valueList.Add(double.NegativeInfinity);
                    }

                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Function = "RankAsc";
                    if (!double.IsNaN(decimalArg))
                    {
                      temp.Total = !double.IsNegativeInfinity(temp.Total) ? temp.Total + decimalArg : decimalArg;
                    }
                    else if (temp.Count == 0)
                    {
                      temp.Total = double.NegativeInfinity;
                    }
                    temp.Count = temp.Count + 1;
                    if (!double.IsNaN(decimalArg))
                    {
                      temp.valueList.Add(decimalArg);
                    }
                    else
                    {
                      temp.valueList.Add(double.NegativeInfinity);
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            if (!bIsGood)
            {
              throw new Exception("1 or more inputs are not valid");
            }
            if (!double.IsNaN(decimalArg))
            {
              result = decimalArg;
            }
            else
            {
              result = 0d;
            }
            break;
          }
        // Average of the last n values, with n from the second argument, per column or group; the
        // third argument is the break value. The first n - 1 rows give null. NaN values are left
        // out of the sum but the divisor stays n: with n = 3, values 1, 2, 3 give 2, a following 4
        // gives 3, and 1, NaN, 3 gives 4 / 3.
        case "MovingAverage":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            // Both the value and the window size must parse or the case throws; && skips reading
            // the window when the value fails. The window must be a whole number: 3.0 is accepted,
            // 3.5 is not.
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingAverage";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      // Once the window is full, the oldest value is dropped on each row, so
                      // valueList and Count both stay at n.
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      double avg = 0;
                      bool Good = false;
                      // Starts at Count - n, which is 0 once the window is full, so the loop
                      // covers the whole window.
                      for (int i = ((int)temp.Count - intArg); i < temp.Count; i++)
                      {
                        if (!double.IsNaN(temp.valueList[i]))
                        {
                          avg += temp.valueList[i];
                          Good = true;
                        }
                      }
                      if (Good)
                      {
                        result = avg / intArg;
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      double avg = 0;
                      bool Good = false;
                      for (int i = ((int)temp.Count - intArg); i < temp.Count; i++)
                      {
                        if (!double.IsNaN(temp.valueList[i]))
                        {
                          avg += temp.valueList[i];
                          Good = true;
                        }
                      }
                      if (Good)
                      {
                        result = avg / intArg;
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // A weighted average of the last n values. Real values get weights 1, 2, 3 and so on from
        // oldest to newest, NaN values are skipped without using up a weight, and the sum is
        // divided by the total weight. With n = 3 and values 1, 2, 3 the result is (1 + 4 + 9) /
        // 6, about 2.333.
        case "MovingAverageWeighted":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);
              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingAverage";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      double weiAvg = 0;
                      int mod = 1;
                      double total = 0;
                      bool Good = false;
                      for (int i = ((int)temp.Count - intArg); i < temp.Count; i++)
                      {
                        if (!double.IsNaN(temp.valueList[i]))
                        {
                          // mod rises only for real values, so with a NaN in the window the
                          // remaining values still get consecutive weights 1, 2 and so on.
                          weiAvg += mod * (double)temp.valueList[i];
                          total += mod;
                          mod++;
                          Good = true;
                        }
                      }
                      if (Good)
                      {
                        result = (weiAvg / total);
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      double weiAvg = 0;
                      int mod = 1;
                      double total = 0;
                      bool Good = false;
                      for (int i = ((int)temp.Count - intArg); i < temp.Count; i++)
                      {
                        if (!double.IsNaN(temp.valueList[i]))
                        {
                          weiAvg += mod * (double)temp.valueList[i];
                          total += mod;
                          mod++;
                          Good = true;
                        }
                      }
                      if (Good)
                      {
                        result = (weiAvg / total);
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // An exponential moving average with multiplier 2 / (1 + n). The first value seeds Total,
        // and each later value moves it by that fraction of the gap: with n = 3 the multiplier is
        // 0.5, so 10 then 20 gives 10 then 15. No window is stored and results start on the first
        // row.
        case "MovingAverageExponential":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {
              // NaN counts as 0 here, so a NaN row pulls the average toward zero instead of being
              // skipped.
              if (Double.IsNaN(decimalArg))
              {
                decimalArg = 0;
              }
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);
              // A negative n is treated as 0, which makes the multiplier 2.
              if (intArg < 0)
              {
                intArg = 0;
              }
              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingAverageExponential";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    if (temp.Count == 0)
                    {
                      temp.Count = temp.Count + 1;
                      temp.Total = decimalArg;
                      result = decimalArg;
                    }
                    else
                    {
                      var prevAvg = temp.Total;
                      // For n = 9 the multiplier is 0.2, so a jump from 10 to 20 moves the average
                      // only to 12.
                      double weiMultipler = ((double)2 / ((double)1 + intArg));
                      temp.Total = weiMultipler * (decimalArg - prevAvg) + prevAvg;
                      temp.Count = temp.Count + 1;
                      result = temp.Total;
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    if (temp.Count == 0)
                    {
                      temp.Count = temp.Count + 1;
                      temp.Total = decimalArg;
                      result = decimalArg;
                    }
                    else
                    {
                      var prevAvg = temp.Total;
                      double weiMultipler = ((double)2 / ((double)1 + intArg));
                      temp.Total = weiMultipler * (decimalArg - prevAvg) + prevAvg;
                      temp.Count = temp.Count + 1;
                      result = temp.Total;
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // The difference between the current value and the oldest value in a window of n: with n =
        // 3, values 5, 7, 10 give null, null, then 10 - 5 = 5. NaN counts as 0 on either side, and
        // only two NaN operands give null.
        case "MovingDiff":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {
              strBreakValue = String.Empty;

              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingDiff";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      // Index Count - n is 0 once the window is full, so this reads the oldest
                      // value kept.
                      result = ((double.IsNaN(decimalArg)) ? 0 : decimalArg) - ((double.IsNaN(temp.valueList[(int)temp.Count - intArg])) ? 0 : (double)temp.valueList[(int)temp.Count - intArg]);
                      if (double.IsNaN(decimalArg) && double.IsNaN(temp.valueList[(int)temp.Count - intArg]))
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      result = ((double.IsNaN(decimalArg)) ? 0 : decimalArg) - ((double.IsNaN(temp.valueList[(int)temp.Count - intArg])) ? 0 : (double)temp.valueList[(int)temp.Count - intArg]);
                      if (double.IsNaN(decimalArg) && double.IsNaN(temp.valueList[(int)temp.Count - intArg]))
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // The largest real value in the window of n. It is null until the window fills, and null
        // when every value in it is NaN.
        case "MovingMax":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {
              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingMax";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      // The query scans the whole valueList, which trimming keeps at n values once
                      // the window is full.
                      var numbers = temp.valueList.Where(v => !Double.IsNaN(v));
                      if (numbers.Count() > 0)
                      {
                        result = numbers.Max();
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      var numbers = temp.valueList.Where(v => !Double.IsNaN(v));
                      if (numbers.Count() > 0)
                      {
                        result = numbers.Max();
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // The median of the real values in the window. They are sorted; an odd count takes the
        // middle one, and an even count the mean of the two middle ones. A window 3, 1, 2 gives 2;
        // a window 1, 4, 2, 3 gives (2 + 3) / 2 = 2.5.
        case "MovingMedian":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {

              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);

              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingMedian";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      var ordered = temp.valueList.Where(v => !Double.IsNaN((double)v)).AsEnumerable().OrderBy(v => (double)v);
                      // y is computed before the empty check, but with no real values the null
                      // branch is taken and y is never used.
                      int y = ordered.Count() / 2;
                      if (ordered.Count() == 0)
                      {
                        result = null;
                      }
                      else if (ordered.Count() % 2 == 0)
                      {
                        result = ((double)ordered.ElementAt(y - 1) + (double)ordered.ElementAt(y)) / 2;
                      }
                      else
                      {
                        result = (double)ordered.ElementAt(y);
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      var ordered = temp.valueList.Where(v => !Double.IsNaN((double)v)).AsEnumerable().OrderBy(v => (double)v);
                      int y = ordered.Count() / 2;
                      if (ordered.Count() == 0)
                      {
                        result = null;
                      }
                      else if (ordered.Count() % 2 == 0)
                      {
                        result = ((double)ordered.ElementAt(y - 1) + (double)ordered.ElementAt(y)) / 2;
                      }
                      else
                      {
                        result = (double)ordered.ElementAt(y);
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // Mirror of MovingMax, taking the smallest real value: a window 4, NaN, 2 gives 2.
        case "MovingMin":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {

              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);
              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingMin";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      var numbers = temp.valueList.Where(v => !Double.IsNaN(v));
                      if (numbers.Count() > 0)
                      {
                        result = numbers.Min();
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      var numbers = temp.valueList.Where(v => !Double.IsNaN(v));
                      if (numbers.Count() > 0)
                      {
                        result = numbers.Min();
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // Like MovingAverage without the division: with n = 3, values 1, 2, 3 give 6, then 4 gives
        // 9. A window of only NaN values gives null rather than 0.
        case "MovingSum":
          {
            if (function.Expressions.Length == 0)
            {
              result = null;
              break;
            }
            decimalArg = 0;
            bIsGood = double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out decimalArg) &&
                              int.TryParse(Convert.ToString(Evaluate(function.Expressions[1]), decimalAsNFormat),
                              System.Globalization.NumberStyles.AllowLeadingWhite |
                              System.Globalization.NumberStyles.AllowTrailingWhite |
                              System.Globalization.NumberStyles.AllowLeadingSign |
                              System.Globalization.NumberStyles.AllowDecimalPoint |
                              System.Globalization.NumberStyles.AllowThousands |
                              System.Globalization.NumberStyles.AllowExponent, decimalAsNFormat, out intArg);
            if (bIsGood)
            {

              strBreakValue = String.Empty;
              if (function.Expressions.Length == 3)
                strBreakValue = Convert.ToString(Evaluate(function.Expressions[2]), decimalAsNFormat);
              foreach (DictionaryEntry de in Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary)
              {
                Quest.Toad.DataCleansing.Accumulators.Accumulator temp = (Quest.Toad.DataCleansing.Accumulators.Accumulator)de.Value;
                temp.Function = "MovingSum";
                if (temp.Column != Quest.Toad.DataCleansing.Accumulators.CurrentColumn)
                {
                  continue;
                }
                if (!String.IsNullOrEmpty(temp.BreakColumn))
                {
                  if (temp.BreakValue == strBreakValue && Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      double avg = 0;
                      bool Good = false;
                      for (int i = ((int)temp.Count - intArg); i < temp.Count; i++)
                      {
                        if (!double.IsNaN(temp.valueList[i]))
                        {
                          avg += temp.valueList[i];
                          Good = true;
                        }
                      }
                      if (Good)
                      {
                        result = avg;
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
                else
                {
                  if (Quest.Toad.DataCleansing.Accumulators.CurrentColumn == temp.Column)
                  {
                    temp.Total = temp.Total + decimalArg;
                    temp.Count = temp.Count + 1;
                    temp.valueList.Add(decimalArg);
                    if (temp.Count < intArg)
                    {
                      result = null;
                    }
                    else
                    {
                      if (temp.Count > intArg)
                      {
                        temp.valueList.RemoveAt(0);
                        temp.Count = temp.Count - 1;
                      }
                      double avg = 0;
                      bool Good = false;
                      for (int i = ((int)temp.Count - intArg); i < temp.Count; i++)
                      {
                        if (!double.IsNaN(temp.valueList[i]))
                        {
                          avg += temp.valueList[i];
                          Good = true;
                        }
                      }
                      if (Good)
                      {
                        result = avg;
                      }
                      else
                      {
                        result = null;
                      }
                    }
                    Quest.Toad.DataCleansing.Accumulators.AccumulatorDictionary[temp.Column + "*" + temp.BreakValue] = temp;
                    break;
                  }
                }
              }
            }
            else
            {
              throw new Exception("1 or more inputs are not valid");
            }
            break;
          }
        // Gives the code of the first character as text: Ascii('A') is 65, and a non-ASCII
        // character gives its UTF-16 code unit. Empty input comes back as empty text.
        case "Ascii":
          if (function.Expressions.Length != 1) throw new ArgumentException("Ascii() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat);
          if (!string.IsNullOrEmpty(strArg))
          {
            char[] asciiArray = strArg.ToCharArray();
            ushort ascii = Convert.ToUInt16(asciiArray[0], decimalAsNFormat);
            strArg = ascii.ToString();
          }
          result = strArg;
          break;

        // Needs exactly three arguments. The condition goes through Convert.ToBoolean, so 0 and
        // null count as false. Only the chosen branch is evaluated, which is why if is left out of
        // the eager argument evaluation at the top.
        case "if":
          if (function.Expressions.Length != 3) throw new ArgumentException("if() takes exactly 3 arguments");
          bIsGood = Convert.ToBoolean(Evaluate(function.Expressions[0]));
          if (bIsGood)
          {
            result = Evaluate(function.Expressions[1]);
            break;
          }
          result = Evaluate(function.Expressions[2]);

          break;
        // Text join. Null arguments become empty text, so Concat(null, 'x') is x, and numbers are
        // formatted with the current culture.
        case "Concat":
          if (function.Expressions.Length != 2) throw new ArgumentException("Concat() takes exactly 2 arguments");
          var leftString = Convert.ToString(Evaluate(function.Expressions[0]));
          var rightString = Convert.ToString(Evaluate(function.Expressions[1]));
          result = leftString + rightString;
          break;
        // Lower-cases first, because ToTitleCase leaves all-capital words unchanged; this way
        // hELLO WORLD becomes Hello World. Empty input gives null.
        case "Initcap":
          if (function.Expressions.Length != 1) throw new ArgumentException("Initcap() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            result = System.Globalization.CultureInfo.CurrentUICulture.TextInfo.ToTitleCase(strArg.ToLower());
          }
          else
          {
            result = null;
          }
          break;
        // Finds the n-th occurrence of a text and returns its 1-based position, or 0 when it is
        // not found. The search always runs forward. Instr('banana', 'an', 1, 2): the first match
        // is at index 1, the search restarts at 3 and finds 3, so the result is 4. Empty text or
        // search gives null.
        case "Instr":
          {
            if (function.Expressions.Length != 4) throw new ArgumentException("Instr() takes exactly 4 arguments");
            strArg = Convert.ToString(Evaluate(function.Expressions[0]));
            var searchChar = Convert.ToString(Evaluate(function.Expressions[1]));
            int startPos = Convert.ToInt16(Evaluate(function.Expressions[2]));

            if (!string.IsNullOrEmpty(strArg) && !string.IsNullOrEmpty(searchChar))
            {
              if (startPos > 0)
              {
                //convert from metabase to the SQL / VB.NET / TOAD (Oracle) form of indexing
                startPos--;
              }
              else if (startPos < 0)
              {
                //this gets the end offset from the end of the string
                startPos = strArg.Length + startPos;
              }
              // An occurrence of 1 or less returns the first match.
              var occurance = Convert.ToInt16(Evaluate(function.Expressions[3]));
              var foundPos = strArg.IndexOf(searchChar, startPos);
              // Each further search starts just past the previous match, so matches never overlap:
              // 'aaa' searched for 'aa' has no second occurrence and gives 0.
              for (var i = occurance - 1; i > 0; i--)
              {
                if (foundPos < 0) break;
                startPos = foundPos + searchChar.Length;
                foundPos = strArg.IndexOf(searchChar, startPos);

              }
              //convert from metaBase indexing (0 for not found and 1 for first character in a string)
              result = foundPos + 1;
            }
            else
            {
              result = null;
            }
            break;

          }

        // Empty or null text gives null rather than 0.
        case "Length":
          if (function.Expressions.Length != 1) throw new ArgumentException("Length() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            result = strArg.Length;
          }
          else
          {
            result = null;
          }
          break;
        // Lower-cases with the current culture; empty input gives null.
        case "Lower":
          if (function.Expressions.Length != 1) throw new ArgumentException("Lower() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            result = strArg.ToLower();
          }
          else
          {
            result = null;
          }
          break;
        // Removes leading characters that appear anywhere in the second argument, taken as a set,
        // not as a prefix: Ltrim('xyxabc', 'xy') is abc. An empty set returns the text unchanged,
        // and empty text gives null.
        case "Ltrim":
          {

            if (function.Expressions.Length != 2) throw new ArgumentException("Ltrim() takes exactly 2 arguments");
            var ltrimString = Convert.ToString(Evaluate(function.Expressions[0]));
            var trimString = Convert.ToString(Evaluate(function.Expressions[1]));
            int offset = 0;
            if (!string.IsNullOrEmpty(trimString) && !string.IsNullOrEmpty(ltrimString))
            {
              char[] stringArray = ltrimString.ToCharArray();
              for (int i = 0; i < stringArray.Length; i++)
              {
                var workStr = stringArray[i];
                if (trimString.Contains(workStr))
                {
                  offset++;
                }
                else
                  break;
              }
              result = ltrimString.Substring(offset);
            }
            else if (string.IsNullOrEmpty(trimString) && !string.IsNullOrEmpty(ltrimString))
            {
              result = ltrimString;
            }
            else
            {
              result = null;
            }


            break;

          }
        // Removes the prefix once if the text starts with it, using ordinal equality:
        // RemovePrefix('pre_name', 'pre_') is name, while PRE_name is returned unchanged. An empty
        // prefix returns the text as it is; empty text gives null.
        case "RemovePrefix":
          {
            if (function.Expressions.Length != 2) throw new ArgumentException("RemovePrefix() takes exactly 2 arguments");

            var removeString = Convert.ToString(Evaluate(function.Expressions[0]));
            var prefixStr = Convert.ToString(Evaluate(function.Expressions[1]));

            if (!string.IsNullOrEmpty(prefixStr) && !string.IsNullOrEmpty(removeString))
            {
              if (prefixStr.Length <= removeString.Length && prefixStr == removeString.Substring(0, prefixStr.Length))
              {
                result = removeString.Substring(prefixStr.Length);
              }
              else
              {
                result = removeString;
              }
            }
            else if (string.IsNullOrEmpty(prefixStr) && !string.IsNullOrEmpty(removeString))
            {
              result = removeString;
            }
            else
            {
              result = null;
            }
          }
          break;
        // Ordinal replacement of every occurrence. If any argument is empty, the replacement
        // included, the result is null, so this case cannot delete text.
        case "Replace":
          if (function.Expressions.Length != 3) throw new ArgumentException("Replace() takes exactly 3 argument3");
          var replaceString = Convert.ToString(Evaluate(function.Expressions[0]));
          var oldValue = Convert.ToString(Evaluate(function.Expressions[1]));
          var newValue = Convert.ToString(Evaluate(function.Expressions[2]));
          if (!string.IsNullOrEmpty(replaceString) && !string.IsNullOrEmpty(oldValue) && !string.IsNullOrEmpty(newValue))
          {
            result = replaceString.Replace(oldValue, newValue);
          }
          else
          {
            result = null;
          }
          break;
        // Mirror of Ltrim from the end: Rtrim('abcyxy', 'xy') is abc, with strLength dropping once
        // for each trailing character found in the set.
        case "Rtrim":
          {
            if (function.Expressions.Length != 2) throw new ArgumentException("Rtrim() takes exactly 2 arguments");
            var rtrimString = Convert.ToString(Evaluate(function.Expressions[0]));
            var trimString = Convert.ToString(Evaluate(function.Expressions[1]));
            var strLength = rtrimString.Length;

            if (!string.IsNullOrEmpty(trimString) && !string.IsNullOrEmpty(rtrimString))
            {
              foreach (var c in rtrimString.ToCharArray().Reverse())
              {
                if (trimString.Contains(c))
                  strLength--;
                else
                  break;
              }
              result = rtrimString.Substring(0, strLength);
            }
            else if (string.IsNullOrEmpty(trimString) && !string.IsNullOrEmpty(rtrimString))
            {
              result = rtrimString;
            }
            else
            {
              result = null;
            }
            break;
          }
        // Mirror of RemovePrefix at the end: RemoveSuffix('name.txt', '.txt') is name, and a text
        // that does not end with the suffix comes back unchanged.
        case "RemoveSuffix":
          {
            if (function.Expressions.Length != 2) throw new ArgumentException("RemoveSuffix() takes exactly 2 arguments");
            var removeString = Convert.ToString(Evaluate(function.Expressions[0]));
            var suffixString = Convert.ToString(Evaluate(function.Expressions[1]));
            if (!string.IsNullOrEmpty(suffixString) && !string.IsNullOrEmpty(removeString))
            {
              if (suffixString.Length <= removeString.Length && removeString.Substring(removeString.Length - suffixString.Length) == suffixString)
              {
                result = removeString.Substring(0, removeString.Length - suffixString.Length);
              }
              else
              {
                result = removeString;
              }
            }
            else if (string.IsNullOrEmpty(suffixString) && !string.IsNullOrEmpty(removeString))
            {
              result = removeString;
            }
            else
            {
              result = null;
            }
            break;
          }
        // A 1-based substring. A start of 0 acts like 1, a negative start counts from the end, and
        // the length is clamped to what remains. Substr('abcdef', 2, 3) is bcd; Substr('abcdef',
        // -2, 5) starts at index 4 and is cut to ef; a negative length gives empty text. Empty
        // input gives null.
        case "Substr":
          if (function.Expressions.Length != 3) throw new ArgumentException("Substr() takes exactly 3 argument3");
          var substring = Convert.ToString(Evaluate(function.Expressions[0]));
          int start = Convert.ToInt16(Evaluate(function.Expressions[1]));

          if (!string.IsNullOrEmpty(substring))
          {
            if (start > 0)
            {
              start--;
            }
            else if (start == 0)
            {
              start = 0;
            }
            else if (start < 0)
            {
              start = substring.Length + start;
            }
            int length = Convert.ToInt16(Evaluate(function.Expressions[2]));
            if (length < 0)
            {
              length = 0;
            }
            else if (length > (substring.Length - start))
            {
              length = (substring.Length - start);
            }
            result = substring.Substring(start, length);
          }
          else
          {
            result = null;
          }
          break;
        // Upper-cases with the current culture; empty input gives null.
        case "Upper":
          if (function.Expressions.Length != 1) throw new ArgumentException("Upper() takes exactly 1 argument");
          strArg = Convert.ToString(Evaluate(function.Expressions[0]));
          if (!string.IsNullOrEmpty(strArg))
          {
            result = strArg.ToUpper();
          }
          else
          {
            result = null;
          }
          break;
        // An ordinal substring test, inverted when a third argument is exactly Not. When either
        // text is empty, the result is true only if both are: Contains('', '') is true and
        // Contains('abc', '') is false.
        case "Contains":  //Support for NOT 
          {
            if (function.Expressions.Length == 1) throw new ArgumentException("Contains() takes exactly 2 or more arguments");
            var containsString = Convert.ToString(Evaluate(function.Expressions[0]));
            var substringString = Convert.ToString(Evaluate(function.Expressions[1]));
            var IsNot = ((function.Expressions.Length == 3) && Convert.ToString(Evaluate(function.Expressions[2])) == "Not");

            if (!string.IsNullOrEmpty(containsString) && !string.IsNullOrEmpty(substringString))
            {
              if (IsNot)
              {
                result = !containsString.Contains(substringString);
              }
              else
              {
                result = containsString.Contains(substringString);
              }
            }
            else if (IsNot)
            {
              result = !((string.IsNullOrEmpty(containsString)) && (string.IsNullOrEmpty(substringString)));
            }
            else
            {
              result = ((string.IsNullOrEmpty(containsString)) && (string.IsNullOrEmpty(substringString)));
            }
            break;
          }

        // Both names run this case. String.StartsWith(string) compares with the current culture,
        // unlike Contains, which is ordinal. Either text empty gives null; a third argument Not
        // inverts the result.
        case "StartsWith":
        case "BeginsWith":
          {
            if (function.Expressions.Length == 1) throw new ArgumentException("BeginsWith() takes exactly 2 or more arguments");
            var beginString = Convert.ToString(Evaluate(function.Expressions[0]));
            var subString = Convert.ToString(Evaluate(function.Expressions[1]));
            var IsNot = ((function.Expressions.Length == 3) && Convert.ToString(Evaluate(function.Expressions[2])) == "Not");
            if (!string.IsNullOrEmpty(beginString) && !string.IsNullOrEmpty(subString))
            {
              if (IsNot)
              {
                result = !beginString.StartsWith(subString);
              }
              else
              {
                result = beginString.StartsWith(subString);
              }
            }
            else
            {
              result = null;
            }
            break;

          }
        // Culture-sensitive like StartsWith. Either text empty gives null, and a third argument
        // Not inverts the result.
        case "EndsWith":
          {
            if (function.Expressions.Length == 1) throw new ArgumentException("EndsWith() takes exactly 2 or more arguments");
            var endsWithString = Convert.ToString(Evaluate(function.Expressions[0]));
            var endsWithSubstring = Convert.ToString(Evaluate(function.Expressions[1]));
            var IsNot = ((function.Expressions.Length == 3) && Convert.ToString(Evaluate(function.Expressions[2])) == "Not");

            if (!string.IsNullOrEmpty(endsWithString) && !string.IsNullOrEmpty(endsWithSubstring))
            {
              if (IsNot)
              {
                result = !endsWithString.EndsWith(endsWithSubstring);
              }
              else
              {
                result = endsWithString.EndsWith(endsWithSubstring);
              }
            }
            else
            {
              result = null;
            }
            break;
          }

        // A null test, not a substitute value like Nvl. It is true when the first argument's text
        // is empty or exactly NaN; a second argument of exactly Not turns it into the not-null
        // test, and any other second argument is ignored.
        case "NVL":

          if (function.Expressions.Length == 0) throw new ArgumentException("NVL() takes exactly 1 or more arguments");
          var NVLValue = Convert.ToString(Evaluate(function.Expressions[0]));
          var IsNot_2 = ((function.Expressions.Length == 2) && Convert.ToString(Evaluate(function.Expressions[1])) == "Not");
          if (IsNot_2)
          {
            result = !string.IsNullOrEmpty(NVLValue) && NVLValue != "NaN";
          }
          else
          {
            result = string.IsNullOrEmpty(NVLValue) || NVLValue == "NaN";
          }
          break;
        // Tests whether the first argument lies inclusively between the second and the third:
        // Between(5, 1, 10) is true, and Between(5, 1, 10, 'Not') is false. Numbers are tried
        // first; if a number conversion throws, the three values are compared as dates, and a
        // failed date conversion gives null.
        case "BETWEEN":
        case "Between":
          {
            if (function.Expressions.Length < 3) throw new ArgumentException("BETWEEN() takes 3 or more arguments");

            #region Number
            try
            {
              // A first argument that is the text NaN gives null. A value that does not convert to
              // a number lands in the catch below and is then tried as a date.
              var isNumber=double.TryParse(Convert.ToString(Evaluate(function.Expressions[0]), decimalAsNFormat),out decimalArg);
              if (isNumber&&Double.IsNaN(decimalArg))
              {
                result = null;
                break;
              }
              // Each argument is evaluated again here. A null argument converts to 0, so
              // Between(null, -1, 1) is true.
              double leftNumber = Convert.ToDouble(Evaluate(function.Expressions[0]), decimalAsNFormat);
              double rightNumber = Convert.ToDouble(Evaluate(function.Expressions[1]), decimalAsNFormat);
              double testNumber = Convert.ToDouble(Evaluate(function.Expressions[2]), decimalAsNFormat);
              var IsNot = ((function.Expressions.Length == 4) && Convert.ToString(Evaluate(function.Expressions[3])) == "Not");

              if (!Double.IsNaN(leftNumber) && !Double.IsNaN(rightNumber) && !Double.IsNaN(testNumber))
              {
                if (IsNot)
                {
                  result = ((leftNumber < rightNumber) || (leftNumber > testNumber));
                }
                else
                {
                  result = (leftNumber >= rightNumber) && (leftNumber <= testNumber);
                }
              }
              else
              {
                result = null;
              }
              // Marks the numeric path as finished so the date path below is skipped.
              bIsGood = true;
            }
            catch
            {
              result = null;
              bIsGood = false;
            }
            #endregion

            #region Date
            if (!bIsGood)
            {
              // Dates compare the same way. Text that is not a date in the current culture lands
              // in the catch and gives null.
              try
              {
                var leftDate = Convert.ToDateTime(Evaluate(function.Expressions[0]));
                var rightDate = Convert.ToDateTime(Evaluate(function.Expressions[1]));
                var testDate = Convert.ToDateTime(Evaluate(function.Expressions[2]));
                var IsNot = ((function.Expressions.Length == 4) && Convert.ToString(Evaluate(function.Expressions[3])) == "Not");
                if (IsNot)
                {
                  result = ((leftDate < rightDate) || (leftDate > testDate));
                }
                else
                {
                  result = ((leftDate >= rightDate) && (leftDate <= testDate));
                }
                bIsGood = true;
              }
              catch
              {
                result = null;
                bIsGood = true;
              }
            }
            #endregion
            if (!bIsGood)
            {
              throw new Exception("Unable to resolve Between function");
            }
            break;
          }

        // A membership test against a comma-separated list in the second argument: IN('b',
        // 'a,b,c') is true. Items are neither trimmed nor case-folded, so IN('b', 'a, b') is false
        // because the item is ' b'. A third argument Not inverts the result; empty input gives
        // null.
        case "IN":
          {
            if (function.Expressions.Length < 2) throw new ArgumentException("IN() takes 2 or more arguments");
            var baseString = Convert.ToString(Evaluate(function.Expressions[0]));
            var baseValue = Convert.ToString(Evaluate(function.Expressions[1]));

            if (!string.IsNullOrEmpty(baseString) && !string.IsNullOrEmpty(baseValue))
            {
              var baseArray = baseValue.Split(',');
              bIsGood = false;
              foreach (var base_IN in baseArray)
              {

                if (base_IN.Equals(baseString))
                {
                  bIsGood = true;
                  break;
                }

              }
              IsNot_2 = ((function.Expressions.Length == 3) && Convert.ToString(Evaluate(function.Expressions[2])) == "Not");
              if (IsNot_2)
              {
                result = !bIsGood;
              }
              else
              {
                result = bIsGood;
              }

            }
            else
            {
              result = null;
            }
            break;
          }
        // Unknown names, which the event handler has already declined, throw with the name given
        // as the parameter name.
        default:
          throw new ArgumentException("Function not found", function.Identifier);
      }
           
      // Clean-up for every built-in function result. NaN becomes 0, so Acos(2) returns 0.
      if (result is double && double.IsNaN((Double)result))
        result = 0d;

      // Negative infinity becomes the negative finite constant shown, so Log10(0) returns that
      // value.
      if (result is double && Double.IsNegativeInfinity((Double)result))
        result = (-1.7976931348623158E+307);

      // Any infinity left here is positive, because negative infinity was replaced just above; it
      // becomes the positive constant, as for Exp(1000).
      if (result is Double && (Double.IsInfinity((Double)result)))
        result = (1.7976931348623158E+307);
    }

    
    #endregion

    /// <summary>
    /// Raised for every function call except if, with the evaluated arguments; setting a non-null
    /// Result overrides the built-in.
    /// </summary>
    public event EvaluateFunctionHandler EvaluateFunction;
    /// <summary>
    /// Raises EvaluateFunction only when it has subscribers; with none, the built-in switch decides
    /// every call.
    /// </summary>
    private void OnEvaluateFunction(string name,FunctionArgs args)
    {
      if (EvaluateFunction!=null)
      {
        EvaluateFunction(name,args);
      }
    }

    #region Parameter
    /// <summary>
    /// Looks the name up in Parameters first; only names missing there go to the EvaluateParameter
    /// event.
    /// </summary>
    public override void Visit(Parameter parameter)
    {
      if (this.parameters.Contains(parameter.Name))
      {
        // A stored Expression is evaluated on demand and shares this visitor's parameter table and
        // event handlers, so a nested formula sees the same names and custom functions.
        if (parameters[parameter.Name] is Expression)
        {
          Expression expression =(Expression)parameters[parameter.Name];
          expression.Parameters=parameters;
          // Removing each handler before adding it keeps one subscription per handler, however
          // many times this parameter is visited.
          expression.EvaluateFunction -=this.EvaluateFunction;
          expression.EvaluateFunction +=this.EvaluateFunction;
          expression.EvaluateParameter -=this.EvaluateParameter;
          expression.EvaluateParameter +=this.EvaluateParameter;
          result=((Expression)parameters[parameter.Name]).Evaluate();
        }
        else
        {
          // Any other stored value is used as it is, null included.
          this.result = parameters[parameter.Name];
        }
      }
      else
      {
        // A handler can supply values for names missing from the table. If no handler sets a
        // non-null Result, the name counts as undefined and evaluation throws.
        ParameterArgs args = new ParameterArgs();
        OnEvaluateParameter(parameter.Name,args);
        if (args.Result==null)
        {
          throw new System.ArgumentException("Parameter was not defined", parameter.Name);
        }
      
        this.result = args.Result;
      }
    }
    #endregion

    /// <summary>
    /// Asked for parameter names that are not found in Parameters.
    /// </summary>
    public event EvaluateParameterHandler EvaluateParameter;
    private void OnEvaluateParameter(string name,ParameterArgs args)
    {
      if (EvaluateParameter!=null)
      {
        EvaluateParameter(name,args);
      }
    }

    /// <summary>
    /// Replacing the table changes the lookup source for later visits. The table is shared by
    /// reference, also with nested Expression parameters, which receive it on each lookup.
    /// </summary>
    public System.Collections.Hashtable Parameters
    {
      get
      {
        return this.parameters;
      }
      set
      {
        this.parameters = value;
      }
    }
    #endregion
  }
}
