// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.CloudDB
{
    /// <summary>The connection panel of the hub provider.</summary>
    public partial class CloudDBConnectionControl : BaseConnectionPropertiesPanel
    {
        private readonly CloudDBConnectMediator mediator;
        private readonly string subProviderType;

        public CloudDBConnectionControl(CloudDBConnectMediator mediator, string subProviderType)
        {
            this.mediator = mediator;
            this.subProviderType = subProviderType;
        }
    }
}
