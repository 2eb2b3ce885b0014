// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Filter
{
    public partial class DataFilterInfo
    {
        /// <summary>True when Sql is a whole statement the user wrote (not a generated one).</summary>
        public bool CustomSql { get; set; }
    }
}
