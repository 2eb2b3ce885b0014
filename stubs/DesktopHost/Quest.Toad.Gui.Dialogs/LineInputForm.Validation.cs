// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Dialogs
{
    public static partial class LineInputForm
    {
        /// <summary>Asks for a line; the validator checks it (its error text keeps the dialog open); null when cancelled.</summary>
        public static string Show(string title, string prompt, string defaultValue, System.Windows.Forms.IWin32Window owner, System.EventHandler<Quest.Toad.ScriptResults.LineInputValidateArgs> validate)
        {
            while (true)
            {
                string value = Show(title, prompt, defaultValue);
                if (value == null || validate == null) return value;
                var args = new Quest.Toad.ScriptResults.LineInputValidateArgs(value);
                validate(owner, args);
                if (string.IsNullOrEmpty(args.ErrorText)) return value;
                System.Windows.Forms.MessageBox.Show(args.ErrorText, title);
                defaultValue = value;
            }
        }
    }
}
