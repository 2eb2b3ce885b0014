// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Grid
{
    /// <summary>An editor the grid made for a column: its kind (e.g. " StringEditor") and the editor.</summary>
    public class RepositoryGeneratedEventArgs : EventArgs
    {
        public RepositoryGeneratedEventArgs(string type, RepositoryItem item)
        {
            Type = type;
            Item = item;
        }

        public string Type { get; private set; }

        public RepositoryItem Item { get; private set; }
    }
}
