// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.NamedPipeRPC
{
    /// <summary>How a MessagePumpClient reaches its helper process.</summary>
    public enum MessagePumpTransport
    {
        NamedPipe,
        InProcess
    }
}
