// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Dov
{
    /// <summary>A user's layout of a property view for one kind of data: the order and visibility of its rows.</summary>
    public class PropertyUserDovCustomization
    {
        public List<string> RowOrder { get; } = new List<string>();
        public List<string> HiddenRows { get; } = new List<string>();
    }
}
