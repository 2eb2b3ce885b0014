// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    public partial class FastColumn
    {
        private FastPropertyCollection _extendedProperties;

        /// <summary>Values the reading connection keeps about the column (e.g. its native data type).</summary>
        public FastPropertyCollection ExtendedProperties
        {
            get { return _extendedProperties ?? (_extendedProperties = new FastPropertyCollection()); }
        }

        public ExcludeAdapterStates ExcludeAdapter { get; set; }
    }
}
