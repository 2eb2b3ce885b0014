// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;

namespace Quest.Toad.ActionManagement
{
    public partial class UIActionEntry
    {
        /// <summary>Runs the action of the clicked bar item (the entry in its Tag), as a click on it does.</summary>
        public static void Invoke(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = e == null ? null : GetUIActionEntry(e.Item);
            if (entry == null || entry.UIInvocationPoint == null || entry.UIInvocationPoint.Action == null || entry.UIInvocationPoint.Action.Invoker == null)
                return;
            entry.UIInvocationPoint.Action.Invoker.Invoke(sender, e);
        }
    }
}
