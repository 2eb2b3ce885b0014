namespace Quest.Toad.SqlServer.Doe.Job
{
    /// <summary>A server a multi-server job targets (msdb sp_add_jobserver).</summary>
    internal sealed class JobServerInfo
    {
        public JobServerInfo(string serverName)
        {
            ServerName = serverName;
        }

        public string ServerName { get; private set; }

        public override string ToString()
        {
            return ServerName;
        }
    }
}
