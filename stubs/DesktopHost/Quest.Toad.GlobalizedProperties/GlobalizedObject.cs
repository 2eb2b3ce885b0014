// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>An object shown in a property grid with translated names, categories and descriptions.</summary>
    public partial class GlobalizedObject
    {
    }
}
