// Stand-in for the desktop host's automation: the levels of the automation log.
namespace Quest.Toad.Automation
{
    public static class Enumerators
    {
        public enum LogLevel
        {
            Minimal = 0x1e7,
            LowDetailed = 0x250
        }
    }
}
