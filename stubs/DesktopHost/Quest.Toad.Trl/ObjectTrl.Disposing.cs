// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ObjectTrl
    {
        /// <summary>Releases what the node holds (its children, its cache); Dispose() calls it.</summary>
        protected virtual void Dispose(bool disposing) { }
    }
}
