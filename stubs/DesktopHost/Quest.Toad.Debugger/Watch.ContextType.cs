// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    public partial class Watch
    {
        public Watch(ContextType context, string name) : this(context, 0, name) { }

        /// <summary>The context the variable belongs to (the same as Context).</summary>
        public ContextType ContextType { get { return Context; } }
    }
}
