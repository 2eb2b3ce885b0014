// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Filter
{
    /// <summary>A condition on a text column; the value is bound as a parameter.</summary>
    [Serializable]
    public partial class StringFilterInfo : ICloneable
    {
        public StringFilterOperator Operator { get; set; }

        public string Value { get; set; }

        public bool IsEmpty => Operator == StringFilterOperator.None || Value == null;

        public virtual object Clone() => MemberwiseClone();

        public override bool Equals(object obj)
        {
            StringFilterInfo other = obj as StringFilterInfo;
            return other != null && other.Operator == Operator && other.Value == Value;
        }

        public override int GetHashCode() => (int)Operator ^ (Value ?? "").GetHashCode();

        /// <summary>The condition on column, with the value appended to parameters as :fN; null when empty.</summary>
        public string GetCondition(string column, IList<object> parameters, bool caseSensitive)
        {
            if (IsEmpty)
                return null;
            string value = caseSensitive ? Value : Value.ToLowerInvariant();
            string op;
            switch (Operator)
            {
                case StringFilterOperator.Like: op = "LIKE"; break;
                case StringFilterOperator.NotLike: op = "NOT LIKE"; break;
                case StringFilterOperator.NotEqual: op = "<>"; break;
                case StringFilterOperator.StartsWith: op = "LIKE"; value += "%"; break;
                case StringFilterOperator.Contains: op = "LIKE"; value = "%" + value + "%"; break;
                default: op = "="; break;
            }
            parameters.Add(value);
            return column + " " + op + " :f" + parameters.Count;
        }
    }
}
