// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.CodeInsight
{
    public partial class IncludeInsight
    {
        public IncludeInsight() { }
        /// <summary>A copy of an include for another object type ("SYNONYM" for "TABLE").</summary>
        public IncludeInsight(IncludeInsight copy, string name) { Type = copy.Type; Name = name; }
        public IncludeTypeEnum Type { get; set; }
    }
}
