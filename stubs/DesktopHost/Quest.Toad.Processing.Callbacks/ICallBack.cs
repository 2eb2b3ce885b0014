// Stand-in for the desktop host's long-running operations: the callback an engine (e.g. schema compare, loaded by name)
// is handed to report to its caller; no members are called through it here.
namespace Quest.Toad.Processing.Callbacks
{
    public interface ICallBack
    {
    }
}
