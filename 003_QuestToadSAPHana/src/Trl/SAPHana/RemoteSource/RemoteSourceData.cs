/*
 * Carries the adapter, connection info, location and agent of one remote source. The constructor
 * sets each of them to an empty string, so a fresh instance starts with empty text rather than
 * null.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource
{
    public class RemoteSourceData : TrlEntityData
    {
        public RemoteSourceData()
        {
            this.AdapterName = string.Empty;
            this.ConnectionInfo = string.Empty;
            this.Location = string.Empty;
            this.AgentName = string.Empty;
        }

        public string AdapterName { get; set; }
        public string ConnectionInfo { get; set; }
        public string Location { get; set; }
        public string AgentName { get; set; }
    }
}
