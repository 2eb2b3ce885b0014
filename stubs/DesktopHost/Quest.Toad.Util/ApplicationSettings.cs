// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Util
{
    /// <summary>The application options the plug-ins read.</summary>
    public partial class ApplicationSettings
    {
        public bool FilterOutOdbcDsns { get; set; }
        public string NativeODBCWildCard { get; set; } = "%";
        public bool OdbcPersitentCacheEnabled { get; set; }
    }
}
