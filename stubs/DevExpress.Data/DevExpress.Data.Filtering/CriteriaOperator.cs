// Stand-in for DevExpress.Data filtering (not served): the criteria tree, its visitor and CriteriaOperator.Parse.
using System.Collections.Generic;

namespace DevExpress.Data.Filtering
{
    public interface ICriteriaVisitor<T>
    {
        T Visit(BetweenOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(InOperator theOperator);
        T Visit(GroupOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(FunctionOperator theOperator);
    }

    public interface IClientCriteriaVisitor<T> : ICriteriaVisitor<T>
    {
        T Visit(OperandProperty theOperand);
    }

    /// <summary>
    /// A node of a filter criteria, e.g. "[Name] = 'a' And [Age] > 5".
    /// </summary>
    public abstract class CriteriaOperator
    {
        /// <summary>
        /// Unlike DevExpress's CriteriaOperator, this stub does not override ToString, so a node
        /// prints as its type name rather than as criteria text. It also has no &amp;, | or !
        /// operator overloads for combining criteria.
        /// </summary>
        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);

        /// <summary>
        /// Parses the criteria language; "?" takes the next of the parameters. Empty text gives null.
        /// </summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            return new CriteriaParser(criteria, parameters).ParseAll();
        }
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
    }

    public enum BinaryOperatorType
    {
        Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like,
        BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus
    }

    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }

    public enum GroupOperatorType { And, Or }

    /// <summary>
    /// This enum holds only a handful of function kinds, while DevExpress's has many more, such as
    /// Abs, Round, Now and Replace. In this stub, Parse rejects any other function name as unknown.
    /// </summary>
    public enum FunctionOperatorType
    {
        Custom, IsNullOrEmpty, Iif, IsNull, Trim, Len, Substring, Upper, Lower, Concat, Contains, StartsWith, EndsWith
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type)
        {
            LeftOperand = left;
            RightOperand = right;
            OperatorType = type;
        }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand)
        {
            OperatorType = type;
            Operand = operand;
        }

        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands.AddRange(operands);
        }

        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator left, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = left;
            Operands.AddRange(operands);
        }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator test, CriteriaOperator begin, CriteriaOperator end)
        {
            TestExpression = test;
            BeginExpression = begin;
            EndExpression = end;
        }

        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            OperatorType = type;
            Operands.AddRange(operands);
        }

        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }

        public override T Accept<T>(ICriteriaVisitor<T> visitor)
        {
            return ((IClientCriteriaVisitor<T>)visitor).Visit(this);
        }
    }
}
