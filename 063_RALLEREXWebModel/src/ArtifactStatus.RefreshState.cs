/*
 * Reports an artifact's status and reason, its last and next refresh times as strings, and an
 * enabled flag.
 */
using Newtonsoft.Json;
namespace RALLEREX.Web.Model
{
    public class ArtifactStatus
    {
        public string status { get; set; }
        public string status_reason { get; set; }
        public string last_refresh { get; set; }
        public string next_refresh { get; set; }
        public bool enabled { get; set; }
    }

}
