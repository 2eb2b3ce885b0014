// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;

namespace Quest.Toad.Dov
{
    public partial class BasePropertyViewControl
    {
        /// <summary>The groups the property view shows its fields under.</summary>
        public PropertyCategoryCollection Categories { get; } = new PropertyCategoryCollection();

        /// <summary>The result columns the view shows, each under its category.</summary>
        public PropertyFieldCollection Fields { get; } = new PropertyFieldCollection();
    }
}
