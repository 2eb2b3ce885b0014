// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Util
{
    /// <summary>A named implementation registered with the host ("Database:Odbc/Connection:Odbc" -> a type).</summary>
    public partial class Facility
    {
        private object _instance;
        public Facility(string name, Type implementationType) { Name = name; ImplementationType = implementationType; }
        public string Name { get; private set; }
        /// <summary>The facility's display text (its name when none is given).</summary>
        public string Description { get { return _description ?? Name.Substring(Name.LastIndexOf(':') + 1); } set { _description = value; } }
        private string _description;
        public Type ImplementationType { get; private set; }
        public object Instance { get { return _instance ?? (_instance = Activator.CreateInstance(ImplementationType)); } }
        public object CreateInstance(params object[] args) { return Activator.CreateInstance(ImplementationType, args); }
    }
}
