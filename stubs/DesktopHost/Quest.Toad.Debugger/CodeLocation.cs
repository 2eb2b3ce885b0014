// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using Quest.Toad.Trl;

namespace Quest.Toad.Debugger
{
    /// <summary>A line of a stored program (zero-based), ordered by program location and line.</summary>
    [Serializable]
    public partial class CodeLocation : IComparable<CodeLocation>, IComparable
    {
        public CodeLocation(ITrl codeTrl, int line)
        {
            CodeTrl = codeTrl;
            Line = line;
        }

        public ITrl CodeTrl { get; }

        public int Line { get; set; }

        public int CompareTo(CodeLocation other)
        {
            if (other == null)
                return 1;
            int c = string.CompareOrdinal(CodeTrl?.Location, other.CodeTrl?.Location);
            return c != 0 ? c : Line.CompareTo(other.Line);
        }

        int IComparable.CompareTo(object obj) => CompareTo(obj as CodeLocation);

        public override bool Equals(object obj) => obj is CodeLocation && CompareTo((CodeLocation)obj) == 0;

        public override int GetHashCode() => (CodeTrl?.Location ?? "").GetHashCode() ^ Line;

        public override string ToString() => (CodeTrl?.Location ?? "") + ":" + (Line + 1);
    }
}
