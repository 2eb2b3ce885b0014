// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Debugger
{
    /// <summary>A variable to show while debugging: its context, frame level and name.</summary>
    public partial class Watch
    {
        public Watch(ContextType context, int level, string name)
        {
            Context = context;
            Level = level;
            Name = name;
        }

        public ContextType Context { get; }

        public int Level { get; }

        public string Name { get; }

        public IWatchValue Value { get; set; }

        /// <summary>What the debugger keeps with the watch (its variable's cache entry).</summary>
        public object Tag { get; set; }
    }
}
