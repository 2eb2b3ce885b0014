// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    /// <summary>An extensible control whose actions also act on its context node.</summary>
    public partial interface IContextSimpleExtensible
    {
    }
}
