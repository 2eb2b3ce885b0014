using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Db;
using Quest.Toad.Doe;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Base of the editors that act on several nodes at once (a tree of the chosen objects): the
    /// script is built node by node and each node's run is reported on its own.
    /// </summary>
    public class DB2BaseMultiDoeForm : DB2BaseDoeForm
    {
        /// <summary>
        /// The tree of the chosen objects; a node takes part when its first column (the check box)
        /// is true, or, when that column holds no check box value, when the node is checked.
        /// </summary>
        protected DevExpress.XtraTreeList.TreeList TreeList { get; set; }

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

        /// <summary>The checked nodes of the tree, in tree order.</summary>
        protected List<TreeListNode> GetSelectedNodes()
        {
            List<TreeListNode> nodes = new List<TreeListNode>();
            if (TreeList != null)
            {
                foreach (TreeListNode node in TreeList.Nodes)
                {
                    bool selected = node[0] is bool ? (bool)node[0] : node.Checked;
                    if (selected)
                        nodes.Add(node);
                }
            }
            return nodes;
        }

        /// <summary>The statements of every checked node; NoneSelected when no node is checked.</summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo retInfo = new ScriptInfo();
            List<TreeListNode> nodes = GetSelectedNodes();
            if (nodes.Count == 0)
            {
                NoneSelected(retInfo);
                return retInfo;
            }
            foreach (TreeListNode node in nodes)
            {
                GetNodeScript(retInfo, node);
                NotificationInfo info = GetNodeNotificationInfo(node);
                if (info != null)
                    retInfo.NotificationInfo.Add(info);
            }
            return retInfo;
        }

        /// <summary>
        /// Runs the checked nodes one by one, each on its own statements, so that one failing node
        /// does not stop the others; true when every node succeeded.
        /// </summary>
        public override bool Execute()
        {
            ScriptInfo script = GetScript();
            if (!CheckErrors(script))
                return false;
            bool allSucceeded = true;
            foreach (TreeListNode node in GetSelectedNodes())
            {
                NotificationInfo info = GetNodeNotificationInfo(node);
                if (info == null)
                    continue;
                bool successful = true;
                using (ScriptEngine engine = CreateScriptEngine())
                {
                    foreach (CommandResult result in engine.ExecuteScript(info.Statement.ToString()))
                    {
                        if (result.Exception != null)
                        {
                            FormExecuteExceptionHandler(result.Exception);
                            successful = false;
                            break;
                        }
                    }
                    if (successful)
                    {
                        ScriptSuccessfull(engine);
                        Quest.Toad.Notification.NotificationManager.DBObjectAlert(this, info.Trl, info.Activity, info.CreateStatement, info.AlterStatement, info.Data);
                    }
                    else
                    {
                        ScriptFailed(engine);
                    }
                }
                NodeExecutionComplete(node, successful);
                allSucceeded &= successful;
            }
            ScriptExecutionComplete();
            return allSucceeded;
        }
    }
}
