namespace Quest.Toad.SqlServer.Trl.Databases
{
    /// <summary>The state of a database (sys.databases.state); only Normal (online) databases are browsed.</summary>
    public enum DatabaseStatus
    {
        Normal = 0,
        Restoring = 1,
        Recovering = 2,
        RecoveryPending = 3,
        Suspect = 4,
        Emergency = 5,
        Offline = 6
    }
}
