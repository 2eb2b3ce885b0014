// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System.ServiceModel;

namespace Quest.Common.Communication
{
    /// <summary>Client channel to <see cref="IToadExtCommandContract"/>.</summary>
    public interface IToadExtCommandChannel : IToadExtCommandContract, IClientChannel
    {
    }
}
