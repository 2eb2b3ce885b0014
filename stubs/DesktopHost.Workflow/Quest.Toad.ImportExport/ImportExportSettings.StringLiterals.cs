// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ImportExport
{
    public partial class ImportExportSettings
    {
        /// <summary>Whether exported string literals are written as N'...'.</summary>
        public bool NForStringLiterals { get; set; }
    }
}
