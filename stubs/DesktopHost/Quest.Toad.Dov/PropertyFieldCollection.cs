// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Dov
{
    /// <summary>The fields of a property view, each under its heading.</summary>
    public partial class PropertyFieldCollection : List<KeyValuePair<string, PropertyCategory>>
    {
        public void Add(string fieldName, PropertyCategory category) { Add(new KeyValuePair<string, PropertyCategory>(fieldName, category)); }
    }
}
