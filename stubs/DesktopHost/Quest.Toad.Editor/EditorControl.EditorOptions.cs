// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorControl
    {
        /// <summary>Whether the editor follows the application's editor settings.</summary>
        public bool UseGlobalSettings { get; set; } = true;

        /// <summary>Whether a file dropped on the editor replaces its text (else it is inserted).</summary>
        public bool ReplaceContentOnFileDrop { get; set; }

        /// <summary>Whether date-range labels in the text are highlighted.</summary>
        public bool HighlightDateRangeLabels { get; set; }
    }
}
