// Stand-in for the desktop host's connection-bound documents.
using Quest.Toad.Db;

namespace Quest.Toad.Gui.Module
{
    public interface IConnectionControl
    {
        IConnection Connection { get; set; }
    }
}
