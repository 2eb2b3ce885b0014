// Stand-in for the old NCalc domain (Evaluant.Calculator.Domain, not served): the parsed expression tree.
using System;

namespace Evaluant.Calculator.Domain
{
    public abstract class LogicalExpression
    {
        public abstract void Accept(LogicalExpressionVisitor visitor);
    }

    public abstract partial class LogicalExpressionVisitor
    {
        public abstract void Visit(LogicalExpression expression);
        public abstract void Visit(BinaryExpresssion expression);
        public abstract void Visit(UnaryExpression expression);
        public abstract void Visit(Value expression);
        public abstract void Visit(Function function);
        public abstract void Visit(Parameter function);
    }

    public enum BinaryExpressionType
    {
        And,
        Or,
        NotEqual,
        LesserOrEqual,
        GreaterOrEqual,
        Lesser,
        Greater,
        Equal,
        Minus,
        Plus,
        Modulo,
        Div,
        Times,
        Pow,
        Unknown
    }

    public class BinaryExpresssion : LogicalExpression
    {
        public BinaryExpresssion(BinaryExpressionType type, LogicalExpression leftExpression, LogicalExpression rightExpression)
        {
            Type = type;
            LeftExpression = leftExpression;
            RightExpression = rightExpression;
        }

        public BinaryExpressionType Type { get; set; }
        public LogicalExpression LeftExpression { get; set; }
        public LogicalExpression RightExpression { get; set; }

        public override void Accept(LogicalExpressionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public enum UnaryExpressionType
    {
        Not,
        Negate
    }

    public class UnaryExpression : LogicalExpression
    {
        public UnaryExpression(UnaryExpressionType type, LogicalExpression expression)
        {
            Type = type;
            Expression = expression;
        }

        public UnaryExpressionType Type { get; set; }
        public LogicalExpression Expression { get; set; }

        public override void Accept(LogicalExpressionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public enum ValueType
    {
        Integer,
        String,
        DateTime,
        Float,
        Boolean
    }

    /// <summary>A literal as written: dates keep their surrounding '#'.</summary>
    public class Value : LogicalExpression
    {
        public Value(string text, ValueType type)
        {
            Text = text;
            Type = type;
        }

        public string Text { get; set; }
        public ValueType Type { get; set; }

        public override void Accept(LogicalExpressionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class Function : LogicalExpression
    {
        public Function(string identifier, LogicalExpression[] expressions)
        {
            Identifier = identifier;
            Expressions = expressions;
        }

        public string Identifier { get; set; }
        public LogicalExpression[] Expressions { get; set; }

        public override void Accept(LogicalExpressionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class Parameter : LogicalExpression
    {
        public Parameter(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public override void Accept(LogicalExpressionVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    public class FunctionArgs : EventArgs
    {
        private object result;

        /// <summary>
        /// Holds the argument values, already evaluated by Expression.Evaluate. NCalc's
        /// FunctionArgs holds the argument expressions instead and evaluates them on request
        /// through EvaluateParameters.
        /// </summary>
        public object[] Parameters { get; set; }

        public bool HasResult { get; private set; }

        public object Result
        {
            get { return result; }
            set { result = value; HasResult = true; }
        }
    }

    public class ParameterArgs : EventArgs
    {
        private object result;

        public bool HasResult { get; private set; }

        public object Result
        {
            get { return result; }
            set { result = value; HasResult = true; }
        }
    }

    public delegate void EvaluateFunctionHandler(string name, FunctionArgs args);

    public delegate void EvaluateParameterHandler(string name, ParameterArgs args);
}
