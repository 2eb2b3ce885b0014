// Stand-in for the desktop host's job-management plug-in: the scheduling document's service.
namespace Quest.Toad.Automation
{
    public interface ISchedulingService
    {
        void EnablePlatforms(Platform platform);

        /// <summary>Creates a task that runs command with arguments in workingDirectory.</summary>
        IWindowsTask CreateTask(string name, string command, string arguments, string workingDirectory);
    }
}
