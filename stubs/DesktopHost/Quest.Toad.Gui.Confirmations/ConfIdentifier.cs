// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>Which confirmation the dialog is (its "don't show again" setting is kept under it).</summary>
    public class ConfIdentifier : ConfParam
    {
        public ConfIdentifier(Confirmations id) { Id = id; }
        public Confirmations Id { get; private set; }
    }
}
