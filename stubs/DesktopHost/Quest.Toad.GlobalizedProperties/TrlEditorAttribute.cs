// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.GlobalizedProperties
{
    /// <summary>Shows a property as a choice of nodes of a TRL list in the property grid.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public partial class TrlEditorAttribute : Attribute
    {
        public TrlEditorAttribute(string listName, TrlDisplayType displayType) { ListName = listName; DisplayType = displayType; }
        public TrlEditorAttribute(string listName) : this(listName, TrlDisplayType.Default) { }
        public TrlEditorAttribute(string listName, TrlDisplayType displayType, string type) : this(listName, displayType) { Type = type; }
        public TrlEditorAttribute(string listName, TrlDisplayType displayType, string type, string filter) : this(listName, displayType) { Type = type; Filter = filter; }
        public TrlEditorAttribute(string listName, TrlDisplayType displayType, bool allowNull) : this(listName, displayType) { AllowNull = allowNull; }
        public TrlEditorAttribute(string listName, TrlDisplayType displayType, bool allowNull, bool editable) : this(listName, displayType) { AllowNull = allowNull; Editable = editable; }
        /// <summary>Whether a value not in the list may be typed.</summary>
        public bool Editable { get; private set; }
        public TrlEditorAttribute(string listName, TrlDisplayType displayType, string type, string filter, bool allowNull)
            : this(listName, displayType)
        {
            Type = type; Filter = filter; AllowNull = allowNull;
        }
        public string Type { get; private set; }
        public string Filter { get; private set; }
        public bool AllowNull { get; private set; }
        public string ListName { get; private set; }
        public TrlDisplayType DisplayType { get; private set; }
    }
}
