// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ActionManagement
{
    /// <summary>Registers a method telling whether an action (by id) is enabled.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class UIActionPollAttribute : Attribute
    {
        public UIActionPollAttribute(string actionId) { ActionId = actionId; }

        public string ActionId { get; private set; }
    }
}
