// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Filter
{
    /// <summary>A condition on a numeric column; the values are bound as parameters.</summary>
    [Serializable]
    public partial class NumberFilterInfo : ICloneable
    {
        public NumberFilterOperator Operator { get; set; }

        public decimal Value { get; set; }

        /// <summary>The upper bound of Between.</summary>
        public decimal Value2 { get; set; }

        public bool IsEmpty => Operator == NumberFilterOperator.None;

        public virtual object Clone() => MemberwiseClone();

        public override bool Equals(object obj)
        {
            NumberFilterInfo other = obj as NumberFilterInfo;
            return other != null && other.Operator == Operator && other.Value == Value && other.Value2 == Value2;
        }

        public override int GetHashCode() => (int)Operator ^ Value.GetHashCode();

        public string GetCondition(string column, IList<object> parameters)
        {
            if (IsEmpty)
                return null;
            parameters.Add(Value);
            string first = ":f" + parameters.Count;
            switch (Operator)
            {
                case NumberFilterOperator.NotEqual: return column + " <> " + first;
                case NumberFilterOperator.Less: return column + " < " + first;
                case NumberFilterOperator.LessOrEqual: return column + " <= " + first;
                case NumberFilterOperator.Greater: return column + " > " + first;
                case NumberFilterOperator.GreaterOrEqual: return column + " >= " + first;
                case NumberFilterOperator.Between:
                    parameters.Add(Value2);
                    return column + " BETWEEN " + first + " AND :f" + parameters.Count;
                default: return column + " = " + first;
            }
        }
    }
}
