using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Doe;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Base of the editors that act on several nodes at once (a tree of the chosen objects): the
    /// script is built node by node and each node's run is reported on its own.
    /// </summary>
    public class DB2BaseMultiDoeForm : DB2BaseDoeForm
    {
        /// <summary>Fills the script when no node is chosen.</summary>
        protected virtual void NoneSelected(ScriptInfo retInfo)
        {
        }

        /// <summary>Adds one node's statements to the script.</summary>
        protected virtual void GetNodeScript(ScriptInfo retInfo, TreeListNode node)
        {
        }

        /// <summary>What is reported after a node's statements ran (nothing by default).</summary>
        protected virtual NotificationInfo GetNodeNotificationInfo(TreeListNode node)
        {
            return null;
        }

        /// <summary>Called after a node's statements ran.</summary>
        protected virtual void NodeExecutionComplete(TreeListNode node, bool successful)
        {
        }

        /// <summary>Called after the whole script ran.</summary>
        protected virtual void ScriptExecutionComplete()
        {
        }
    }
}
