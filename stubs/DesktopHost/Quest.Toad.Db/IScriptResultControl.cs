// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    /// <summary>An extra tab a provider adds to the script results.</summary>
    public partial interface IScriptResultControl
    {
    }
}
