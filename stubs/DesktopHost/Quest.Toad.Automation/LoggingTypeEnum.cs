// Stand-in for the desktop host's automation log target.
namespace Quest.Toad.Automation
{
    public enum LoggingTypeEnum { File, DataTable, Both }
}
