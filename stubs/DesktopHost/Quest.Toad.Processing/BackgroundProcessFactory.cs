// Stand-in for the desktop host's background-process factory: registers the task with BackgroundProcess.
using System;

namespace Quest.Toad.Processing
{
    public partial class BackgroundProcessFactory : IBackgroundProcessFactory
    {
        public IDisposable GetBackgroundProcess(IBackgroundTask task)
        {
            return new BackgroundProcess(task);
        }
    }
}
