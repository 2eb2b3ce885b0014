// Stand-in for the desktop host's background-process factory: the member the workflow engine calls.
using System;

namespace Quest.Toad.Processing
{
    public partial interface IBackgroundProcessFactory
    {
        IDisposable GetBackgroundProcess(IBackgroundTask task);
    }
}
