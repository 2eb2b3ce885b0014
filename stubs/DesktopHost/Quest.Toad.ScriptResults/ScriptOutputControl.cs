// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ScriptResults
{
    public partial class ScriptOutputControl : System.Windows.Forms.UserControl
    {
        /// <summary>Raised when the output window shows the output of another connection.</summary>
        public static event System.EventHandler OutputConnectionChanged;
        public static void OnOutputConnectionChanged(object sender) { OutputConnectionChanged?.Invoke(sender, System.EventArgs.Empty); }
    }
}
