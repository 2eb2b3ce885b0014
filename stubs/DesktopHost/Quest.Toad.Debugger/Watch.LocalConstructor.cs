// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class Watch
    {
        /// <summary>A local variable of the innermost frame.</summary>
        public Watch(string name) : this(ContextType.Local, 0, name) { }
    }
}
