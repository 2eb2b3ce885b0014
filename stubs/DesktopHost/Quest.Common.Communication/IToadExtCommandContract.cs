// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
using System.ServiceModel;

namespace Quest.Common.Communication
{
    /// <summary>The desktop application's external command service. No caller in the repository names an operation;
    /// a WCF contract needs at least one, so this carries the single command the channel callers (Func&lt;contract, bool&gt;) run.</summary>
    [ServiceContract]
    public interface IToadExtCommandContract
    {
        /// <summary>Run one command line in the running application; true when it was accepted.</summary>
        [OperationContract]
        bool ExecuteCommand(string commandLine);
    }
}
