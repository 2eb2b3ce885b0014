// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.Processing
{
    /// <summary>
    /// Registers a task as running for as long as the object lives (using (new BackgroundProcess(task)) {...});
    /// Running lists the tasks under way.
    /// </summary>
    public sealed partial class BackgroundProcess : IDisposable
    {
        private static readonly List<IBackgroundTask> running = new List<IBackgroundTask>();

        public BackgroundProcess(IBackgroundTask task)
        {
            Task = task;
            lock (running) running.Add(task);
        }

        public IBackgroundTask Task { get; private set; }

        public static IBackgroundTask[] Running
        {
            get { lock (running) return running.ToArray(); }
        }

        public void Dispose()
        {
            lock (running) running.Remove(Task);
        }
    }
}
