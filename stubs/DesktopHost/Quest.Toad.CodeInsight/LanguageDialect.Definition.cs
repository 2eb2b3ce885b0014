// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        public LanguageDialect() { }
        /// <summary>A dialect read from its language definition (keywords, quoting).</summary>
        public LanguageDialect(bool caseInsensitive, XmlDocument definition) { CaseInsensitive = caseInsensitive; Definition = definition; }
        public bool CaseInsensitive { get; private set; }
        public XmlDocument Definition { get; private set; }
    }
}
