// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorSettings
    {
        public static EditorSettings Instance { get; } = new EditorSettings();
        /// <summary>The encoding files are read and written with.</summary>
        public System.Text.Encoding Encoding { get; set; } = System.Text.Encoding.UTF8;
    }
}
