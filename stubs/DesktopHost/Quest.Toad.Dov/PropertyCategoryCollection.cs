// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Dov
{
    /// <summary>The group headings of a property view.</summary>
    public partial class PropertyCategoryCollection : List<PropertyCategory>
    {
        public PropertyCategory Add(string caption) { var c = new PropertyCategory(caption); Add(c); return c; }
    }
}
