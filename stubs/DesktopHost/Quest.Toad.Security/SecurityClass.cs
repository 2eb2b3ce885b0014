// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Security
{
    /// <summary>A feature of the application a user may be allowed to use.</summary>
    public partial class SecurityClass
    {
        public SecurityClass(string category, string name, string description) { Category = category; Name = name; Description = description; }
        public SecurityClass(string category, string name, string description, string caption) : this(category, name, description) { Caption = caption; }
        public string Caption { get; private set; }
        public string Category { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
    }
}
