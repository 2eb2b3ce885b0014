// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>A help link the confirmation offers (a topic or an address).</summary>
    public class ConfHelp : ConfParam
    {
        public ConfHelp(string helpLink) { HelpLink = helpLink; }
        public string HelpLink { get; private set; }
    }
}
