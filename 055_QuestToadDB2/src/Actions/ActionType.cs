namespace Quest.Toad.DB2.Actions
{
    /// <summary>
    /// The DB2 plug-in's commands that its own tool bars show, by the position of the command's
    /// picture in the application's image list.
    /// </summary>
    public enum ActionType
    {
        SendToSqlWindow = 60,
        SQLOptimizer = 61
    }
}
