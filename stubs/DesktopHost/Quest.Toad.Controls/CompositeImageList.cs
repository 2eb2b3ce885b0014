// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Controls
{
    /// <summary>Slots of the composite (overlaid) command images.</summary>
    public static partial class CompositeImageList
    {
        public enum ImageSlot { Create = 0, Alter = 1, Drop = 2, Function = 3, Procedure = 4, Table = 5 }
    }
}
