// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Expands an object in the property grid and shows its properties by their globalized names.</summary>
    public partial class GlobalizedTypeConverter : ExpandableObjectConverter
    {
    }
}
