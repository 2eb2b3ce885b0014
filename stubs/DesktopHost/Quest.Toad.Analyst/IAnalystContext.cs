// Stand-in for the desktop host's guided tours: a window that takes the data of the tour step that opened it.
namespace Quest.Toad.Analyst
{
    public interface IAnalystContext
    {
        object ContextData { set; }
    }
}
