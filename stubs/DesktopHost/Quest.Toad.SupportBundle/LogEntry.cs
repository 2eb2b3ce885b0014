// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.SupportBundle
{
    /// <summary>An entry of the support bundle's log.</summary>
    public class LogEntry
    {
        /// <summary>The levels (the automation log uses them as message icons).</summary>
        public enum LogLevel
        {
            Debug = 0x250,
            Information = 0x1e7,
            Warning = 0xc7,
            Error = 0x1ee,
            ErrorVariation = 0x1ef
        }
    }
}
