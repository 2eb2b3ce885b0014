// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class GlobalizedObject
    {
        /// <summary>Releases what the object holds (event subscriptions of the property grid).</summary>
        protected virtual void Dispose(bool disposing) { }
    }
}
