// Stand-in for the desktop host's long-running operations: the plain callback a caller hands to an engine.
namespace Quest.Toad.Processing.Callbacks
{
    public class CallBack : ICallBack
    {
    }
}
