using Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.PL
{
    /// <summary>What the user chose in the copy/move database wizard.</summary>
    internal sealed class WizardParams
    {
        public Server SourceServer { get; set; }
        public Server TargetServer { get; set; }
        /// <summary>The Agent proxy the job steps run as (empty: the Agent's own account).</summary>
        public string JobProxyAccount { get; set; }
        /// <summary>Move (detach from the source) rather than copy.</summary>
        public bool Move { get; set; }
        public bool UseSSIS { get; set; }
        public bool MoveLogins { get; set; }
        public DatabaseCollection Databases { get; set; }
    }
}
