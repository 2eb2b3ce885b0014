// Stand-in for the old NCalc (Evaluant.Calculator, not served): turns an NCalc 7.4 tree into the old domain.
using System;
using System.Globalization;
using System.Linq;
using Evaluant.Calculator.Domain;

namespace Evaluant.Calculator
{
    internal static class DomainConverter
    {
        internal static LogicalExpression Convert(NCalc.LogicalExpression e)
        {
            var binary = e as NCalc.BinaryExpression;
            if (binary != null)
                return new BinaryExpresssion(Convert(binary.Type), Convert(binary.LeftExpression), Convert(binary.RightExpression));
            var unary = e as NCalc.UnaryExpression;
            if (unary != null)
            {
                if (unary.Type == NCalc.UnaryExpressionType.Positive)
                    return Convert(unary.Expression);
                if (unary.Type != NCalc.UnaryExpressionType.Not && unary.Type != NCalc.UnaryExpressionType.Negate)
                    throw new NotSupportedException("Unsupported operator: " + unary.Type);
                return new UnaryExpression(unary.Type == NCalc.UnaryExpressionType.Not ? UnaryExpressionType.Not : UnaryExpressionType.Negate, Convert(unary.Expression));
            }
            var ternary = e as NCalc.TernaryExpression;
            if (ternary != null)
                return new Function("if", new[] { Convert(ternary.LeftExpression), Convert(ternary.MiddleExpression), Convert(ternary.RightExpression) });
            var function = e as NCalc.Function;
            if (function != null)
            {
                var args = new LogicalExpression[function.Parameters.Count];
                for (int i = 0; i < args.Length; i++)
                    args[i] = Convert(function.Parameters[i]);
                return new Function(function.Identifier.Name, args);
            }
            var identifier = e as NCalc.Identifier;
            if (identifier != null)
                return new Parameter(identifier.Name);
            var value = e as NCalc.ValueExpression;
            if (value != null)
                return ConvertValue(value);
            throw new NotSupportedException("Unsupported expression: " + e.GetType().Name);
        }

        private static Value ConvertValue(NCalc.ValueExpression v)
        {
            switch (v.Type)
            {
                case NCalc.ValueType.Boolean:
                    return new Value(System.Convert.ToBoolean(v.Value).ToString(), Domain.ValueType.Boolean);
                case NCalc.ValueType.Integer:
                    return new Value(System.Convert.ToString(v.Value, CultureInfo.InvariantCulture), Domain.ValueType.Integer);
                case NCalc.ValueType.Float:
                    return new Value(System.Convert.ToString(v.Value, CultureInfo.InvariantCulture), Domain.ValueType.Float);
                case NCalc.ValueType.DateTime:
                    return new Value("#" + ((DateTime)v.Value).ToString("s", CultureInfo.InvariantCulture) + "#", Domain.ValueType.DateTime);
                default:
                    return new Value(System.Convert.ToString(v.Value, CultureInfo.InvariantCulture), Domain.ValueType.String);
            }
        }

        private static BinaryExpressionType Convert(NCalc.BinaryExpressionType t)
        {
            switch (t)
            {
                case NCalc.BinaryExpressionType.And: return BinaryExpressionType.And;
                case NCalc.BinaryExpressionType.Or: return BinaryExpressionType.Or;
                case NCalc.BinaryExpressionType.NotEqual: return BinaryExpressionType.NotEqual;
                case NCalc.BinaryExpressionType.LesserOrEqual: return BinaryExpressionType.LesserOrEqual;
                case NCalc.BinaryExpressionType.GreaterOrEqual: return BinaryExpressionType.GreaterOrEqual;
                case NCalc.BinaryExpressionType.Lesser: return BinaryExpressionType.Lesser;
                case NCalc.BinaryExpressionType.Greater: return BinaryExpressionType.Greater;
                case NCalc.BinaryExpressionType.Equal: return BinaryExpressionType.Equal;
                case NCalc.BinaryExpressionType.Minus: return BinaryExpressionType.Minus;
                case NCalc.BinaryExpressionType.Plus: return BinaryExpressionType.Plus;
                case NCalc.BinaryExpressionType.Modulo: return BinaryExpressionType.Modulo;
                case NCalc.BinaryExpressionType.Div: return BinaryExpressionType.Div;
                case NCalc.BinaryExpressionType.Times: return BinaryExpressionType.Times;
                case NCalc.BinaryExpressionType.Exponentiation: return BinaryExpressionType.Pow;
                default: return BinaryExpressionType.Unknown;
            }
        }
    }
}
