// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorSettings
    {
        /// <summary>How the editor marks bind parameters in scripts (e.g. :name).</summary>
        public string ParameterPrefix { get; set; } = ":";
        public string ParameterSuffix { get; set; } = string.Empty;
        public string ParameterEscape { get; set; } = string.Empty;
    }
}
