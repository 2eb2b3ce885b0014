// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    /// <summary>A text replacement made in a mapped statement.</summary>
    public class Replacement
    {
        public Replacement() { }
        public Replacement(string oldValue, string newValue) { OldValue = oldValue; NewValue = newValue; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
