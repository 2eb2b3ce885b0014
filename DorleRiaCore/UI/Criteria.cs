// Own code: the engine's own filter condition tree (serializable, free of any UI library); the UI converts it
// to and from its filter editor's conditions.
using System;
using System.Collections;

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>
    /// Mixes comparisons with arithmetic and bitwise operators, so a BinaryOperator can stand for a
    /// test or for a computed value. Implicit values run from Equal = 0 to Minus = 13.
    /// </summary>
    public enum BinaryOperatorType
    {
        Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual,
        BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus
    }

    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }

    public enum GroupOperatorType { And, Or }

    public enum FunctionOperatorType { None, Custom, Iif, IsNull, Len, Substring, Upper, Lower, Trim }

    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum }

    /// <summary>
    /// Has no members of its own, so code that walks a condition tree tells nodes apart by their
    /// runtime type. Under runtime serialization a tree fails to serialize if any object it
    /// reaches, such as an OperandValue.Value, is of a type not marked Serializable.
    /// </summary>
    [Serializable]
    public abstract class CriteriaOperator
    {
    }

    [Serializable]
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        /// <summary>
        /// Wraps the name in brackets: a property named Name prints as [Name], and a null name
        /// prints as [].
        /// </summary>
        public override string ToString() { return "[" + PropertyName + "]"; }
    }

    [Serializable]
    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        /// <summary>
        /// Convert.ToString uses the current culture, so a Value of 1.5 prints as 1,5 under a
        /// culture with a decimal comma.
        /// </summary>
        public override string ToString() { return Convert.ToString(Value); }
    }

    [Serializable]
    public class AggregateOperand : CriteriaOperator
    {
        public AggregateOperand() { }
        /// <summary>
        /// Only stores the four parts; the constructor checks none of them, so any part may be
        /// null.
        /// </summary>
        public AggregateOperand(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression, Aggregate aggregateType, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty;
            AggregatedExpression = aggregatedExpression;
            AggregateType = aggregateType;
            Condition = condition;
        }
        public OperandProperty CollectionProperty { get; set; }
        public CriteriaOperator AggregatedExpression { get; set; }
        public Aggregate AggregateType { get; set; }
        public CriteriaOperator Condition { get; set; }
    }

    [Serializable]
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
    }

    [Serializable]
    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand)
        {
            OperatorType = operatorType;
            Operand = operand;
        }
        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }
    }

    /// <summary>
    /// A UnaryOperator with OperatorType fixed to Not at construction. The setter stays public, so
    /// a consumer should read OperatorType rather than rely on the class. The parameterless
    /// constructor leaves Operand null.
    /// </summary>
    [Serializable]
    public class NotOperator : UnaryOperator
    {
        public NotOperator() : base(UnaryOperatorType.Not, null) { }
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    /// <summary>
    /// Same pattern as NotOperator, with IsNull as the fixed type.
    /// </summary>
    [Serializable]
    public class NullOperator : UnaryOperator
    {
        public NullOperator() : base(UnaryOperatorType.IsNull, null) { }
        public NullOperator(CriteriaOperator operand) : base(UnaryOperatorType.IsNull, operand) { }
    }

    [Serializable]
    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
    }

    [Serializable]
    public class InOperator : CriteriaOperator
    {
        /// <summary>
        /// Both constructors fill Operands and its setter is private, so it is never null. The
        /// second constructor copies the given collection into a new ArrayList, so later changes to
        /// the caller's collection do not reach the operator; a null collection throws
        /// ArgumentNullException.
        /// </summary>
        public InOperator() { Operands = new ArrayList(); }
        public InOperator(CriteriaOperator leftOperand, ICollection operands)
        {
            LeftOperand = leftOperand;
            Operands = new ArrayList(operands);
        }
        public CriteriaOperator LeftOperand { get; set; }
        public ArrayList Operands { get; private set; }
    }

    [Serializable]
    public class ContainsOperator : CriteriaOperator
    {
        public ContainsOperator() { }
        public ContainsOperator(OperandProperty collectionProperty, CriteriaOperator condition)
        {
            CollectionProperty = collectionProperty;
            Condition = condition;
        }
        public OperandProperty CollectionProperty { get; set; }
        public CriteriaOperator Condition { get; set; }
    }

    [Serializable]
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { Operands = new ArrayList(); }
        /// <summary>
        /// Operands is an untyped ArrayList, so anything can be added and a reader casts each item
        /// to CriteriaOperator. With the parameterless constructor, OperatorType stays at its
        /// default, And, the first member.
        /// </summary>
        public GroupOperator(GroupOperatorType type, ICollection operands)
        {
            OperatorType = type;
            Operands = new ArrayList(operands);
        }
        public GroupOperatorType OperatorType { get; set; }
        public ArrayList Operands { get; private set; }
    }

    [Serializable]
    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { Operands = new ArrayList(); }
        /// <summary>
        /// With the parameterless constructor, OperatorType stays at None, the enum's first value.
        /// </summary>
        public FunctionOperator(FunctionOperatorType type, ICollection operands)
        {
            OperatorType = type;
            Operands = new ArrayList(operands);
        }
        public FunctionOperatorType OperatorType { get; set; }
        public ArrayList Operands { get; private set; }
    }
}

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>The kinds of condition an object filter column allows.</summary>
    public enum FilterColumnClauseType
    {
        /// <summary>
        /// Generic is value 0, so a field of this type that was never set reads as Generic.
        /// </summary>
        Generic,
        String,
        DateTime,
        Select
    }
}
