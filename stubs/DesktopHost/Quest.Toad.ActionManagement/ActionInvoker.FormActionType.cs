// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class ActionInvoker
    {
        /// <summary>An action carried out by a form type: invoking creates it.</summary>
        public ActionInvoker(System.Type actionType) : this((s, a) => System.Activator.CreateInstance(actionType)) { ActionType = actionType; }
        /// <summary>The form type the action opens (null for a plain handler).</summary>
        public System.Type ActionType { get; private set; }
    }
}
