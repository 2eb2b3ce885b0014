// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.CodeInsight
{
    public partial class Insight
    {
        /// <summary>The tokens of the statement being completed, and the caret's offset in it.</summary>
        public List<BaseDialect.Token> Tokens { get; set; } = new List<BaseDialect.Token>();
        public int Offset { get; set; }
    }
}
