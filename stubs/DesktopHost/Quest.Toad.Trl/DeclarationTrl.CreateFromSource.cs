// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class DeclarationTrl
    {
        /// <summary>The declarations (procedures, functions...) of a package's source (none are parsed here).</summary>
        public static TrlCollection CreateFromSource(ITrl parent, string source) { return new TrlCollection(); }
    }
}
