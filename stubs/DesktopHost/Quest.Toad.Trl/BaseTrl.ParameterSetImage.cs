// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class BaseTrl
    {
        /// <summary>Image index of a parameter set (collection) node in the shared image list.</summary>
        public const int iiParameterSet = 0;
    }
}
