// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseBrowser
{
    public partial class BrowserSettings
    {
        /// <summary>Whether a schema name may be typed into the schema lists (not only picked).</summary>
        public bool EditableSchemaList { get; set; } = true;
    }
}
