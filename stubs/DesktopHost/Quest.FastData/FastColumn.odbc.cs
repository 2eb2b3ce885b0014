// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    public partial class FastColumn
    {
        private Dictionary<string, object> _extendedProperties;

        /// <summary>Values the reading connection keeps about the column (e.g. its native data type).</summary>
        public Dictionary<string, object> ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new Dictionary<string, object>()); }
        }

        public ExcludeAdapterStates ExcludeAdapter { get; set; }
    }
}
