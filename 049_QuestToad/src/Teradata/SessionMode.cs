/*
 * Teradata session modes; Default leaves the mode out of connection strings.
 */
namespace Quest.Toad.Teradata
{
    public enum SessionMode
    {
        Default = 0,
        ANSI = 1,
        Teradata = 2
    }
}
