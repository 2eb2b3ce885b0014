// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
namespace DevExpress.XtraEditors.Filtering
{
    public class ShowValueEditorEventArgs : EventArgs
    {
        public ShowValueEditorEventArgs(ClauseNode currentNode) { CurrentNode = currentNode; }
        public ClauseNode CurrentNode { get; private set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem CustomRepositoryItem { get; set; }
    }
}
