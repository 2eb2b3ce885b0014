// Stand-in for the desktop host's documents opened by an action: what the automation designer overrides.
namespace Quest.Toad.Gui
{
    public partial class ActionDocument
    {
        /// <summary>Whether the document's file is under version control (none here).</summary>
        public virtual bool IsFileVersionControlEnabled { get { return false; } }
    }
}
