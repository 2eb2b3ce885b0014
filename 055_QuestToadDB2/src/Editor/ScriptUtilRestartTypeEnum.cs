/*
 * Lists the restart choices for a script utility; No is 0 and the default.
 */
namespace Quest.Toad.DB2.Editor
{
    public enum ScriptUtilRestartTypeEnum
    {
        No,
        Current,
        Phase,
        TerminateRerun
    }
}
