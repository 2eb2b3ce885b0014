// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>The page showing the editor's SQL (the SQL tab's page).</summary>
        public Quest.Toad.Doe.Base.DoePageControl SqlPageControl { get; set; } = new Quest.Toad.Doe.Base.DoePageControl { Name = "SqlPageControl", Text = "SQL" };
        /// <summary>The schema new objects go to: the connection's current schema.</summary>
        protected string DefaultSchema { get { return Connection == null ? null : Connection.DefaultSchema; } }
        /// <summary>Whether the editor is shown docked at the top of the main window (it is a window of its own here).</summary>
        protected bool GlobalTopPane { get { return false; } }
    }
}
