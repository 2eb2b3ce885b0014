// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public partial class ApplicationSettings
    {
        // The hub client's settings: timeouts (seconds) of hub sessions, and the local hub's data folders.
        public int RallerexConnectionTimeout { get; set; } = 60;
        public int RallerexCommandTimeout { get; set; } = 600;
        public int RallerexRequestTimeout { get; set; } = 100;
        public string DataHubDataFolder { get; set; }
        public string DataHubDataFolder_v57 { get; set; }
        public string NewDataHubDataFolder_v57 { get; set; }
        public bool NeedDoDataMigraion_v57 { get; set; }

        /// <summary>Keeps the settings (this host keeps them for the session only: nothing is written).</summary>
        public void SaveSettings() { }
    }
}
