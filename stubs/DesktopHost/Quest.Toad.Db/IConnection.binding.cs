// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        /// <summary>The marker for the n-th unnamed bind parameter.</summary>
        string UnnamedBinding(int index);
    }
}
