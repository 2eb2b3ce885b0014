// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    /// <summary>A named category of messages in the host's output window.</summary>
    public partial class OutputCategory
    {
        public OutputCategory(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }
}
