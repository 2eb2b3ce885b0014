// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using DevExpress.XtraEditors.Repository;

namespace Quest.Toad.Grid
{
    /// <summary>Makes the grid's cell editors; RepositoryGenerated tells a handler each editor made, so it can add its events.</summary>
    public class RepositoryGenerator
    {
        public event EventHandler<RepositoryGeneratedEventArgs> RepositoryGenerated;

        public RepositoryItem NumberEditor()
        {
            return Generated(" NumberEditor", new RepositoryItemSpinEdit());
        }

        public RepositoryItem StringEditor()
        {
            return Generated(" StringEditor", new RepositoryItemTextEdit());
        }

        private RepositoryItem Generated(string type, RepositoryItem item)
        {
            RepositoryGenerated?.Invoke(this, new RepositoryGeneratedEventArgs(type, item));
            return item;
        }
    }
}
