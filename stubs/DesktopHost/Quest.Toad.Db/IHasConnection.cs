// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    /// <summary>Something that works on one connection.</summary>
    public partial interface IHasConnection
    {
        IConnection Connection { get; }
    }
}
