/*
 * Walks a client filter criteria tree and builds the text of a MySQL condition from it. Process is
 * the entry point and is called again for every child operand, so each Visit method renders its
 * own node and wraps compound results in parentheses; the nesting keeps the tree's grouping
 * whatever SQL's own operator precedence is. Property names become backquoted identifiers, values
 * become literals, and a function with no translation throws NotSupportedException.
 */
using System;
using System.Globalization;
using System.Linq;
using DevExpress.Data.Filtering;

namespace RALLEREX.Web.Controllers
{
    /// <summary>
    /// Turns a grid's filter criteria into a MySQL WHERE condition: properties become `column`,
    /// values quoted literals.
    /// </summary>
    public class MySQLFilterClauseGenerator : IClientCriteriaVisitor<string>
    {
        public string Process(CriteriaOperator op)
        {
            // A null operator, whether the whole filter or a child operand, gives an empty string
            // instead of throwing.
            return ReferenceEquals(op, null) ? string.Empty : op.Accept(this);
        }

        public string Visit(OperandProperty theOperand)
        {
            // Backquotes inside a name are doubled, so a property named a`b becomes `a``b`.
            return "`" + theOperand.PropertyName.Replace("`", "``") + "`";
        }

        public string Visit(OperandValue theOperand)
        {
            object value = theOperand.Value;
            if (value == null) return "NULL";
            // Booleans are written as the numbers 1 and 0.
            if (value is bool) return (bool)value ? "1" : "0";
            // Dates use the invariant year-month-day hour:minute:second pattern and are quoted;
            // fractions of a second are dropped.
            if (value is DateTime) return Quote(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            if (value is string || value is char || value is Guid) return Quote(value.ToString());
            // Numbers and other values use the invariant culture, so 1.5 stays 1.5 and never turns
            // into 1,5 under a comma-decimal locale.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Quote(string text)
        {
            // Backslashes and single quotes are both doubled before wrapping, so the text it's\
            // becomes 'it''s\\'.
            return "'" + text.Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        public string Visit(BinaryOperator theOperator)
        {
            string op;
            switch (theOperator.OperatorType)
            {
                case BinaryOperatorType.Equal: op = "="; break;
                case BinaryOperatorType.NotEqual: op = "<>"; break;
                case BinaryOperatorType.Greater: op = ">"; break;
                case BinaryOperatorType.Less: op = "<"; break;
                case BinaryOperatorType.LessOrEqual: op = "<="; break;
                case BinaryOperatorType.GreaterOrEqual: op = ">="; break;
                case BinaryOperatorType.Like: op = "LIKE"; break;
                case BinaryOperatorType.BitwiseAnd: op = "&"; break;
                case BinaryOperatorType.BitwiseOr: op = "|"; break;
                case BinaryOperatorType.BitwiseXor: op = "^"; break;
                case BinaryOperatorType.Divide: op = "/"; break;
                case BinaryOperatorType.Modulo: op = "%"; break;
                case BinaryOperatorType.Multiply: op = "*"; break;
                case BinaryOperatorType.Plus: op = "+"; break;
                // Subtraction has no case of its own and is reached through this default branch.
                default: op = "-"; break;
            }
            // Both sides are rendered recursively; for example Age > 30 gives (`Age` > 30).
            return "(" + Process(theOperator.LeftOperand) + " " + op + " " + Process(theOperator.RightOperand) + ")";
        }

        public string Visit(UnaryOperator theOperator)
        {
            string operand = Process(theOperator.Operand);
            switch (theOperator.OperatorType)
            {
                case UnaryOperatorType.Not: return "(NOT " + operand + ")";
                case UnaryOperatorType.IsNull: return "(" + operand + " IS NULL)";
                case UnaryOperatorType.Minus: return "(-" + operand + ")";
                case UnaryOperatorType.BitwiseNot: return "(~" + operand + ")";
                // Other unary kinds return the operand as it is, without parentheses.
                default: return operand;
            }
        }

        public string Visit(GroupOperator theOperator)
        {
            string separator = theOperator.OperatorType == GroupOperatorType.And ? " AND " : " OR ";
            // All operands share one connective; for example three operands under And give (a AND
            // b AND c).
            return "(" + string.Join(separator, theOperator.Operands.Select(Process)) + ")";
        }

        public string Visit(InOperator theOperator)
        {
            // Each listed value is rendered on its own; for example Id in 1 and 2 gives (`Id` IN
            // (1, 2)).
            return "(" + Process(theOperator.LeftOperand) + " IN (" + string.Join(", ", theOperator.Operands.Select(Process)) + "))";
        }

        public string Visit(BetweenOperator theOperator)
        {
            return "(" + Process(theOperator.TestExpression) + " BETWEEN " + Process(theOperator.BeginExpression) + " AND " + Process(theOperator.EndExpression) + ")";
        }

        public string Visit(FunctionOperator theOperator)
        {
            var args = theOperator.Operands.Select(Process).ToList();
            switch (theOperator.OperatorType)
            {
                // The pattern is built with CONCAT on the server side, so the second operand can
                // be any rendered expression; Contains(Name, 'x') gives (`Name` LIKE CONCAT('%',
                // 'x', '%')).
                case FunctionOperatorType.Contains: return "(" + args[0] + " LIKE CONCAT('%', " + args[1] + ", '%'))";
                case FunctionOperatorType.StartsWith: return "(" + args[0] + " LIKE CONCAT(" + args[1] + ", '%'))";
                case FunctionOperatorType.EndsWith: return "(" + args[0] + " LIKE CONCAT('%', " + args[1] + "))";
                case FunctionOperatorType.IsNullOrEmpty: return "(" + args[0] + " IS NULL OR " + args[0] + " = '')";
                // With one argument this is a null test; with two, IFNULL returns the second
                // argument when the first is null.
                case FunctionOperatorType.IsNull: return args.Count == 1 ? "(" + args[0] + " IS NULL)" : "IFNULL(" + args[0] + ", " + args[1] + ")";
                case FunctionOperatorType.Iif: return "IF(" + string.Join(", ", args) + ")";
                case FunctionOperatorType.Trim: return "TRIM(" + args[0] + ")";
                case FunctionOperatorType.Len: return "CHAR_LENGTH(" + args[0] + ")";
                case FunctionOperatorType.Upper: return "UPPER(" + args[0] + ")";
                case FunctionOperatorType.Lower: return "LOWER(" + args[0] + ")";
                case FunctionOperatorType.Concat: return "CONCAT(" + string.Join(", ", args) + ")";
                // The + 1 moves the criteria's zero-based start to SUBSTRING's one-based position:
                // a start of 0 becomes 0 + 1, the first character.
                case FunctionOperatorType.Substring: return "SUBSTRING(" + args[0] + ", " + args[1] + " + 1" + (args.Count > 2 ? ", " + args[2] : string.Empty) + ")";
                // A function without a translation stops the whole conversion rather than being
                // left out of the condition.
                default: throw new NotSupportedException("Filter function " + theOperator.OperatorType);
            }
        }
    }
}
