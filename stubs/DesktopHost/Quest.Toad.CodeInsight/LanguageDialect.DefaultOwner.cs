// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.CodeInsight
{
    public partial class LanguageDialect
    {
        /// <summary>The owners whose objects are found without a qualifier (the provider's default owners).</summary>
        protected List<string> DefaultOwner(IConnection connection, string schema) { return GetDefaultOwner(connection, schema); }
    }
}
