// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Processing
{
    /// <summary>The background processes the main window runs.</summary>
    public static class BackgroundProcessControl
    {
        /// <summary>Asks every running background task to stop.</summary>
        public static void StopAll()
        {
            foreach (IBackgroundTask task in BackgroundProcess.Running)
                task.Cancel();
        }
    }
}
