// Stand-in for the desktop host's connection description (what the connection dialog fills in).
namespace Quest.Toad.Db
{
    public partial interface IConnectMediator
    {
    }
}
