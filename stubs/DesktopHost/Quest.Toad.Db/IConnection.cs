// Stand-in for the desktop host's connection interface: only the members the parts call (partial: others add theirs).
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        string Name { get; }
    }
}
