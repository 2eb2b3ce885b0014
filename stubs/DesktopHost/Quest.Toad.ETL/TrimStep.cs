// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ETL
{
    /// <summary>The trim transformation of a column.</summary>
    public partial class TrimStep
    {
        [Flags]
        public enum TrimType { None = 0, LeadingSpace = 1, TrailingSpace = 2, RemoveNonPrintable = 4, Strip = 8 }
        public TrimType Type { get; set; }
    }
}
