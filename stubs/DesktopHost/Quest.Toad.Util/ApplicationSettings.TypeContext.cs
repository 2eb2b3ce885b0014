// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Trl;

namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        private TypeContextSettings _typeContext;

        /// <summary>Settings kept per kind of node (its location) and context name, e.g. view layouts.</summary>
        public TypeContextSettings TypeContext { get { return _typeContext ?? (_typeContext = new TypeContextSettings()); } }
    }
}
