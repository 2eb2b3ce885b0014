// Stand-in for the desktop host's job-management plug-in: the platforms a scheduled task may run on.
using System;

namespace Quest.Toad.Automation
{
    [Flags]
    public enum Platform
    {
        Windows = 1,
        ConnectionManager = 2,
        Workflow = 4
    }
}
