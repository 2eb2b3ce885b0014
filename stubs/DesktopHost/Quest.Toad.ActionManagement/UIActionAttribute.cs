// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ActionManagement
{
    /// <summary>Registers a method as the handler of an action (by id) at a place of the UI (Path).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class UIActionAttribute : Attribute
    {
        public UIActionAttribute(string actionId) { ActionId = actionId; }

        public UIActionAttribute(UIActions action) : this(action.ToString()) { }

        public string ActionId { get; private set; }

        public string Path { get; set; }
    }
}
