/*
 * Base for parsed expression nodes: each subclass implements Parse to set itself up from
 * expression, and Evaluate to compute a value for the row in dr.
 */
using System.Data;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public abstract class ExpressionBase
    {
        public string expression { get; set; }
        public Context context;
        public DataRowView dr;

        public int startposition;
        public int endposition;

        protected object[] args;

        public Quest.Analytics.Model.Enums.DataType calValueDatatype = Quest.Analytics.Model.Enums.DataType.Unknown;

        public string functionName = "";
        public Function function;

        public bool EnableCaseSensitivity;

        protected ExpressionBase()
        {
        }

        public abstract object Evaluate();
        public abstract bool Parse();

        /// <summary>
        /// The data type goes by reference so the call can update the caller's field, as
        /// NonTerminalExpression does with calValueDatatype.
        /// </summary>
        public static object AddQuotes(object value, bool formatNumeric, ref Quest.Analytics.Model.Enums.DataType dt)
        {
            return ModelStringExtensions.AddQuotes(value, formatNumeric, ref dt);
        }
    }
}
