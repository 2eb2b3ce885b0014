// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Filter
{
    /// <summary>A condition on a date column: from and/or to, bound as parameters.</summary>
    [Serializable]
    public partial class DateTimeFilterInfo : ICloneable
    {
        public DateTime? From { get; set; }

        public DateTime? To { get; set; }

        public bool IsEmpty => From == null && To == null;

        public virtual object Clone() => MemberwiseClone();

        public override bool Equals(object obj)
        {
            DateTimeFilterInfo other = obj as DateTimeFilterInfo;
            return other != null && other.From == From && other.To == To;
        }

        public override int GetHashCode() => From.GetHashCode() ^ To.GetHashCode();

        public string GetCondition(string column, IList<object> parameters)
        {
            List<string> parts = new List<string>();
            if (From != null)
            {
                parameters.Add(From.Value);
                parts.Add(column + " >= :f" + parameters.Count);
            }
            if (To != null)
            {
                parameters.Add(To.Value);
                parts.Add(column + " <= :f" + parameters.Count);
            }
            return parts.Count == 0 ? null : string.Join(" AND ", parts);
        }
    }
}
