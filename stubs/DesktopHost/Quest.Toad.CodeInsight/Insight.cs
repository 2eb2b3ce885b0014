// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections;
using System.Collections.Generic;

namespace Quest.Toad.CodeInsight
{
    /// <summary>One code-completion request: the qualified name parts typed so far and what the dialect learned about the text.</summary>
    public partial class Insight
    {
        public Insight() { PartialList = new List<string>(); ExtraContext = new Hashtable(); }

        /// <summary>The name parts typed, the one being completed first.</summary>
        public List<string> PartialList { get; set; }
        /// <summary>True when the name must match exactly rather than by its start.</summary>
        public bool Exactly { get; set; }
        /// <summary>What ParseExtraContext collected from the script (variables, temp tables...).</summary>
        public Hashtable ExtraContext { get; set; }
    }
}
