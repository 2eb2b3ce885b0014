// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    [AttributeUsage(AttributeTargets.Property)]
    public partial class GlobalizedDescriptionAttribute : DescriptionAttribute
    {
        public GlobalizedDescriptionAttribute(string description) : base(description) { }
    }
}
