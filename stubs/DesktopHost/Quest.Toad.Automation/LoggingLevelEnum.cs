// Stand-in for the desktop host's automation logging level.
namespace Quest.Toad.Automation
{
    public enum LoggingLevelEnum { Minimal, Full, Verbose }
}
