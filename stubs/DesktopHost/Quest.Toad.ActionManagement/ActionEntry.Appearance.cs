// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class ActionEntry
    {
        public string Caption { get; set; }
        public string Hint { get; set; }
        public System.Drawing.Image Glyph { get; set; }
    }
}
