// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui.Confirmations
{
    public class ConfCaption : ConfParam
    {
        public ConfCaption(string caption) { Caption = caption; }
        public string Caption { get; private set; }
    }
}
