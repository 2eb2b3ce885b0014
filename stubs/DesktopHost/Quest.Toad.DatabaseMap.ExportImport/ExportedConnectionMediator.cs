// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseMap.ExportImport
{
    /// <summary>The connection a saved database map was made on (no password).</summary>
    public class ExportedConnectionMediator
    {
        public string Name { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string DefaultSchema { get; set; }
        public string ProviderType { get; set; }
        public string SubProviderType { get; set; }
        public string GroupPath { get; set; }
    }
}
