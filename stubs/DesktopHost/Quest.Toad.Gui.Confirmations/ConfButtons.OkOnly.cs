// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfButtons
    {
        /// <summary>The OK button only.</summary>
        public ConfButtons() : this(ConfirmationButtons.OK) { }
    }
}
