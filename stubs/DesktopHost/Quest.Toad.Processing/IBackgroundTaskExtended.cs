// Stand-in for the desktop host's background tasks: a task the indicator can click and that owns its registration.
using System;

namespace Quest.Toad.Processing
{
    public interface IBackgroundTaskExtended : IBackgroundTask, IDisposable
    {
        void TaskClicked();
        bool DisposeOnFinished { get; }
        string FileName { get; }
        bool CanClicked { get; }
        bool Visible { get; }
    }
}
