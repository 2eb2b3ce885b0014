// Stand-in for the desktop host's local-storage row source (not in the parts): only the members the parts call.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.LocalStorage
{
    /// <summary>
    /// A source that reads its rows in the background: each row is handed to PrePostProcess
    /// (its values in the event's Data), and Done is raised when the last row has been read.
    /// </summary>
    public interface IActiveStorageSource
    {
        event ToadDataAdapter.PrePostProcessHandler PrePostProcess;
        event EventHandler Done;
        bool IsAlive { get; }
        void ReadAllRows();
    }
}
