// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Trl
{
    [AttributeUsage(AttributeTargets.Property)]
    public partial class TrlCollectionEditorAttribute : Attribute
    {
        public TrlCollectionEditorAttribute(bool allowOrder, string sourceProperty, TrlDisplayType displayType)
        {
            AllowOrder = allowOrder; SourceProperty = sourceProperty; DisplayType = displayType;
        }
        public bool AllowOrder { get; private set; }
        public string SourceProperty { get; private set; }
        public TrlDisplayType DisplayType { get; private set; }
    }
}
