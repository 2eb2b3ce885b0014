// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.CodeInsight
{
    /// <summary>An entry of the editor's code completion.</summary>
    public partial interface IInsightItem
    {
        string Text { get; }
    }
}
