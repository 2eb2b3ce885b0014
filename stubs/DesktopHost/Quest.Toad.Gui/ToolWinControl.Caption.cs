// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    public partial class ToolWinControl
    {
        /// <summary>The title of the tool window.</summary>
        public string Caption { get { return Text; } set { Text = value; } }
    }
}
