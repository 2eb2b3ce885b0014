// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>Indexes of toolbar and browser icons in the shared image list.</summary>
    public enum BarIcons
    {
        Remote_Source = 1000, Role, SAMLProviders, Schema
    }
}
