/*
 * A BindingList of FederatedServerOption items that backs FederatedServerProperties.ServerOptions
 * and raises list-change notifications.
 */
using System.ComponentModel;

namespace Quest.Toad.DB2.Doe.Server
{
    public class ServerOptionsPropertiesCollection : BindingList<FederatedServerOption>
    {
    }
}
