// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>The dialog's buttons: a standard set, or own button texts (the first answers OK, the last Cancel).</summary>
    public partial class ConfButtons : ConfParam
    {
        public ConfButtons(ConfirmationButtons buttons) { Buttons = buttons; }
        public ConfButtons(string[] texts) { Texts = texts; Buttons = texts != null && texts.Length > 1 ? ConfirmationButtons.OKCancel : ConfirmationButtons.OK; }
        public ConfirmationButtons Buttons { get; private set; }
        public string[] Texts { get; private set; }
    }
}
