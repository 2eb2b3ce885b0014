// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial interface ISimpleExtensible
    {
        /// <summary>The control the view is built around (its editor or grid).</summary>
        System.Windows.Forms.Control MainControl { get; }
    }
}
