// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Gui
{
    /// <summary>The groups the main window sorts its documents into.</summary>
    public static partial class DocumentGroup
    {
        public enum DocumentGroupEnum { Overview, Editor, QueryBuilder, Reports, Tools, DatabaseAutomation, DatabaseUnderstanding, Analyst }
    }
}
