// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CodeInsight
{
    public partial class HeterogeneousLanguageDialect
    {
        public HeterogeneousLanguageDialect() { }
        public HeterogeneousLanguageDialect(XmlDocument definition) : base(true, definition) { }
        /// <summary>The scheme names are quoted with (the connection's).</summary>
        protected ITrlScheme QuotingScheme(IConnection connection) { return connection.Scheme; }
    }
}
