// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Cache
{
    public partial class SimpleObjectCache
    {
        /// <summary>The location of the node the data belongs to.</summary>
        public string TrlPath => Trl == null ? null : Trl.Location;
    }
}
