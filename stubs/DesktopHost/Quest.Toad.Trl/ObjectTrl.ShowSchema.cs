// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ObjectTrl
    {
        /// <summary>Whether the object's name is shown with its schema (e.g. in a list of several schemas).</summary>
        public bool ShowSchema { get; set; }
    }
}
