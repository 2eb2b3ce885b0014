// Stand-in for the desktop host's job-management plug-in: a scheduled operating-system task.
namespace Quest.Toad.Automation
{
    public interface IWindowsTask
    {
        string Name { get; }
    }
}
